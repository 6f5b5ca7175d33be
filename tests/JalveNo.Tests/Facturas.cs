/*
 * Shared helpers for the test classes. They hold fixed paths to the test certificate, key and XSLT
 * folder under the test output directory, and build a complete invoice either through ClsNegEDI or
 * through the string-based ClsNegEDIAccess. Sellar seals to a unique temp file and reloads it.
 * Espacios supplies the prefixes that XPath checks need, and SelloValido does an RSA-SHA1 check of
 * a seal. Tests usually call Nueva or NuevaAccess, add complements, then call Sellar or Generar
 * and query the result through Espacios.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;
using JalveNo;
using Xunit;

namespace JalveNo.Tests
{
    /// <summary>
    /// Datos y rutas comunes: el CSD de prueba (stubs/csd) y la XSLT que se copia con la librería.
    /// </summary>
    static class Facturas
    {
        /// <summary>
        /// Every path below is resolved against the test run's base directory, so the csd and xslt
        /// folders must be copied next to the test assembly.
        /// </summary>
        public static readonly string Base = AppDomain.CurrentDomain.BaseDirectory;
        public static readonly string Pfx = Path.Combine(Base, "csd", "aaa010101aaa.pfx");
        public static readonly string Cer = Path.Combine(Base, "csd", "aaa010101aaa.cer");
        /// <summary>
        /// Tests that expect a sealing or cancellation failure pass a different string instead of
        /// this one.
        /// </summary>
        public const string LlavePfx = "12345678a";
        public static readonly string Xslt = Path.Combine(Base, "xslt");

        public static string RutaTemporal(string strExtension)
        {
            // A fresh GUID per call keeps tests from sharing output files. Tests that assert
            // File.Exists is false rely on the name being new, since nothing deletes these files.
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid() + strExtension);
        }

        /// <summary>
        /// Comprobante, emisor con domicilio fiscal y expedido en, regimen, receptor con domicilio,
        /// dos conceptos (uno con cuenta predial), traslado de IVA y retención de ISR.
        /// </summary>
        public static ClsNegEDI Nueva(string strFolioFiscalOrig = "", string strSerieFolioFiscalOrig = "", DateTime? dtpFechaFolioFiscalOrig = null, decimal dcmMontoFolioFiscalOrig = 0m)
        {
            ClsNegEDI objEdi = new ClsNegEDI();
            // The fixed date lets two invoices built here seal to identical XML, which
            // SelladoTests compares. The figures agree: 2 × 250 and 1 × 500 sum to 1000, and 1000
            // + 160 − 100 = 1060. A null original date becomes 1900-01-01.
            objEdi.comprobantecfd(0, 0, "A", "123", new DateTime(2016, 5, 4, 14, 30, 0), "Pago en una sola exhibicion", "", 1000m, 0m, "", "", "MXN", 1060m, "Transferencia", TipoDeComprobante.ingreso, "Monterrey, Nuevo Leon", "", strFolioFiscalOrig, strSerieFolioFiscalOrig, dtpFechaFolioFiscalOrig ?? DateTime.Parse("1900-01-01"), dcmMontoFolioFiscalOrig);
            objEdi.EmisorCfd("AAA010101AAA", "Empresa de Prueba SA de CV");
            objEdi.EmisorDomicilioFiscalCfd("Av. Juarez", "100", "", "Centro", "", "", "Monterrey", "Nuevo Leon", "Mexico", "64000");
            objEdi.EmisorDomicilioExpedidoEn("Calle 2", "5", "", "", "", "", "Monterrey", "Nuevo Leon", "Mexico", "64010");
            objEdi.EmisorRegimen("Regimen General de Ley Personas Morales");
            objEdi.ReceptorCfd("XAXX010101000", "Publico en General");
            objEdi.ReceptorDomicilioFiscalCfd("Reforma", "1", "", "", "", "", "Cuauhtemoc", "CDMX", "Mexico", "06000");
            objEdi.ConceptosCfd(2m, "pieza", "P-1", "Producto uno", 250m, 500m);
            objEdi.ConceptosCfd(1m, "servicio", "", "Renta de local", 500m, 500m, "CP-778899");
            objEdi.ImpuestosCfd(100m, 160m);
            objEdi.ImpuestosRetencionesCfd(100m, TipoImpuestoRetenciones.ISR);
            objEdi.ImpuestosTrasladoCfd(160m, 16m, TipoImpuestoTraslado.IVA);
            // Each builder call records problems in MsgError instead of throwing, so an empty
            // value shows every call above was accepted.
            Assert.Equal("", objEdi.MsgError);
            return objEdi;
        }

        /// <summary>
        /// Una factura de un concepto con traslado de IVA, cargada con cadenas en la fachada para Access.
        /// </summary>
        public static ClsNegEDIAccess NuevaAccess()
        {
            ClsNegEDIAccess objAccess = new ClsNegEDIAccess();
            // Numbers, dates and the comprobante type are all strings here. 1000 + 160 = 1160
            // keeps the total consistent with the single concept and its transfer.
            objAccess.comprobantecfd("0", "0", "B", "77", "2016-05-04 09:15:00", "Pago en una sola exhibicion", "", "1000", "0", "", "", "MXN", "1160", "Efectivo", "ingreso", "Monterrey, Nuevo Leon", "", "", "", "", "");
            objAccess.EmisorCfd("AAA010101AAA", "Empresa de Prueba SA de CV");
            objAccess.EmisorDomicilioFiscalCfd("Av. Juarez", "100", "", "Centro", "", "", "Monterrey", "Nuevo Leon", "Mexico", "64000");
            objAccess.EmisorRegimen("Regimen General de Ley Personas Morales");
            objAccess.ReceptorCfd("XAXX010101000", "Publico en General");
            objAccess.ConceptosCfd("1", "pieza", "", "Producto", "1000", "1000");
            objAccess.ImpuestosCfd("0", "160");
            objAccess.ImpuestosTrasladoCfd("160", "16", "IVA");
            Assert.Equal("", objAccess.MsgError);
            return objAccess;
        }

        /// <summary>
        /// Genera sin timbrar y carga el archivo escrito.
        /// </summary>
        public static XmlDocument Sellar(ClsNegEDI objEdi)
        {
            string ruta = RutaTemporal(".xml");
            // Empty user, password and URL with false as the last argument keep this run local.
            // TimbradoTests passes the server values and true instead.
            objEdi.Generar(Pfx, LlavePfx, Cer, ruta, Xslt, "", "", "", false);
            Assert.Equal("", objEdi.MsgError);
            return Cargar(ruta);
        }

        public static XmlDocument Cargar(string strRuta)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(strRuta);
            return doc;
        }

        public static XmlDocument Cargar(Stream stm)
        {
            XmlDocument doc = new XmlDocument();
            // Rewinds first, so a stream that was just written or already read is loaded from its
            // beginning.
            stm.Position = 0;
            doc.Load(stm);
            return doc;
        }

        public static XmlNamespaceManager Espacios(XmlDocument doc)
        {
            // XPath 1.0 has no default namespace, so every element query needs these prefixes. The
            // two payroll prefixes map to different namespaces.
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("cfdi", "http://www.sat.gob.mx/cfd/3");
            ns.AddNamespace("tfd", "http://www.sat.gob.mx/TimbreFiscalDigital");
            ns.AddNamespace("nomina", "http://www.sat.gob.mx/nomina");
            ns.AddNamespace("nomina12", "http://www.sat.gob.mx/nomina12");
            ns.AddNamespace("implocal", "http://www.sat.gob.mx/implocal");
            ns.AddNamespace("detallista", "http://www.sat.gob.mx/detallista");
            ns.AddNamespace("cce", "http://www.sat.gob.mx/ComercioExterior");
            ns.AddNamespace("ine", "http://www.sat.gob.mx/ine");
            return ns;
        }

        /// <summary>
        /// RSA-SHA1 con la llave pública del certificado de prueba.
        /// </summary>
        public static bool SelloValido(string strSello, string strCadena)
        {
            X509Certificate2 cer = new X509Certificate2(File.ReadAllBytes(Cer));
            RSACryptoServiceProvider rsa = (RSACryptoServiceProvider)cer.PublicKey.Key;
            // Verification hashes the UTF-8 bytes of the original string with SHA1. A mismatch
            // returns false, while a seal that is not Base64 throws FormatException.
            return rsa.VerifyData(Encoding.UTF8.GetBytes(strCadena), CryptoConfig.MapNameToOID("SHA1"), Convert.FromBase64String(strSello));
        }
    }
}

/*
 * Checks the sealed, unstamped comprobante from Facturas.Nueva: the element tree and attributes
 * written, the certificate number and body, and the original string. It also checks that the seal
 * verifies against that string with the test certificate. The path output, the stream from paths
 * and the stream from bytes must give identical XML. Invalid data, a wrong PFX password or a
 * missing XSLT folder must leave a message in MsgError and no file.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using JalveNo;
using Xunit;

namespace JalveNo.Tests
{
    public class SelladoTests
    {
        [Fact]
        public void J1_Generar_EscribeComprobanteSellado()
        {
            ClsNegEDI objEdi = Facturas.Nueva();
            XmlDocument doc = Facturas.Sellar(objEdi);
            XmlNamespaceManager ns = Facturas.Espacios(doc);
            XmlElement raiz = doc.DocumentElement;
            Assert.Equal("cfdi:Comprobante", raiz.Name);
            Assert.Equal("ingreso", raiz.GetAttribute("tipoDeComprobante"));
            Assert.Equal("2016-05-04T14:30:00", raiz.GetAttribute("fecha"));
            Assert.NotNull(doc.SelectSingleNode("/cfdi:Comprobante/cfdi:Emisor[@rfc='AAA010101AAA']/cfdi:DomicilioFiscal[@codigoPostal='64000']", ns));
            Assert.NotNull(doc.SelectSingleNode("/cfdi:Comprobante/cfdi:Emisor/cfdi:ExpedidoEn[@codigoPostal='64010']", ns));
            Assert.NotNull(doc.SelectSingleNode("/cfdi:Comprobante/cfdi:Emisor/cfdi:RegimenFiscal[@Regimen]", ns));
            Assert.NotNull(doc.SelectSingleNode("/cfdi:Comprobante/cfdi:Receptor[@rfc='XAXX010101000']/cfdi:Domicilio[@codigoPostal='06000']", ns));
            Assert.Equal(2, doc.SelectNodes("//cfdi:Conceptos/cfdi:Concepto", ns).Count);
            Assert.NotNull(doc.SelectSingleNode("//cfdi:Concepto[@descripcion='Renta de local']/cfdi:CuentaPredial[@numero='CP-778899']", ns));
            Assert.NotNull(doc.SelectSingleNode("//cfdi:Impuestos/cfdi:Retenciones/cfdi:Retencion[@impuesto='ISR']", ns));
            // The 16m rate is expected to be written as 16.0.
            Assert.NotNull(doc.SelectSingleNode("//cfdi:Impuestos/cfdi:Traslados/cfdi:Traslado[@impuesto='IVA'][@tasa='16.0']", ns));

            Assert.Matches(new Regex("^[0-9]{20}$"), raiz.GetAttribute("noCertificado"));
            // The certificado attribute is the whole .cer file in Base64.
            Assert.Equal(Convert.ToBase64String(File.ReadAllBytes(Facturas.Cer)), raiz.GetAttribute("certificado"));
            Assert.StartsWith("||3.2|123|2016-05-04T14:30:00|ingreso|", objEdi.CadenaOriginal);
            Assert.Contains("|AAA010101AAA|", objEdi.CadenaOriginal);
            // Passing verification against CadenaOriginal shows the seal signs exactly that
            // string.
            Assert.True(Facturas.SelloValido(raiz.GetAttribute("sello"), objEdi.CadenaOriginal));
        }

        [Fact]
        public void J2_J3_GenerarStream_MismoComprobanteQueElArchivo()
        {
            // Equality is possible because Nueva fixes the date and PKCS#1 v1.5 RSA signing is
            // deterministic, so separate invoices seal to the same text.
            string esperado = Facturas.Sellar(Facturas.Nueva()).DocumentElement.OuterXml;

            ClsNegEDI objRutas = Facturas.Nueva();
            // With an empty output path the comprobante comes back only as a stream. The second
            // call below passes key and certificate as bytes.
            Stream stmRutas = objRutas.GenerarStream(Facturas.Pfx, Facturas.LlavePfx, Facturas.Cer, "", Facturas.Xslt, "", "", "", false);
            Assert.Equal("", objRutas.MsgError);
            Assert.Equal(esperado, Facturas.Cargar(stmRutas).DocumentElement.OuterXml);

            ClsNegEDI objBytes = Facturas.Nueva();
            Stream stmBytes = objBytes.GenerarStream(File.ReadAllBytes(Facturas.Pfx), Facturas.LlavePfx, File.ReadAllBytes(Facturas.Cer), "", Facturas.Xslt, "", "", "", false);
            Assert.Equal("", objBytes.MsgError);
            Assert.Equal(esperado, Facturas.Cargar(stmBytes).DocumentElement.OuterXml);
        }

        [Fact]
        public void J1_DatoInvalido_DetieneGenerarSinArchivo()
        {
            ClsNegEDI objEdi = Facturas.Nueva();
            // An 11-character RFC is rejected at once, and the error persists: Generar later stops
            // with the minimum-length message and writes nothing.
            Assert.Contains("rfc", objEdi.EmisorCfd("AAA010101AA", "Corto"));
            string ruta = Facturas.RutaTemporal(".xml");
            objEdi.Generar(Facturas.Pfx, Facturas.LlavePfx, Facturas.Cer, ruta, Facturas.Xslt, "", "", "", false);
            Assert.Contains("Longitud Minima:12", objEdi.MsgError);
            Assert.False(File.Exists(ruta));

            ClsNegEDI objSinForma = new ClsNegEDI();
            // A single space in place of the payment text counts as a missing required parameter.
            string msg = objSinForma.comprobantecfd(0, 0, "A", "1", DateTime.Now, " ", "", 10m, 0m, "", "", "", 10m, "Efectivo", TipoDeComprobante.ingreso, "Monterrey", "", "", "", DateTime.Parse("1900-01-01"), 0m);
            Assert.Equal("Conv: Forma de pago: Parametro Requerido", msg);
        }

        [Fact]
        public void J1_PasswordPfxOXsltFaltante_QuedanEnMsgError()
        {
            ClsNegEDI objEdi = Facturas.Nueva();
            string ruta = Facturas.RutaTemporal(".xml");
            // A wrong PFX password fails when the seal is made and still leaves no file behind.
            objEdi.Generar(Facturas.Pfx, "incorrecta", Facturas.Cer, ruta, Facturas.Xslt, "", "", "", false);
            Assert.StartsWith("Error al generar el sello digital", objEdi.MsgError);
            Assert.False(File.Exists(ruta));

            ClsNegEDI objSinXslt = Facturas.Nueva();
            objSinXslt.Generar(Facturas.Pfx, Facturas.LlavePfx, Facturas.Cer, ruta, Path.Combine(Facturas.Base, "no-existe"), "", "", "", false);
            Assert.StartsWith("No existe el archivo", objSinXslt.MsgError);
            Assert.False(File.Exists(ruta));
        }
    }
}

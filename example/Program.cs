/*
 * Builds one sample invoice through a series of ClsNegEDI setter calls and hands it to Generar
 * together with certificate files and an xslt folder. It then draws a QR image with
 * ClsNegCBBGenerar from the UUID that Generar leaves in Timbrado. Both library objects report
 * failure through MsgError, where an empty string means success. The program checks it after each
 * of the two steps and exits with 1 on the first failure; it exits with 2 when the argument count
 * is wrong and 0 on success.
 */
using System;
using System.IO;
using JalveNo;

namespace JalveNo.Ejemplo
{
    /// <summary>
    /// Ejemplo: arma una factura con ClsNegEDI, la sella con el CSD de prueba (stubs/csd), la timbra
    /// en el servicio de timbrado de prueba (stubs/PacStandIn, que debe estar escuchando) y dibuja
    /// su código QR junto al XML.
    ///   mono JalveNo.Ejemplo.exe factura.xml
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("Uso: JalveNo.Ejemplo.exe <ruta del XML>");
                return 2;
            }
            // Certificates and the xslt folder are looked up beside the executable, not in the
            // working directory; only the XML path from the command line depends on the working
            // directory.
            string strBase = AppDomain.CurrentDomain.BaseDirectory;
            string strRutaXml = Path.GetFullPath(args[0]);

            ClsNegEDI objEdi = new ClsNegEDI();
            objEdi.comprobantecfd(0, 0, "A", "1", DateTime.Now, "Pago en una sola exhibicion", "", 1000m, 0m, "", "", "MXN", 1160m, "Transferencia", TipoDeComprobante.ingreso, "Monterrey, Nuevo Leon", "", "", "", DateTime.Parse("1900-01-01"), 0m);
            objEdi.EmisorCfd("AAA010101AAA", "Empresa de Prueba SA de CV");
            objEdi.EmisorDomicilioFiscalCfd("Av. Juarez", "100", "", "Centro", "", "", "Monterrey", "Nuevo Leon", "Mexico", "64000");
            objEdi.EmisorRegimen("Regimen General de Ley Personas Morales");
            objEdi.ReceptorCfd("XAXX010101000", "Publico en General");
            // The figures agree with each other: 2 × 250 = 500 and 1 × 500 = 500 give 1000; 16% of
            // 1000 is the 160 below; 1000 + 160 = 1160.
            objEdi.ConceptosCfd(2m, "pieza", "P-1", "Producto uno", 250m, 500m);
            objEdi.ConceptosCfd(1m, "servicio", "S-1", "Servicio de instalacion", 500m, 500m);
            objEdi.ImpuestosCfd(0m, 160m);
            objEdi.ImpuestosTrasladoCfd(160m, 16m, TipoImpuestoTraslado.IVA);
            // The user and password "PRUEBA" match PacStandIn's default --usuario and --password,
            // and the address matches the default Url in Service1 and PacStandIn's default prefix.
            objEdi.Generar(Path.Combine(strBase, "csd", "aaa010101aaa.pfx"), "12345678a", Path.Combine(strBase, "csd", "aaa010101aaa.cer"), strRutaXml, Path.Combine(strBase, "xslt"), "PRUEBA", "PRUEBA", "http://localhost:8081/Service1.asmx", true);
            if (objEdi.MsgError != "")
            {
                Console.Error.WriteLine(objEdi.MsgError);
                return 1;
            }
            Console.WriteLine("UUID: " + objEdi.Timbrado.UUDI);
            Console.WriteLine("Cadena del timbre: " + objEdi.Timbrado.CadenaOriginal);

            // factura.xml gives factura.png in the same folder.
            string strRutaQr = Path.ChangeExtension(strRutaXml, ".png");
            ClsNegCBBGenerar objCBB = new ClsNegCBBGenerar();
            // The RFCs and the 1160 total repeat the values set above, so a change to the invoice
            // has to be made here too.
            objCBB.GenerarCBB("AAA010101AAA", "XAXX010101000", 1160m, objEdi.Timbrado.UUDI, strRutaQr);
            if (objCBB.MsgError != "")
            {
                Console.Error.WriteLine(objCBB.MsgError);
                return 1;
            }
            Console.WriteLine("XML: " + strRutaXml);
            Console.WriteLine("QR: " + strRutaQr);
            return 0;
        }
    }
}

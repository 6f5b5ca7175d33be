/*
 * xUnit tests that drive the JalveNo utility classes and check only their visible output. They
 * cover the CBB generator's byte and file forms and its MsgError state, the report writer's file
 * name and pipe-separated lines, the dated last line of the log, and the XML attributes of
 * ClsNegXml.
 */
using System;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using JalveNo;
using Xunit;

namespace JalveNo.Tests
{
    public class UtileriasTests
    {
        [Fact]
        public void J16_CBB_Bytes_DaUnGif()
        {
            byte[] gif = new ClsNegCBBGenerar().GenerarCBBBytes("AAA010101AAA", "XAXX010101000", 1160m, Guid.NewGuid().ToString());
            // Only the first four ASCII bytes, the GIF signature, are checked, not the image
            // content.
            Assert.Equal("GIF8", System.Text.Encoding.ASCII.GetString(gif, 0, 4));
        }

        [Fact]
        public void J16_CBB_Archivo_Version7Escala4()
        {
            string ruta = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
            ClsNegCBBGenerar objCBB = new ClsNegCBBGenerar();
            // A unique temp path keeps runs apart, and success must leave MsgError empty.
            objCBB.GenerarCBB("AAA010101AAA", "XAXX010101000", 1160m, Guid.NewGuid().ToString(), ruta);
            Assert.Equal("", objCBB.MsgError);
            using (Image img = Image.FromFile(ruta))
                Assert.Equal((45 + 8) * 4, img.Width);
        }

        [Fact]
        public void J16_CBB_SinRfc_NoAdmiteNulos()
        {
            ClsNegCBBGenerar objCBB = new ClsNegCBBGenerar();
            // An empty RFC gives null plus an error message, and the next valid call shows that
            // MsgError is reset rather than kept.
            Assert.Null(objCBB.GenerarCBB("", "XAXX010101000", 1160m, "uuid"));
            Assert.Equal("No se admiten valores nulos", objCBB.MsgError);
            Assert.NotNull(objCBB.GenerarCBB("AAA010101AAA", "XAXX010101000", 1160m, "uuid"));
            Assert.Equal("", objCBB.MsgError);
        }

        [Fact]
        public void J17_Reporte_UnaLineaPorRenglon()
        {
            string carpeta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            ClsNegReporte objReporte = new ClsNegReporte(2, new DateTime(2014, 3, 5), "AAA010101AAA");
            // With no rows, GenerarReporte returns false and writes no file.
            Assert.False(objReporte.GenerarReporte(carpeta));
            Assert.Empty(Directory.GetFiles(carpeta));

            objReporte.AddRenglon(new ClsReporte { RFC = "XAXX010101000", Serie = "A ", NoComFiscal = "1", MontoOperacion = 100m, MontoImpuesto = 16m, EstadoComprobante = 1, EfectoComprobante = 'I' });
            objReporte.AddRenglon(new ClsReporte { RFC = "XAXX010101000", NoComFiscal = "2", ExentoIva = true });
            Assert.True(objReporte.GenerarReporte(carpeta));

            // The name joins the first constructor argument, the RFC, then month and year: 2 +
            // AAA010101AAA + 03 + 2014.
            string[] lineas = File.ReadAllLines(Path.Combine(carpeta, "2AAA010101AAA032014.txt"));
            Assert.Equal(2, lineas.Length);
            // The serie "A " comes out trimmed as "A".
            Assert.StartsWith("|XAXX010101000|A|1||", lineas[0]);
            Assert.Contains("|100.00|16.00|1|I|", lineas[0]);
            // The row with no amounts is written with 0.00 and 0 defaults.
            Assert.Contains("|0.00||0|", lineas[1]);
        }

        [Fact]
        public void J18_Bitacora_AgregaLineaFechada()
        {
            string texto = "prueba " + Guid.NewGuid();
            ClsBitacora.Agregar(texto);
            // The log is read from the working directory, and its last line must be the newest
            // entry.
            string ultima = File.ReadAllLines("Bitacora.txt")[File.ReadAllLines("Bitacora.txt").Length - 1];
            Assert.EndsWith(" ........... " + texto, ultima);
            // Everything before the separator must parse as a date.
            Assert.True(DateTime.TryParse(ultima.Substring(0, ultima.IndexOf(" ...........")), out _));
        }

        [Fact]
        public void J19_Xml_SerializaVersionYEncoding()
        {
            StringWriter sw = new StringWriter();
            new XmlSerializer(typeof(ClsNegXml)).Serialize(sw, new ClsNegXml { version = "1.0", encoding = "UTF-8" });
            // The root element is Clase, not the type name.
            Assert.Contains("<Clase", sw.ToString());
            Assert.Contains("version=\"1.0\" encoding=\"UTF-8\"", sw.ToString());
        }
    }
}

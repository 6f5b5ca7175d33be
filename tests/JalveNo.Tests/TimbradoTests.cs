/*
 * Stamping and cancellation tests against the local service started by the ServidorPac fixture,
 * shared through the Pac collection. Invoices are stamped either inside Generar or through
 * ClsTimbrado's byte, path and stream overloads. The returned ClsNegRespuesta is then compared
 * with the TimbreFiscalDigital in the file. The service keeps state across calls: a UUID is
 * cancelled only if it was stamped there, and only once, so cancellation tests stamp their own
 * invoices first. Failures surface as MsgError text and null responses, not exceptions.
 */
using System;
using System.IO;
using System.Xml;
using JalveNo;
using Xunit;

namespace JalveNo.Tests
{
    [Collection("Pac")]
    public class TimbradoTests
    {
        private static string Timbrar(ClsNegEDI objEdi, string strRuta, string strUsuario)
        {
            // True with the server values makes Generar stamp as well as seal. Only the user
            // varies between callers.
            objEdi.Generar(Facturas.Pfx, Facturas.LlavePfx, Facturas.Cer, strRuta, Facturas.Xslt, strUsuario, ServidorPac.Password, ServidorPac.Url, true);
            return objEdi.MsgError;
        }

        [Fact]
        public void J4_Generar_TimbraElComprobante()
        {
            string ruta = Facturas.RutaTemporal(".xml");
            ClsNegEDI objEdi = Facturas.Nueva();
            Assert.Equal("", Timbrar(objEdi, ruta, ServidorPac.Usuario));

            XmlDocument doc = Facturas.Cargar(ruta);
            XmlElement tfd = (XmlElement)doc.SelectSingleNode("/cfdi:Comprobante/cfdi:Complemento/tfd:TimbreFiscalDigital", Facturas.Espacios(doc));
            ClsNegRespuesta timbre = objEdi.Timbrado;
            Assert.Equal(timbre.UUDI, tfd.GetAttribute("UUID"));
            // 36 characters is the hyphenated text form of a GUID.
            Assert.Equal(36, timbre.UUDI.Length);
            Assert.Equal(doc.DocumentElement.GetAttribute("sello"), tfd.GetAttribute("selloCFD"));
            Assert.False(string.IsNullOrEmpty(tfd.GetAttribute("selloSAT")));
            // The stamp's original string joins version 1.0, UUID, stamping date, the comprobante
            // seal and the service certificate number with pipes, wrapped in double pipes.
            Assert.Equal("||1.0|" + timbre.UUDI + "|" + tfd.GetAttribute("FechaTimbrado") + "|" + timbre.SelloCFD + "|" + timbre.NoCertificadoSAT + "||", timbre.CadenaOriginal);
            Assert.Equal(doc.DocumentElement.GetAttribute("noCertificado"), timbre.NoCertificado);
        }

        [Fact]
        public void J4_UsuarioIncorrecto_SinTimbre()
        {
            string ruta = Facturas.RutaTemporal(".xml");
            ClsNegEDI objEdi = Facturas.Nueva();
            // A wrong user yields the service's message, no Timbrado and no written file.
            Assert.Equal("Usuario o contraseña incorrectos", Timbrar(objEdi, ruta, "OTRO"));
            Assert.Null(objEdi.Timbrado);
            Assert.False(File.Exists(ruta));
        }

        [Fact]
        public void J15_Timbrar_ComprobanteAlterado_SinTimbre()
        {
            Stream stm = Facturas.Nueva().GenerarStream(Facturas.Pfx, Facturas.LlavePfx, Facturas.Cer, "", Facturas.Xslt, "", "", "", false);
            XmlDocument doc = Facturas.Cargar(stm);
            // Changing total after sealing makes the content no longer match the seal, and the
            // service refuses it.
            doc.DocumentElement.SetAttribute("total", "1.0");
            MemoryStream alterado = new MemoryStream();
            doc.Save(alterado);

            ClsTimbrado objTimbrado = new ClsTimbrado();
            Assert.Null(objTimbrado.Timbrar(ServidorPac.Usuario, ServidorPac.Password, "AAA010101AAA", "XAXX010101000", "123", alterado, ServidorPac.Url));
            Assert.Equal("El sello del comprobante no es valido", objTimbrado.MsgError);
            // The untouched stream from the same generation is accepted, and the successful call
            // resets MsgError to empty.
            Assert.NotNull(objTimbrado.Timbrar(ServidorPac.Usuario, ServidorPac.Password, "AAA010101AAA", "XAXX010101000", "123", stm, ServidorPac.Url));
            Assert.Equal("", objTimbrado.MsgError);
        }

        [Fact]
        public void J15_Timbrar_BytesArchivoYStream()
        {
            ClsTimbrado objTimbrado = new ClsTimbrado();
            Stream stm = Facturas.Nueva().GenerarStream(Facturas.Pfx, Facturas.LlavePfx, Facturas.Cer, "", Facturas.Xslt, "", "", "", false);
            byte[] xml = objTimbrado.StreamToByteArray(stm);
            string ruta = Facturas.RutaTemporal(".xml");
            File.WriteAllBytes(ruta, xml);

            // The byte overload takes no receptor RFC and no URL.
            ClsNegRespuesta porBytes = objTimbrado.Timbrar(ServidorPac.Usuario, ServidorPac.Password, "AAA010101AAA", "123", xml);
            ClsNegRespuesta porArchivo = objTimbrado.Timbrar(ServidorPac.Usuario, ServidorPac.Password, "AAA010101AAA", "XAXX010101000", "123", ruta);
            ClsNegRespuesta porStream = objTimbrado.Timbrar(ServidorPac.Usuario, ServidorPac.Password, "AAA010101AAA", "XAXX010101000", "123", File.OpenRead(ruta), ServidorPac.Url);
            Assert.Equal("", objTimbrado.MsgError);
            string sello = Facturas.Cargar(ruta).DocumentElement.GetAttribute("sello");
            // All three routes must give a full UUID, echo the file's seal and report version 1.0.
            foreach (ClsNegRespuesta res in new[] { porBytes, porArchivo, porStream })
            {
                Assert.Equal(36, res.UUDI.Length);
                Assert.Equal(sello, res.SelloCFD);
                Assert.Equal("1.0", res.Version);
            }
            // Stamping the same XML again produces a new UUID instead of a rejection.
            Assert.NotEqual(porBytes.UUDI, porArchivo.UUDI);
        }

        [Fact]
        public void J11_AddendaTalvatec_DespuesDelTimbre()
        {
            ClsNegEDI objEdi = Facturas.Nueva();
            ClsNegAddTalvatec objAdd = new ClsNegAddTalvatec();
            Assert.Equal("", objAdd.Carga(1, 2, "SOC1", "PROV9", 4500012345, "MXN", "E1", "R1", "S1", "CC1", "", "", "", "", "pagos@prueba.mx"));
            Assert.Equal("", objEdi.AddendaTalvatec(objAdd));
            string ruta = Facturas.RutaTemporal(".xml");
            Assert.Equal("", Timbrar(objEdi, ruta, ServidorPac.Usuario));

            XmlDocument doc = Facturas.Cargar(ruta);
            // The addenda must come last, after the Complemento that holds the stamp.
            XmlNode ultimo = doc.DocumentElement.LastChild;
            Assert.Equal("cfdi:Addenda", ultimo.Name);
            Assert.Equal("cfdi:Complemento", ultimo.PreviousSibling.Name);
            // Its inner elements are queried without prefixes, so they are expected in no
            // namespace.
            Assert.Equal("4500012345", ultimo.SelectSingleNode("Documento/FacturaTalvatec/noPedido").InnerText);
            Assert.Equal("pagos@prueba.mx", ultimo.SelectSingleNode("Documento/FacturaTalvatec/email").InnerText);
        }

        [Fact]
        public void J12_CancelaCFdi_StreamYRuta()
        {
            ClsNegEDI objUno = Facturas.Nueva();
            ClsNegEDI objDos = Facturas.Nueva();
            Assert.Equal("", Timbrar(objUno, Facturas.RutaTemporal(".xml"), ServidorPac.Usuario));
            Assert.Equal("", Timbrar(objDos, Facturas.RutaTemporal(".xml"), ServidorPac.Usuario));

            ClsNegEDI objCancela = new ClsNegEDI();
            // The first cancellation passes the PFX as an open stream; the second passes its path.
            ClsNegRespuesta res = objCancela.CancelaCFdi(ServidorPac.Usuario, ServidorPac.Password, File.OpenRead(Facturas.Pfx), Facturas.LlavePfx, "AAA010101AAA", objUno.Timbrado.UUDI, ServidorPac.Url);
            Assert.Equal("", objCancela.MsgError);
            Assert.Equal(objUno.Timbrado.UUDI, res.UUDI);
            Assert.False(string.IsNullOrEmpty(res.SelloSAT));

            res = objCancela.CancelaCFdi(ServidorPac.Usuario, ServidorPac.Password, Facturas.Pfx, Facturas.LlavePfx, "AAA010101AAA", objDos.Timbrado.UUDI, ServidorPac.Url);
            Assert.Equal("", objCancela.MsgError);
            Assert.Equal(objDos.Timbrado.UUDI, res.UUDI);
        }

        [Fact]
        public void J12_CancelaCFdi_UuidDesconocidoOPasswordPfx_DaMensaje()
        {
            ClsNegEDI objCancela = new ClsNegEDI();
            // A fresh random GUID that the service never stamped.
            string uuid = Guid.NewGuid().ToString().ToUpper();
            Assert.Null(objCancela.CancelaCFdi(ServidorPac.Usuario, ServidorPac.Password, File.OpenRead(Facturas.Pfx), Facturas.LlavePfx, "AAA010101AAA", uuid, ServidorPac.Url));
            Assert.Equal("El UUID " + uuid + " no fue timbrado para el RFC AAA010101AAA", objCancela.MsgError);

            ClsNegEDI objPfx = new ClsNegEDI();
            // The UUID is unknown here too, yet the PFX message is expected, so the key problem is
            // what gets reported.
            Assert.Null(objPfx.CancelaCFdi(ServidorPac.Usuario, ServidorPac.Password, Facturas.Pfx, "incorrecta", "AAA010101AAA", uuid, ServidorPac.Url));
            Assert.StartsWith("No se pudo abrir el PFX", objPfx.MsgError);
        }

        [Fact]
        public void J13_Access_GeneraXmlTimbradoEImagen()
        {
            ClsNegEDIAccess objAccess = Facturas.NuevaAccess();
            // Local amounts passed as "5" and "30" must come out as two-decimal totals in
            // ImpuestosLocales.
            Assert.Equal("", objAccess.RetencionesLocales("5 al millar", "0.5", "5"));
            Assert.Equal("", objAccess.TrasladosLocales("ISH", "3", "30"));
            string ruta = Facturas.RutaTemporal(".xml");
            string imagen = Facturas.RutaTemporal(".png");
            Assert.Equal("", objAccess.Generar(Facturas.Pfx, Facturas.LlavePfx, Facturas.Cer, ruta, Facturas.Xslt, ServidorPac.Usuario, ServidorPac.Password, ServidorPac.Url, imagen));

            XmlDocument doc = Facturas.Cargar(ruta);
            XmlElement tfd = (XmlElement)doc.SelectSingleNode("//cfdi:Complemento/tfd:TimbreFiscalDigital", Facturas.Espacios(doc));
            Assert.Equal(objAccess.Timbrado.UUDI, tfd.GetAttribute("UUID"));
            Assert.Equal("77", doc.DocumentElement.GetAttribute("folio"));
            XmlElement imp = (XmlElement)doc.SelectSingleNode("//cfdi:Complemento/implocal:ImpuestosLocales", Facturas.Espacios(doc));
            Assert.Equal("5.00", imp.GetAttribute("TotaldeRetenciones"));
            Assert.Equal("30.00", imp.GetAttribute("TotaldeTraslados"));
            // The image only has to exist with some content.
            Assert.True(new FileInfo(imagen).Length > 0);
        }

        [Fact]
        public void J14_Access_CancelaStreamYRuta()
        {
            ClsNegEDIAccess objUno = Facturas.NuevaAccess();
            ClsNegEDIAccess objDos = Facturas.NuevaAccess();
            // These results are not asserted; the cancellations below still need both to have
            // produced a Timbrado.
            objUno.Generar(Facturas.Pfx, Facturas.LlavePfx, Facturas.Cer, Facturas.RutaTemporal(".xml"), Facturas.Xslt, ServidorPac.Usuario, ServidorPac.Password, ServidorPac.Url, Facturas.RutaTemporal(".png"));
            objDos.Generar(Facturas.Pfx, Facturas.LlavePfx, Facturas.Cer, Facturas.RutaTemporal(".xml"), Facturas.Xslt, ServidorPac.Usuario, ServidorPac.Password, ServidorPac.Url, Facturas.RutaTemporal(".png"));

            ClsNegEDIAccess objCancela = new ClsNegEDIAccess();
            // CancelaCFdiStream returns the response. CancelaCFdi with a path returns a message
            // string and leaves the response in Timbrado.
            ClsNegRespuesta res = objCancela.CancelaCFdiStream(ServidorPac.Usuario, ServidorPac.Password, File.OpenRead(Facturas.Pfx), Facturas.LlavePfx, "AAA010101AAA", objUno.Timbrado.UUDI, ServidorPac.Url);
            Assert.Equal("", objCancela.MsgError);
            Assert.Equal(objUno.Timbrado.UUDI, res.UUDI);

            Assert.Equal("", objCancela.CancelaCFdi(ServidorPac.Usuario, ServidorPac.Password, Facturas.Pfx, Facturas.LlavePfx, "AAA010101AAA", objDos.Timbrado.UUDI, ServidorPac.Url));
            Assert.Equal(objDos.Timbrado.UUDI, objCancela.Timbrado.UUDI);

            // Cancelling objUno a second time returns null along with the already-cancelled
            // message.
            Assert.Null(objCancela.CancelaCFdiStream(ServidorPac.Usuario, ServidorPac.Password, File.OpenRead(Facturas.Pfx), Facturas.LlavePfx, "AAA010101AAA", objUno.Timbrado.UUDI, ServidorPac.Url));
            Assert.Equal("El UUID " + objUno.Timbrado.UUDI + " ya fue cancelado", objCancela.MsgError);
        }
    }
}

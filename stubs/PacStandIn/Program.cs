// STAND-IN for the remote stamping service (PAC) that JalveNo.WebReference.Service1 calls, which
// cannot be had here. A console program run with mono: an HttpListener answering the SOAP 1.1
// document/literal calls TimbrarCFDi and CancelaCFDi (namespace http://tempuri.org/).
//
//   mono PacStandIn.exe [--prefijo http://localhost:8081/] [--xslt carpeta] [--usuario U]
//                       [--password P] [--nocertificado 20 digitos]
//
// --xslt is the folder holding the library's cadenaoriginal_3_2.xslt (src/xslt, copied to the
// library's build output). It prints "Escuchando en <prefijo>" once it is ready.
//
// TimbrarCFDi checks the user and password, parses Archivo as a cfdi:Comprobante, checks that
// RfcEmisor is the Emisor's rfc and verifies the sello with the document's certificado over the
// cadena original; then it answers a new UUID, the stamp date, SelloCFD, its own certificate
// number and SelloSAT, its RSA-SHA1 signature (with a key made at start) over
// ||1.0|UUID|FechaTimbrado|SelloCFD|NoCertificadoSAT||. CancelaCFDi checks the user, opens the
// PFX with its password and cancels a UUID it stamped for that RFC, once. A failed check answers
// Descripcion with the reason and no UUID or SelloSAT.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;

namespace PacStandIn
{
    class Program
    {
        const string Tempuri = "http://tempuri.org/";
        const string Cfdi = "http://www.sat.gob.mx/cfd/3";

        static readonly Dictionary<string, string> Opciones = new Dictionary<string, string>
        {
            { "--prefijo", "http://localhost:8081/" },
            { "--xslt", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "xslt") },
            { "--usuario", "PRUEBA" },
            { "--password", "PRUEBA" },
            { "--nocertificado", "20001000000300022323" },
        };
        static readonly RSACryptoServiceProvider LlaveSat = new RSACryptoServiceProvider(2048);
        // UUID timbrado -> RFC del emisor; los cancelados se guardan aparte.
        static readonly Dictionary<string, string> Timbrados = new Dictionary<string, string>();
        static readonly HashSet<string> Cancelados = new HashSet<string>();
        static XslCompiledTransform XslCadena;

        static void Main(string[] args)
        {
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (!Opciones.ContainsKey(args[i]))
                {
                    Console.Error.WriteLine("Opcion desconocida: " + args[i]);
                    Environment.Exit(2);
                }
                Opciones[args[i]] = args[i + 1];
            }
            XslCadena = new XslCompiledTransform();
            XslCadena.Load(Path.Combine(Opciones["--xslt"], "cadenaoriginal_3_2.xslt"));

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(Opciones["--prefijo"]);
            listener.Start();
            Console.WriteLine("Escuchando en " + Opciones["--prefijo"]);
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                try
                {
                    Atender(ctx);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                    ctx.Response.StatusCode = 500;
                    ctx.Response.Close();
                }
            }
        }

        static void Atender(HttpListenerContext ctx)
        {
            XmlDocument sobre = new XmlDocument();
            sobre.Load(ctx.Request.InputStream);
            XmlNamespaceManager ns = new XmlNamespaceManager(sobre.NameTable);
            ns.AddNamespace("soap", "http://schemas.xmlsoap.org/soap/envelope/");
            ns.AddNamespace("t", Tempuri);
            XmlElement operacion = (XmlElement)sobre.SelectSingleNode("/soap:Envelope/soap:Body/t:*", ns);
            Dictionary<string, string> req = new Dictionary<string, string>();
            foreach (XmlNode campo in operacion.SelectNodes("t:request/t:*", ns))
                req[campo.LocalName] = campo.InnerText;

            Dictionary<string, string> respuesta;
            if (operacion.LocalName == "TimbrarCFDi")
                respuesta = Timbrar(req);
            else if (operacion.LocalName == "CancelaCFDi")
                respuesta = Cancelar(req);
            else
                throw new InvalidOperationException("Operacion desconocida: " + operacion.LocalName);
            Console.WriteLine(operacion.LocalName + ": " + respuesta["Descripcion"]);
            Responder(ctx.Response, operacion.LocalName, respuesta);
        }

        static string Campo(Dictionary<string, string> req, string nombre)
        {
            string valor;
            return req.TryGetValue(nombre, out valor) ? valor : "";
        }

        static Dictionary<string, string> Falla(string descripcion)
        {
            return new Dictionary<string, string> { { "Descripcion", descripcion } };
        }

        static Dictionary<string, string> Timbrar(Dictionary<string, string> req)
        {
            if (Campo(req, "Usuario") != Opciones["--usuario"] || Campo(req, "Password") != Opciones["--password"])
                return Falla("Usuario o contraseña incorrectos");

            XmlDocument cfdi = new XmlDocument();
            try
            {
                cfdi.Load(new MemoryStream(Convert.FromBase64String(Campo(req, "Archivo"))));
            }
            catch (Exception ex)
            {
                return Falla("El archivo no es un XML valido: " + ex.Message);
            }
            XmlElement raiz = cfdi.DocumentElement;
            if (raiz.LocalName != "Comprobante" || raiz.NamespaceURI != Cfdi)
                return Falla("El archivo no es un cfdi:Comprobante");
            XmlNamespaceManager ns = new XmlNamespaceManager(cfdi.NameTable);
            ns.AddNamespace("cfdi", Cfdi);
            XmlElement emisor = (XmlElement)raiz.SelectSingleNode("cfdi:Emisor", ns);
            if (emisor == null || emisor.GetAttribute("rfc") != Campo(req, "RfcEmisor"))
                return Falla("El RFC del emisor no coincide con el del comprobante");

            string sello = raiz.GetAttribute("sello");
            try
            {
                X509Certificate2 cer = new X509Certificate2(Convert.FromBase64String(raiz.GetAttribute("certificado")));
                StringWriter cadena = new StringWriter();
                XslCadena.Transform(new XPathDocument(new XmlNodeReader(cfdi)), null, cadena);
                RSACryptoServiceProvider rsa = (RSACryptoServiceProvider)cer.PublicKey.Key;
                if (!rsa.VerifyData(Encoding.UTF8.GetBytes(cadena.ToString()), CryptoConfig.MapNameToOID("SHA1"), Convert.FromBase64String(sello)))
                    return Falla("El sello del comprobante no es valido");
            }
            catch (Exception ex)
            {
                return Falla("No se pudo verificar el sello: " + ex.Message);
            }

            string uuid = Guid.NewGuid().ToString().ToUpper();
            string fecha = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");
            string noCertificado = Opciones["--nocertificado"];
            string cadenaTimbre = "||1.0|" + uuid + "|" + fecha + "|" + sello + "|" + noCertificado + "||";
            Timbrados[uuid] = emisor.GetAttribute("rfc");
            return new Dictionary<string, string>
            {
                { "Descripcion", "OK" },
                { "UUDI", uuid },
                { "FechaTimbrado", fecha },
                { "SelloCFD", sello },
                { "NoCertificadoSAT", noCertificado },
                { "SelloSAT", Firmar(cadenaTimbre) },
                { "Version", "1.0" },
            };
        }

        static Dictionary<string, string> Cancelar(Dictionary<string, string> req)
        {
            if (Campo(req, "Usuario") != Opciones["--usuario"] || Campo(req, "Password") != Opciones["--password"])
                return Falla("Usuario o contraseña incorrectos");
            try
            {
                new X509Certificate2(Convert.FromBase64String(Campo(req, "Pfx")), Campo(req, "PfxPasword"));
            }
            catch (Exception ex)
            {
                return Falla("No se pudo abrir el PFX: " + ex.Message);
            }
            string uuid = Campo(req, "UUID").ToUpper();
            string rfc;
            if (!Timbrados.TryGetValue(uuid, out rfc) || rfc != Campo(req, "RFC"))
                return Falla("El UUID " + uuid + " no fue timbrado para el RFC " + Campo(req, "RFC"));
            if (!Cancelados.Add(uuid))
                return Falla("El UUID " + uuid + " ya fue cancelado");

            string fecha = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");
            return new Dictionary<string, string>
            {
                { "Descripcion", "OK" },
                { "UUDI", uuid },
                { "FechaTimbrado", fecha },
                { "NoCertificadoSAT", Opciones["--nocertificado"] },
                { "SelloSAT", Firmar("||CANCELACION|" + uuid + "|" + rfc + "|" + fecha + "||") },
                { "Version", "1.0" },
            };
        }

        static string Firmar(string strCadena)
        {
            return Convert.ToBase64String(LlaveSat.SignData(Encoding.UTF8.GetBytes(strCadena), CryptoConfig.MapNameToOID("SHA1")));
        }

        static void Responder(HttpListenerResponse res, string operacion, Dictionary<string, string> campos)
        {
            MemoryStream cuerpo = new MemoryStream();
            using (XmlWriter xw = XmlWriter.Create(cuerpo, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
            {
                xw.WriteStartElement("soap", "Envelope", "http://schemas.xmlsoap.org/soap/envelope/");
                xw.WriteStartElement("soap", "Body", "http://schemas.xmlsoap.org/soap/envelope/");
                xw.WriteStartElement(operacion + "Response", Tempuri);
                xw.WriteStartElement(operacion + "Result", Tempuri);
                foreach (KeyValuePair<string, string> campo in campos)
                    xw.WriteElementString(campo.Key, Tempuri, campo.Value);
                xw.WriteEndDocument();
            }
            res.ContentType = "text/xml; charset=utf-8";
            res.ContentLength64 = cuerpo.Length;
            res.OutputStream.Write(cuerpo.ToArray(), 0, (int)cuerpo.Length);
            res.Close();
        }
    }
}

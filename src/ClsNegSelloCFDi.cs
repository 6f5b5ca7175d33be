/*
 * Produces seal data for an XML document in three steps. First it turns the XML into an original
 * string with an XSLT. Next it signs a SHA-1 hash of that string's UTF-8 bytes with the RSA
 * private key from a PKCS#12 container. Finally it reads the serial number and Base64 body of a
 * certificate. Sellar runs these steps in that order, from file paths or from byte arrays, and
 * each later step runs only while _MsgError is still empty. Results go to CadenaOriginal, Sello,
 * NoCertificado and Certificado, and errors are caught and recorded as text in MsgError rather
 * than thrown.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.IO;

namespace JalveNo
{
    internal class ClsNegSelloCFDi
    {
        string _CadenaOriginal;
        string _Sello;
        string _NoCertificado;
        string _Certificado;
        /// <summary>
        /// Starts empty and nothing in this class resets it. Once it is set, every later Sellar on
        /// the same instance skips signing and certificate loading.
        /// </summary>
        string _MsgError = "";

        public string CadenaOriginal
        {
          get { return _CadenaOriginal; }
        }

        
        public string Sello
        {
          get { return _Sello; }
        }

        public string NoCertificado
        {
          get { return _NoCertificado; }
          set { _NoCertificado = value; }
        }


        public string Certificado
        {
          get { return _Certificado; }
        }

        public string MsgError
        {
          get { return _MsgError; }
        }

        /// <summary>
        /// Byte-array variant: the PKCS#12 bytes and password are used for signing, and the
        /// certificate bytes give the number and Base64 body.
        /// </summary>
        public void  Sellar(Stream stmCFDi, byte[] bytCerP12, string PasswordP12, byte[] bytCerP8, string strRutaXSLT)
        {
          
            try
            {
                _CadenaOriginal = CargarCadenaOriginal(stmCFDi, strRutaXSLT);
                if (_MsgError == "")
                {

                    _Sello = SelloDigital(bytCerP12, PasswordP12, _CadenaOriginal);
                    if (_MsgError == "")
                    {
                        CargarCertificado(bytCerP8);
                    }
                }
            }
            catch (Exception e)
            {
                _MsgError = e.ToString();
            }

        }

        /// <summary>
        /// Path variant of the same sequence; RutaCerP8 is read from disk by the path overload of
        /// CargarCertificado.
        /// </summary>
        public void Sellar(Stream stmCFDi, string RutaCerP12, string PasswordP12, string RutaCerP8, string strRutaXSLT)
        {
          
            try
            {
                _CadenaOriginal = CargarCadenaOriginal(stmCFDi, strRutaXSLT);
                if (_MsgError == "")
                {

                    _Sello = SelloDigital(RutaCerP12, PasswordP12, _CadenaOriginal);
                    if (_MsgError == "")
                    {
                        CargarCertificado(RutaCerP8);
                    }
                }
            }
            catch (Exception e)
            {
                _MsgError = e.ToString();
            }

        }

        /// <summary>
        /// Applies cadenaoriginal_3_2.xslt from the given directory to XML read from the stream's
        /// current position. When the stylesheet file is missing or the transform throws, it
        /// returns an empty string and sets _MsgError.
        /// </summary>
        private string CargarCadenaOriginal(Stream stmCFDi, string strRutaXSLT)
        {
          string strCadenaOriginal = "";

            try
            {              

                string strRutaXslt = Path.Combine(strRutaXSLT, "cadenaoriginal_3_2.xslt");

                if (File.Exists(strRutaXslt))
                {                    
                    System.Xml.Xsl.XslTransform xslCOrig = new System.Xml.Xsl.XslTransform();
                    StringWriter sw = new StringWriter();
                    xslCOrig.Load(strRutaXslt);
                    XmlReaderSettings xrsCFDi = new XmlReaderSettings();
                    // With DTDs ignored and no resolver set, the reader does not fetch external
                    // entities or documents while parsing.
                    xrsCFDi.DtdProcessing = DtdProcessing.Ignore;
                    xrsCFDi.XmlResolver = null;
                    XPathDocument xpd = new XPathDocument(XmlReader.Create(stmCFDi, xrsCFDi));
                    xslCOrig.Transform(xpd, null, sw);
                    strCadenaOriginal = sw.ToString();
                }
                else
                    _MsgError = "No existe el archivo " + strRutaXslt;
                
            }
            catch (Exception e)
            {
                _MsgError = e.ToString();
            }
         
            return strCadenaOriginal;
        }

        /// <summary>
        /// Signs CO in four steps: UTF-8 encoding, a 20-byte SHA-1 digest, a PKCS#1 signature
        /// through SignHash, then Base64. A 2048-bit key gives a 256-byte signature and a
        /// 344-character seal. The method returns an empty string with _MsgError set when the
        /// certificate has no private key or when any step throws, including a failed cast of a key
        /// that is not an RSACryptoServiceProvider.
        /// </summary>
        public string SelloDigital(string RutaCerP12, string PasswordP12, string CO)
        {
            string strSello = "";
            try
            {
                
                X509Certificate2 objCertificado = new X509Certificate2(RutaCerP12, PasswordP12, X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet);
                               
                RSACryptoServiceProvider key = (RSACryptoServiceProvider)objCertificado.PrivateKey; ;

                if (key == null)
                {
                    _MsgError = ("El certificado " + RutaCerP12 + " no es válido o su contraseña");
                    return strSello;
                }
                // With PersistKeyInCsp false, the Clear call below removes the key container
                // rather than leaving it in the machine key store chosen by MachineKeySet and
                // PersistKeySet.
                key.PersistKeyInCsp = false;
                byte[] dataBytes = UTF8Encoding.UTF8.GetBytes(CO);


                //"1.3.14.3.2.26" = SHA1GUID
                string strPMN = CryptoConfig.MapNameToOID("SHA1");
                


                // SignHash expects a digest already computed with the algorithm named by strPMN,
                // so the bytes are hashed here first.
                dataBytes = hash_sha1_byte(dataBytes);
                byte[]  cifrado = key.SignHash(dataBytes, strPMN);

                key.Clear();               

                strSello = Convert.ToBase64String(cifrado);

            }
            catch (Exception e)
            {
                _MsgError = "Error al generar el sello digital " + e.ToString();
            }
            return strSello;
        }

        /// <summary>
        /// Same steps as the path overload but takes the PKCS#12 container as bytes, so its error
        /// message names no file.
        /// </summary>
        public string SelloDigital(byte[] bytCerP12, string PasswordP12, string CO)
        {
            string strSello = "";
            
            try
            {
                X509Certificate2 objCertificado = new X509Certificate2(bytCerP12, PasswordP12, X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet);
                
                RSACryptoServiceProvider key = (RSACryptoServiceProvider)objCertificado.PrivateKey; ;

                if (key == null)
                {
                    _MsgError = ("El certificado no es válido o su contraseña esta incorrecta");
                    return strSello;
                }
                key.PersistKeyInCsp = false;
                byte[] dataBytes = UTF8Encoding.UTF8.GetBytes(CO);


                //"1.3.14.3.2.26" = SHA1GUID
                string strPMN = CryptoConfig.MapNameToOID("SHA1");
                


                dataBytes = hash_sha1_byte(dataBytes);
                byte[] cifrado = key.SignHash(dataBytes, strPMN);

                key.Clear();
                strSello = Convert.ToBase64String(cifrado);

            }
            catch (Exception e)
            {
                _MsgError = "Error al generar el sello digital " + e.ToString();
            }
            return strSello;
        }

        /// <summary>
        /// Returns the 20-byte SHA-1 digest of Value.
        /// </summary>
        public byte[] hash_sha1_byte(byte[] Value)
        {

            SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider();

            byte[] result = sha1.ComputeHash(Value);
            return result;

        }

        /// <summary>
        /// Writes two uppercase hex digits per byte: {0x0A, 0xFF} gives "0AFF", and a 20-byte SHA-1
        /// digest becomes 40 characters.
        /// </summary>
        public string byte_to_string(byte[] data)
        {
          string hash_string = "";
          for (int i = 0; i < data.Length; i++)
            hash_string += data[i].ToString("x2").ToUpper();

          return hash_string;
        }

        /// <summary>
        /// Hashes the UTF-8 bytes of Value and returns the digest as uppercase hex.
        /// </summary>
        public string hash_sha1(string Value)
        {
            byte[] result = hash_sha1_byte(UTF8Encoding.UTF8.GetBytes(Value));

            return byte_to_string(result);
        }

        /// <summary>
        /// Reads the whole certificate file, then sets NoCertificado and Certificado. Any read or
        /// parse failure is recorded in _MsgError instead.
        /// </summary>
        public void CargarCertificado(string RutaCerP8)
        {
            try
            {
                X509Certificate2 objCertificado;
                Byte[] rawdata = null;
                FileStream fs = new FileStream(RutaCerP8, FileMode.Open, FileAccess.Read);
                BinaryReader br = new BinaryReader(fs);
                Int64 lDataLength = new System.IO.FileInfo(RutaCerP8).Length;
                // The length is cast to Int32, so the file must fit in a buffer of int size.
                rawdata = br.ReadBytes((Int32)lDataLength);
                objCertificado = new X509Certificate2(rawdata);
                byte[] abySerialNumber = new byte[objCertificado.GetSerialNumber().Length];
                // GetSerialNumber returns the serial little-endian, so the loop reverses it into
                // big-endian order before the bytes are read as ASCII. For example, returned bytes
                // 0x32 0x31 0x30 become 0x30 0x31 0x32, which reads as "012".
                for (int i = 0; i < objCertificado.GetSerialNumber().Length; i++)
                {
                    abySerialNumber[i] = objCertificado.GetSerialNumber()[objCertificado.GetSerialNumber().Length - i - 1];
                }
                _NoCertificado = System.Text.Encoding.ASCII.GetString(abySerialNumber);
                // Certificado holds the DER bytes of the certificate in Base64, without PEM header
                // lines.
                _Certificado = Convert.ToBase64String(objCertificado.GetRawCertData());
            }
            catch (Exception e)
            {
                _MsgError = e.ToString();


            }
        }

        /// <summary>
        /// Same extraction as the path overload, working from bytes already in memory.
        /// </summary>
        public void CargarCertificado(byte[] bytCerP8)
        {
            try
            {
                Byte[] rawdata = bytCerP8;
                    
                X509Certificate2 objCertificado = new X509Certificate2(rawdata);
                byte[] abySerialNumber = new byte[objCertificado.GetSerialNumber().Length];
                for (int i = 0; i < objCertificado.GetSerialNumber().Length; i++)
                {
                    abySerialNumber[i] = objCertificado.GetSerialNumber()[objCertificado.GetSerialNumber().Length - i - 1];
                }
                _NoCertificado = System.Text.Encoding.ASCII.GetString(abySerialNumber);
                _Certificado = Convert.ToBase64String(objCertificado.GetRawCertData());
            }
            catch (Exception e)
            {
                _MsgError = e.ToString();

            }
        }


    }

}

/*
 * Sends documents to a stamping web service and cancels stamped ones through the Service1 proxy,
 * turning each ResponseCFDi into a ClsNegRespuesta with LlenarTimbre. Each public call first
 * empties MsgError, builds a request and makes one service call. Failure is reported through
 * MsgError and, in some overloads, a null result. The overloads differ in where the bytes come
 * from (a byte array, a file path or a Stream), which server URL is used and how failure is
 * detected. StreamToByteArray and ReadFully turn streams into the byte arrays the requests carry.
 */
using System.IO;
using System;
using System.Security.Cryptography;

namespace JalveNo
{
    using System.Xml.Serialization;
    using System.Xml.Schema;

    public class ClsTimbrado
    {
        /// <summary>
        /// Cleared at the start of each call, so it holds only that call's error.
        /// </summary>
        private string _MsgError = "";

        public string MsgError
        {
            get { return _MsgError; }
        }

        /// <summary>
        /// Uses the proxy's default URL and sends buff as given. It has no try block and no
        /// Descripcion check, so service exceptions reach the caller and MsgError stays "".
        /// </summary>
        public ClsNegRespuesta Timbrar(string strUsuario, string strPassword, 
                                        string strRFCEmisor, string strFolio, byte[] buff)
        {
            _MsgError = "";
            JalveNo.WebReference.Service1 objTimbrado = new JalveNo.WebReference.Service1();
            JalveNo.WebReference.ResponseCFDi objRes13_2;
            JalveNo.WebReference.RequestCFDi objReq = new JalveNo.WebReference.RequestCFDi();
            objReq.Archivo = buff;
            objReq.NombreArchivo = "ReqBuzonE.xml";
            objReq.Password = strPassword;
            objReq.Referencia = strFolio;
            objReq.RfcEmisor = strRFCEmisor;
            // This overload sends RfcReceptor as the fixed value "e".
            objReq.RfcReceptor = "e";
            objReq.Usuario = strUsuario;
            objReq.VersionCFD = "v3.2";

            objRes13_2 = objTimbrado.TimbrarCFDi(objReq);
            return LlenarTimbre(objRes13_2); 
        }

        /// <summary>
        /// Reads the whole file at strRuta and sends it to the proxy's default URL. If Descripcion
        /// is not "OK" in any letter case, MsgError is set but the response is still mapped and
        /// returned. A failure before the service call returns null with the exception message.
        /// </summary>
        public ClsNegRespuesta Timbrar(string strUsuario, string strPassword, 
                                        string strRFCEmisor, string strRFCReceptor, string strFolio, string strRuta)
        {
            _MsgError = "";
            JalveNo.WebReference.Service1 objTimbrado = new JalveNo.WebReference.Service1();
            JalveNo.WebReference.ResponseCFDi objRes13_2 = null;
            JalveNo.WebReference.RequestCFDi objReq = new JalveNo.WebReference.RequestCFDi();
            try
            {
                byte[] buff = null;

                FileStream fs = new FileStream(strRuta, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                BinaryReader br = new BinaryReader(fs);
                long numBytes = new FileInfo(strRuta).Length;
                buff = br.ReadBytes((int)numBytes);

                objReq.Archivo = buff;
                objReq.NombreArchivo = "ReqBuzonE.xml";
                objReq.Password = strPassword;
                objReq.Referencia = strFolio;
                objReq.RfcEmisor = strRFCEmisor;
                objReq.RfcReceptor = strRFCReceptor;
                objReq.Usuario = strUsuario;
                objReq.VersionCFD = "v3";

                // The file stream is closed only after the service returns.
                objRes13_2 = objTimbrado.TimbrarCFDi(objReq);
                fs.Close();
                fs.Dispose();
                // ToUpper makes the check case-insensitive: "ok" and "Ok" both count as success.
                if (objRes13_2.Descripcion.ToUpper() != "OK")
                    _MsgError = objRes13_2.Descripcion;
            }
            catch (Exception e)
            {
                _MsgError = e.Message;
            }
            return LlenarTimbre(objRes13_2);
        }

        /// <summary>
        /// Stamps against the server named in strServidorRemoto. stm may be any Stream; its bytes are
        /// taken with StreamToByteArray.
        /// </summary>
        public ClsNegRespuesta Timbrar(string strUsuario, string strPassword, 
                                        string strRFCEmisor, string strRFCReceptor, string strFolio, Stream stm,
                                        string strServidorRemoto)
        {
            _MsgError = "";
            JalveNo.WebReference.Service1 objTimbrado = new JalveNo.WebReference.Service1();
            // The URL is set before any request is made, so the call goes to strServidorRemoto.
            objTimbrado.Url = strServidorRemoto;
            JalveNo.WebReference.ResponseCFDi objRes13_2 = null;
            JalveNo.WebReference.RequestCFDi objReq = new JalveNo.WebReference.RequestCFDi();
            try
            {
                byte[] buff = StreamToByteArray(stm);

                objReq.Archivo = buff;
                objReq.NombreArchivo = "ReqBuzonE.xml";
                objReq.Password = strPassword;
                objReq.Referencia = strFolio;
                objReq.RfcEmisor = strRFCEmisor;
                objReq.RfcReceptor = strRFCReceptor;
                objReq.Usuario = strUsuario;
                objReq.VersionCFD = "3.2";
                objRes13_2 = objTimbrado.TimbrarCFDi(objReq);
                // Here a non-"OK" Descripcion returns null at once, unlike in the file-path
                // overload.
                if (objRes13_2.Descripcion.ToUpper() != "OK")
                {
                    _MsgError = objRes13_2.Descripcion;
                    return null;
                }
            }
            catch (Exception e)
            {
                // If the exception comes after the service returned, objRes13_2 is still mapped
                // below; otherwise it is null, and so is the result.
                _MsgError = e.Message;
            }
            return LlenarTimbre(objRes13_2);

        }
        
        /// <summary>
        /// Copies the six stamp fields into a new ClsNegRespuesta. A null response gives null,
        /// which the callers use to signal failure.
        /// </summary>
        private ClsNegRespuesta LlenarTimbre(JalveNo.WebReference.ResponseCFDi objRes)
        {
            ClsNegRespuesta objRes13 = null;
            if (objRes != null)
            {
                objRes13 = new ClsNegRespuesta();
                objRes13.FechaTimbrado = objRes.FechaTimbrado;
                objRes13.NoCertificadoSAT = objRes.NoCertificadoSAT;
                objRes13.SelloCFD = objRes.SelloCFD;
                objRes13.SelloSAT = objRes.SelloSAT;
                objRes13.UUDI = objRes.UUDI;
                objRes13.Version = objRes.Version;
            }
            return objRes13;
        }

        /// <summary>
        /// Cancels the document with UUID strUUID, sending the PFX bytes and their password.
        /// Success is judged by a non-empty SelloSAT, not by Descripcion; otherwise Descripcion
        /// goes to MsgError and null is returned.
        /// </summary>
        public ClsNegRespuesta CancelaCFdi(string strUsuario, string strPassword, Stream stmPfx, string strPfxPasword,
                                            string strRFCEmisor, string strUUID, string strServidorRemoto)
        {
            _MsgError = "";
            JalveNo.WebReference.Service1 objCancela = new JalveNo.WebReference.Service1();
            objCancela.Url = strServidorRemoto;
            JalveNo.WebReference.ResponseCFDi objRes = null;
            JalveNo.WebReference.RequestCancelaCFDi objCancelaCFDi = new JalveNo.WebReference.RequestCancelaCFDi();
            try
            {
                // stmPfx may be any Stream; StreamToByteArray takes its bytes.
                byte[] buff = StreamToByteArray(stmPfx);
                objCancelaCFDi.Usuario = strUsuario;
                objCancelaCFDi.Password = strPassword;
                objCancelaCFDi.Pfx = buff;
                objCancelaCFDi.PfxPasword = strPfxPasword;
                objCancelaCFDi.RFC = strRFCEmisor;
                objCancelaCFDi.UUID = strUUID;

                objRes = objCancela.CancelaCFDi(objCancelaCFDi);
                if (objRes.SelloSAT == null || objRes.SelloSAT == "")
                {
                    _MsgError = objRes.Descripcion;
                    return null;
                }
            }
            catch (Exception e)
            {
                _MsgError = e.Message;
            }
            return LlenarTimbre(objRes);
        }

        /// <summary>
        /// Loads the PFX file into a MemoryStream and delegates to the Stream overload, which
        /// resets MsgError and sets it on failure. That message survives because this method writes
        /// MsgError only in its own catch.
        /// </summary>
        public ClsNegRespuesta CancelaCFdi(string strUsuario, string strPassword, string strRuta, string strPfxPasword,
                                            string strRFCEmisor, string strUUID, string strServidorRemoto)
        {
            _MsgError = "";
            ClsNegRespuesta objRes = null;
            try
            {
                FileStream fs = new FileStream(strRuta, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                MemoryStream ms = new MemoryStream();
                fs.Position = 0;
                ms.SetLength(fs.Length);
                // SetLength sizes the MemoryStream first, so GetBuffer exposes a buffer of
                // fs.Length bytes that Read fills directly.
                fs.Read(ms.GetBuffer(), 0, (int)fs.Length);

                // Passing a MemoryStream makes StreamToByteArray take the ToArray path, which
                // copies the whole content whatever the Position.
                objRes = CancelaCFdi(strUsuario, strPassword, (Stream)ms, strPfxPasword, strRFCEmisor, strUUID, strServidorRemoto);
                              
                fs.Close();
                fs.Dispose();
            }
            catch (Exception e)
            {
                _MsgError = e.Message;
            }
            return objRes;
        }

        /// <summary>
        /// A MemoryStream yields its whole content whatever its Position; any other stream is read
        /// by ReadFully from its current position to the end.
        /// </summary>
        public byte[] StreamToByteArray(Stream stream)
        {
            if (stream is MemoryStream)
            {
                return ((MemoryStream)stream).ToArray();
            }
            else
            {
                return ReadFully(stream);
            }
        }

        /// <summary>
        /// Copies in 16 KB chunks, writing only the bytes each Read returns, until Read returns 0.
        /// A 40 KB file stream typically takes reads of 16, 16 and 8 KB before the final 0.
        /// </summary>
        public byte[] ReadFully(Stream input)
        {
            byte[] buffer = new byte[16 * 1024];
            using (MemoryStream ms = new MemoryStream())
            {
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }
                return ms.ToArray();
            }
        }
        
    }    
}

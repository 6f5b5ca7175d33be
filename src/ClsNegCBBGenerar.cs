using System;
using System.Drawing;
using System.IO;
using ThoughtWorks.QRCode.Codec;

namespace JalveNo
{
    //CBB = Código de Barras Bidimencional QR-Code 

    public class ClsNegCBBGenerar
    {
        /// <summary>
        /// Holds the outcome of the last call only, because every public method resets it to empty
        /// first. Callers must read it after the void overloads, which report failures nowhere
        /// else.
        /// </summary>
        private string _MsgError = "";

        public string MsgError
        {
            get { return _MsgError; }
        }//MsgError

        #region Metodos

        //Codifica el string para crear un CBB
        private System.Drawing.Image GenerarCBB(string strTextoCodificar)
        {
            // Encoder settings are byte mode, fixed version 7 and error correction level M, with
            // scale setting the module size in pixels. The Access variant uses scale 3 for a
            // smaller image.
            QRCodeEncoder objEnconderQRCodigo = new QRCodeEncoder();

            objEnconderQRCodigo.QRCodeEncodeMode = ThoughtWorks.QRCode.Codec.QRCodeEncoder.ENCODE_MODE.BYTE;
            objEnconderQRCodigo.QRCodeScale = 4;
            objEnconderQRCodigo.QRCodeVersion = 7;
            objEnconderQRCodigo.QRCodeErrorCorrect = ThoughtWorks.QRCode.Codec.QRCodeEncoder.ERROR_CORRECTION.M;

            return objEnconderQRCodigo.Encode(strTextoCodificar);
        }//GenerarCBB
        //Codifica el string para crear un CBB
        private System.Drawing.Image CrearCBBAccess(string strTextoCodificar)
        {
            QRCodeEncoder objEnconderQRCodigo = new QRCodeEncoder();

            objEnconderQRCodigo.QRCodeEncodeMode = ThoughtWorks.QRCode.Codec.QRCodeEncoder.ENCODE_MODE.BYTE;
            // Scale 3 instead of 4. Every other setting matches GenerarCBB, so both images carry
            // the same data.
            objEnconderQRCodigo.QRCodeScale = 3;
            objEnconderQRCodigo.QRCodeVersion = 7;
            objEnconderQRCodigo.QRCodeErrorCorrect = ThoughtWorks.QRCode.Codec.QRCodeEncoder.ERROR_CORRECTION.M;

            return objEnconderQRCodigo.Encode(strTextoCodificar);
        }//CrearCBBAccess
        /// <summary>
        /// Método que genera un CBB de imagen para se añadido al Formato Impreso de un CFD version 3.2.
        /// </summary>
        /// <param name="strRFCEmisor">Requerido</param>
        /// <param name="strRFCReceptor">Requerido</param>
        /// <param name="decTotal">Requerido</param>
        /// <param name="strUUID">Requerido</param>
        public System.Drawing.Image GenerarCBB(string strRFCEmisor, string strRFCReceptor, decimal decTotal, string strUUID )
        {
            // Returns null when validation fails, with the reason left in MsgError.
            System.Drawing.Image imgRegreso = null;
            _MsgError = "";

            string strTextoCodificarCBB = "";
            //Validar parámetros
            if (strRFCEmisor != "" && strRFCReceptor != "" && strUUID != "" && decTotal != 0)
            {
                // Reached only when no string is empty and the total is not zero; negative totals
                // pass. Each failing check overwrites MsgError, so only the last failing message
                // survives.
                if (strRFCEmisor.Length >= 12 && strRFCEmisor.Length <= 13) { }//Permitidos 12 - 13
                else { _MsgError = "RFCEmisor debe contener 12-13 caracteres"; }

                if (strRFCReceptor.Length >= 12 && strRFCReceptor.Length <= 13) { }//Permitidos 12 - 13
                else { _MsgError = "RFCReceptor debe contener 12-13 caracteres"; }

                // The format always gives six decimals, so 17 characters leave ten integer digits
                // plus the point. For example, 1234.5 becomes 1234.500000 (11 characters), and
                // 9999999999.999999 is the widest accepted. A minus sign counts toward the 17.
                if (decTotal.ToString("0.000000").Length <= 17) { }//Permitidos 1 - 17
                else { _MsgError = "Total debe de contener no mas de 17 caracteras"; }
  
            }//if
            else
            {
                _MsgError = "No se admiten valores nulos";
            }//else

            if (_MsgError == "")
            {
                // Produces ?re=<emisor>&rr=<receptor>&tt=1234.500000&id=<uuid>. With the longest
                // accepted RFCs and total and a 36-character UUID this is 4+13+4+13+4+17+4+36 = 95
                // characters, within the 122 bytes a version 7 code holds at level M.
                strTextoCodificarCBB = "?re=" + strRFCEmisor + "&rr=" + strRFCReceptor + "&tt=" + decTotal.ToString("0.000000") + "&id=" + strUUID;
                imgRegreso = GenerarCBB(strTextoCodificarCBB);
            }//if
           

            return imgRegreso;
        }//GenerarCBB

        /// <summary>
        /// Método que genera un CBB de tipo ByteArray para se añadido al Formato Impreso de un CFD version 3.2.
        /// </summary>
        /// <param name="strRFCEmisor">Requerido</param>
        /// <param name="strRFCReceptor">Requerido</param>
        /// <param name="decTotal">Requerido</param>
        /// <param name="strUUID">Requerido</param>
        public byte[] GenerarCBBBytes(string strRFCEmisor, string strRFCReceptor, decimal decTotal, string strUUID )
        {
            System.Drawing.Image imgRegreso = null;
            _MsgError = "";

            string strTextoCodificarCBB = "";

            //Validar parámetros
            if (strRFCEmisor != "" && strRFCReceptor != "" && strUUID != "" && decTotal != 0)
            {
                if (strRFCEmisor.Length >= 12 && strRFCEmisor.Length <= 13) { }//Permitidos 12 - 13
                else { _MsgError = "RFCEmisor debe contener 12-13 caracteres"; }
                
                if (strRFCReceptor.Length >= 12 && strRFCReceptor.Length <= 13) { }//Permitidos 12 - 13
                else { _MsgError = "RFCReceptor debe contener 12-13 caracteres"; }
                
                if (decTotal.ToString("0.000000").Length <= 17) { }//Permitidos 1 - 17
                else { _MsgError = "Total debe de contener no mas de 17 caracteras"; }

                // Only this overload limits the UUID. The length is checked on the trimmed value,
                // but the untrimmed value is what gets encoded.
                if (strUUID.Trim().Length <= 40) { }//Permitidos 1 - 40
                else { _MsgError = "UUID no debe ser de una longitud no mayor a 40 caracteres"; }

            }//if
            else
            {
                _MsgError = "No se admiten valores nulos";
            }//else

            if (_MsgError == "")
            {
                strTextoCodificarCBB = "?re=" + strRFCEmisor + "&rr=" + strRFCReceptor + "&tt=" + decTotal.ToString("0.000000") + "&id=" + strUUID;
                imgRegreso = GenerarCBB(strTextoCodificarCBB);
            }//if
            else { return null;} 

            // imgRegreso is non-null here because a validation failure already returned null. It
            // is disposed once its bytes have been copied.
            byte[] bytRegreso = imageToByteArray(imgRegreso);
            imgRegreso.Dispose();
            return bytRegreso;
        }//GenerarCBBBytes

        /// <summary>
        /// Método que genera el CBB de tipo Imagen para se añadido al Formato Impreso de un CFD version 3.2
        /// y guardada en el lugar que se recibe como parámetro
        /// </summary>
        /// <param name="strRFCEmisor">Requerido</param>
        /// <param name="strRFCReceptor">Requerido</param>
        /// <param name="decTotal">Requerido</param>
        /// <param name="strUUID">Requerido</param>
        /// <param name="strRutaDestino">Requerido</param>
        public void GenerarCBB(string strRFCEmisor, string strRFCReceptor, decimal decTotal, string strUUID, string strRutaDestino) 
        {
            System.Drawing.Image imgRegreso = null;
            _MsgError = "";

            // Unlike the Image overload, any exception here, including a failing Save, is caught
            // into MsgError instead of reaching the caller.
            try
            {
                string strTextoCodificarCBB = "";

                //Validar parámetros
                if (strRFCEmisor != "" && strRFCReceptor != "" && strUUID != "" && decTotal != 0)
                {
                    if (strRFCEmisor.Length >= 12 && strRFCEmisor.Length <= 13)
                    { }//Permitidos 12 - 13
                    else
                    {
                        _MsgError = "RFCEmisor debe contener 12-13 caracteres";
                    }

                    if (strRFCReceptor.Length >= 12 && strRFCReceptor.Length <= 13)
                    { }//Permitidos 12 - 13
                    else
                    {
                        _MsgError = "RFCReceptor debe contener 12-13 caracteres";
                    }

                    if (decTotal.ToString("0.000000").Length <= 17)
                    { }//Permitidos 1 - 17
                    else
                    {
                        _MsgError = "Total debe de contener no mas de 17 caracteras";
                    }

                }//if
                else
                {
                    _MsgError = "No se admiten valores nulos";
                }//else

                if (_MsgError == "")
                {
                    strTextoCodificarCBB = "?re=" + strRFCEmisor + "&rr=" + strRFCReceptor + "&tt=" + decTotal.ToString("0.000000") + "&id=" + strUUID;
                    imgRegreso = GenerarCBB(strTextoCodificarCBB);
                    imgRegreso.Save(strRutaDestino);
                    // Disposed right after saving, so only the file at strRutaDestino remains.
                    imgRegreso.Dispose();
                }//if
            }//try
            catch (Exception es)
            {
                _MsgError = es.Message;
            }//catch

        }//GenerarCBB

        /// <summary>
        /// Método que genera el CBB de tipo Imagen para se añadido al Formato Impreso de un CFD version 3.2
        /// y guardada en el lugar que se recibe como parámetro
        /// </summary>
        /// <param name="strRFCEmisor">Requerido</param>
        /// <param name="strRFCReceptor">Requerido</param>
        /// <param name="decTotal">Requerido</param>
        /// <param name="strUUID">Requerido</param>
        /// <param name="strRutaDestino">Requerido</param>
        public void GenerarCBBAccess(string strRFCEmisor, string strRFCReceptor, decimal decTotal, string strUUID, string strRutaDestino)
        {
            System.Drawing.Image imgRegreso = null;
            _MsgError = "";

            try
            {
                string strTextoCodificarCBB = "";

                //Validar parámetros
                if (strRFCEmisor != "" && strRFCReceptor != "" && strUUID != "" && decTotal != 0)
                {
                    if (strRFCEmisor.Length >= 12 && strRFCEmisor.Length <= 13) { }//Permitidos 12 - 13
                    else
                    {
                        _MsgError = "RFCEmisor debe contener 12-13 caracteres";
                    }

                    if (strRFCReceptor.Length >= 12 && strRFCReceptor.Length <= 13) { }//Permitidos 12 - 13
                    else
                    {
                        _MsgError = "RFCReceptor debe contener 12-13 caracteres";
                    }

                    if (decTotal.ToString("0.000000").Length <= 17) { }//Permitidos 1 - 17
                    else
                    {
                        _MsgError = "Total debe de contener no mas de 17 caracteras";
                    }

                }//if
                else
                {
                    _MsgError = "No se admiten valores nulos";
                }//else

                if (_MsgError == "")
                {
                    strTextoCodificarCBB = "?re=" + strRFCEmisor + "&rr=" + strRFCReceptor + "&tt=" + decTotal.ToString("0.000000") + "&id=" + strUUID;
                    // Same validation and encoded text as GenerarCBB; only the encoder scale
                    // differs.
                    imgRegreso = CrearCBBAccess(strTextoCodificarCBB);
                    imgRegreso.Save(strRutaDestino);
                    imgRegreso.Dispose();
                }//if
            }//try
            catch (Exception es)
            {
                _MsgError = es.Message;
            }//catch

        }//GenerarCBBAccess

        /// <summary>
        /// Método para conventir de Byte[] a  Image
        /// </summary>
        /// <param name="byteArrayIn">Requerido</param>
        private System.Drawing.Image byteArrayToImage(byte[] byteArrayIn)
        {
            MemoryStream memStm = new MemoryStream(byteArrayIn);
            Image image = Image.FromStream(memStm);
            return image;
        }//byteArrayToImage

        /// <summary>
        /// Método para conventir de Image a Byte[]
        /// </summary>
        /// <param name="imageIn">Requerido</param>
        private byte[] imageToByteArray(System.Drawing.Image imageIn)
        {
            MemoryStream memoryStream = new MemoryStream();
            // Always GIF, whatever the encoder produced, so GenerarCBBBytes callers receive GIF
            // data.
            imageIn.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Gif);
            return memoryStream.ToArray();         
        }//imageToByteArray

        #endregion
    }//ClsNegCBBGenerar
}//namespace

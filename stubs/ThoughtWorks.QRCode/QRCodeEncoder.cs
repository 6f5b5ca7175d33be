// STAND-IN: replaces the ThoughtWorks QR code encoder, which no package registry here serves.
// Only the members that JalveNo.ClsNegCBBGenerar calls; the drawing is handed on to the NuGet
// package QRCoder, honouring the requested version, scale (pixels per module, with the standard
// quiet zone of 4 modules) and error correction level. QRCoder picks the data mode itself; the
// text JalveNo encodes always goes out in byte mode.
using System;
using System.Drawing;
using QRCoder;

namespace ThoughtWorks.QRCode.Codec
{
    public class QRCodeEncoder
    {
        public enum ENCODE_MODE { BYTE }

        public enum ERROR_CORRECTION { M }

        public ENCODE_MODE QRCodeEncodeMode { get; set; }
        public int QRCodeScale { get; set; }
        public int QRCodeVersion { get; set; }
        public ERROR_CORRECTION QRCodeErrorCorrect { get; set; }

        public Bitmap Encode(string content)
        {
            QRCodeGenerator.ECCLevel nivel = (QRCodeGenerator.ECCLevel)Enum.Parse(typeof(QRCodeGenerator.ECCLevel), QRCodeErrorCorrect.ToString());
            using (QRCodeGenerator generador = new QRCodeGenerator())
            using (QRCodeData datos = generador.CreateQrCode(content, nivel, false, false, QRCodeGenerator.EciMode.Default, QRCodeVersion))
            using (QRCoder.QRCode codigo = new QRCoder.QRCode(datos))
            {
                return codigo.GetGraphic(QRCodeScale);
            }
        }
    }
}

/*
 * Plain data holder for a response: version, UUID, stamp date, CFD and SAT seals, and SAT
 * certificate number. It also holds the original string, seal, certificate number and certificate.
 * Every member is a read-write property with no validation. FechaTimbradoStr is the only value
 * computed from another field.
 */
using System;

namespace JalveNo
{
    public class ClsNegRespuesta
    {
        string _Version = "1.0";
        string _UUID;
        DateTime _FechaTimbrado;
        string _SelloCFD;
        string _NoCertificadoSAT;
        string _SelloSAT;

        string _CadenaOriginal;
        string _Sello;
        string _NoCertificado;
        string _Certificado;


        public string Version
        {
            get { return _Version; }
            set { _Version = value; }
        }

        /// <summary>
        /// The property is exposed as UUDI but stores its value in _UUID.
        /// </summary>
        public string UUDI
        {
          get { return _UUID; }
          set { _UUID = value; }
        }
        
        public DateTime FechaTimbrado
        {
          get { return _FechaTimbrado; }
          set { _FechaTimbrado = value; }
        }

        /// <summary>
        /// FORMATO yyyy-MM-dd'T'HH:mm:ss
        /// </summary>
        public string FechaTimbradoStr
        {
            // Joins two format calls with a literal T. A time of 14:05:09 on day 7 of month 3
            // gives yyyy-03-07T14:05:09, and HH is the 24-hour clock.
            get { return _FechaTimbrado.ToString("yyyy-MM-dd") + "T" + _FechaTimbrado.ToString("HH:mm:ss"); }
        }

        public string SelloCFD
        {
          get { return _SelloCFD; }
          set { _SelloCFD = value; }
        }

        public string NoCertificadoSAT
        {
          get { return _NoCertificadoSAT; }
          set { _NoCertificadoSAT = value; }
        }

        public string SelloSAT
        {
          get { return _SelloSAT; }
          set { _SelloSAT = value; }
        }

        public string CadenaOriginal
        {
          get { return _CadenaOriginal; }
          set { _CadenaOriginal = value; }
        }

        public string Sello
        {
          get { return _Sello; }
          set { _Sello = value; }
        }

        public string NoCertificado
        {
          get { return _NoCertificado; }
          set { _NoCertificado = value; }
        }

        public string Certificado
        {
          get { return _Certificado; }
          set { _Certificado = value; }
        }

    }
}

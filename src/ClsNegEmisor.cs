/*
 * Holds an issuer's identity, two addresses and a regime, each set through a validating loader
 * that returns an error string, with "" meaning success. Carga validates RFC and then Nombre with
 * one reused ClsNegValString and keeps the validator's Cadena output. The address and regime
 * loaders delegate to their own classes and store the new object only when it reports no error.
 * Errors are local to each call, so a failed load does not block later ones.
 */
namespace JalveNo
{
    public class ClsNegEmisor
    {
        #region Miembros
        private string _RFC;

        private string _Nombre;
        private ClsNegEmisorDomicilioFiscal _DomicilioFiscal;

        private ClsNegEmisorDomicilioExpedidoEn _DomicilioExpedidoEn;

        private ClsNegEmisorRegimen _Regimen;
        #endregion

        #region Propiedades
        public string RFC
        {
            get { return _RFC; }
        }
        public string Nombre
        {
            get { return _Nombre; }
        }

        internal ClsNegEmisorDomicilioFiscal DomicilioFiscal
        {
            get { return _DomicilioFiscal; }
        }

        internal ClsNegEmisorDomicilioExpedidoEn DomicilioExpedidoEn
        {
            get { return _DomicilioExpedidoEn; }
        }

        /// <summary>
        /// Regimen is the only member with a public setter; the others change only through the
        /// loaders below.
        /// </summary>
        public ClsNegEmisorRegimen  Regimen
        {
            get { return _Regimen; }
            set { _Regimen = value; }
        }
       #endregion

        #region Metodos

        public string Carga(string strRFC, string strNombre)
        {
            string strMsgError = "";

            ClsNegValString objVal = new ClsNegValString();

            if (strMsgError == "")
            {
                objVal.Clear();

                // RFC is checked first. If it fails, Nombre is not validated and neither field
                // changes.
                objVal.Carga("rfc", strRFC, true, true, 12, true, 13);

                // Stores objVal.Cadena rather than strRFC, so the value kept is whatever the
                // validator produced.
                if (objVal.MsgError == "")
                    _RFC = objVal.Cadena;
                else
                    strMsgError = objVal.MsgError;
            }

            if (strMsgError == "")
            {
                objVal.Clear();
                // If Nombre fails after RFC passed, _RFC has already been updated while _Nombre
                // keeps its old value.
                objVal.Carga("nombre", strNombre, false, true, 1, false, 0);
                if (objVal.MsgError == "")
                    _Nombre = objVal.Cadena;
                else
                    strMsgError = objVal.MsgError;
            }
            return strMsgError;

        }


        public string CargaDomicilioFiscal(string strFCalle, string strFNoExterior, string strFNoInterior, string strFColonia, string strFLocalidad, string strFReferencia, string strFMunicipio, string strFEstado, string strFPais, string strFCodigoPostal)
        {
            string strMsgError = "";
            ClsNegEmisorDomicilioFiscal objEmi;

            if (strMsgError == "")
            {
                objEmi = new ClsNegEmisorDomicilioFiscal();
                strMsgError = objEmi.Carga(strFCalle, strFNoExterior, strFNoInterior, strFColonia, strFLocalidad, strFReferencia, strFMunicipio, strFEstado, strFPais, strFCodigoPostal);
                // The new address object is assigned only when it is fully valid, so a failed call
                // leaves the previous DomicilioFiscal untouched.
                if (strMsgError == "")
                    _DomicilioFiscal = objEmi;
            }

            return strMsgError;
        }

        public string CargaDomicilioExpedidoEn(string strECalle, string strENoExterior, string strENoInterior, string strEColonia, string strELocalidad, string strEReferencia, string strEMunicipio, string strEEstado, string strEPais, string strECodigoPostal)
        {
            string strMsgError = "";
            ClsNegEmisorDomicilioExpedidoEn objEmi;

            if (strMsgError == "")
            {
                objEmi = new ClsNegEmisorDomicilioExpedidoEn();
                strMsgError = objEmi.Carga(strECalle, strENoExterior, strENoInterior, strEColonia, strELocalidad, strEReferencia, strEMunicipio, strEEstado, strEPais, strECodigoPostal);

                // The same replace-on-success rule applies to DomicilioExpedidoEn.
                if (strMsgError == "")
                    _DomicilioExpedidoEn = objEmi;
            }
            return strMsgError;
        }

        public string CargaRegimen(string strRegimen)
        {
            string strMsgError = "";
            ClsNegEmisorRegimen objEmi;

            if (strMsgError == "")
            {
                objEmi = new ClsNegEmisorRegimen();
                strMsgError = objEmi.Carga(strRegimen);

                // The same rule applies to the regime: on failure, Regimen keeps its previous
                // value.
                if (strMsgError == "")
                    _Regimen = objEmi;
            }
            return strMsgError;
        }

        #endregion
    }
}

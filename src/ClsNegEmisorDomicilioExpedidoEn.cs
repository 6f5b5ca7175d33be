/*
 * Validates and stores the ten address fields of ClsBasDireccion in a fixed order, calling
 * ClsNegValString once per field. It stops at the first error and returns that text. Values that
 * pass are written as given, not as the validator's Cadena, and fields already written stay
 * written when a later field fails.
 */
namespace JalveNo

{
    internal class ClsNegEmisorDomicilioExpedidoEn : ClsBasDireccion
    {
        #region Metodos

        public string Carga(string strCalle, string strNoExterior, string strNoInterior, string strColonia,
            string strLocalidad, string strReferencia, string strMunicipio, string strEstado, string strPais, string strCodigoPostal)
        {

            string strMsgError = "";

            ClsNegValString objVal = new ClsNegValString();

            // strMsgError starts empty, so this first block always runs. Every later block runs
            // only while no field has failed.
            if (strMsgError == "")
            {
                objVal.Clear();
                // If Colonia fails, for example, Calle, NoExterior and NoInterior are already set,
                // while Localidad and the fields after it keep their old values.
                objVal.Carga("Calle", strCalle, false, true, 1, false, 0);
                if (objVal.MsgError == "")
                    _Calle = strCalle;
                else
                    strMsgError = objVal.MsgError;
            }

            if (strMsgError == "")
            {
                objVal.Clear();
                objVal.Carga("NoExterior", strNoExterior, false, true, 1, false, 0);
                if (objVal.MsgError == "")
                    _NoExterior = strNoExterior;
                else
                    strMsgError = objVal.MsgError;
            }

            if (strMsgError == "")
            {
                objVal.Clear();
                objVal.Carga("NoInterior", strNoInterior, false, true, 1, false, 0);
                if (objVal.MsgError == "")
                    _NoInterior = strNoInterior;
                else
                    strMsgError = objVal.MsgError;
            }

            if (strMsgError == "")
            {
                objVal.Clear();
                objVal.Carga("Colonia", strColonia, false, true, 1, false, 0);
                if (objVal.MsgError == "")
                    _Colonia = strColonia;
                else
                    strMsgError = objVal.MsgError;
            }

            if (strMsgError == "")
            {
                objVal.Clear();
                objVal.Carga("Localidad", strLocalidad, false, true, 1, false, 0);
                if (objVal.MsgError == "")
                    _Localidad = strLocalidad;
                else
                    strMsgError = objVal.MsgError;
            }

            if (strMsgError == "")
            {
                objVal.Clear();
                objVal.Carga("referencia", strReferencia, false, true, 1, false, 0);
                if (objVal.MsgError == "")
                    _Referencia = strReferencia;
                else
                    strMsgError = objVal.MsgError;
            }

            if (strMsgError == "")
            {
                objVal.Clear();
                objVal.Carga("Municipio", strMunicipio, false, true, 1, false, 0);
                if (objVal.MsgError == "")
                    _Municipio = strMunicipio;
                else
                    strMsgError = objVal.MsgError;
            }

            if (strMsgError == "")
            {
                objVal.Clear();
                objVal.Carga("estado", strEstado, false, true, 1, false, 0);
                if (objVal.MsgError == "")
                    _Estado = strEstado;
                else
                    strMsgError = objVal.MsgError;
            }

            if (strMsgError == "")
            {
                objVal.Clear();
                // Pais is the only field here called with true as the third argument. The
                // DomicilioFiscal loader also sets that flag for Calle, Municipio, estado and
                // CodigoPostal.
                objVal.Carga("Pais", strPais, true, true, 1, false, 0);
                if (objVal.MsgError == "")
                    _Pais = strPais;
                else
                    strMsgError = objVal.MsgError;
            }

            if (strMsgError == "")
            {
                objVal.Clear();
                // CodigoPostal alone passes false and 0 for the second flag and its number; every
                // other field passes true and 1.
                objVal.Carga("CodigoPostal", strCodigoPostal, false, false, 0, false, 0);
                if (objVal.MsgError == "")
                    _CodigoPostal = strCodigoPostal;
                else
                    strMsgError = objVal.MsgError;
            }

            // Returns "" when all ten fields passed, otherwise the message from the first failure.
            return strMsgError;
        }

        #endregion
    }
}

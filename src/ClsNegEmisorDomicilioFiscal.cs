/*
 * Validates and stores the ten address fields of ClsBasDireccion in a fixed order, with one
 * ClsNegValString check per field. It stops at the first failure and returns its message, keeping
 * the fields already written. Passing values are stored as given, not as the validator's Cadena.
 */
namespace JalveNo

{
    internal class ClsNegEmisorDomicilioFiscal : ClsBasDireccion
    {
        #region Metodos

        public string Carga(string strCalle, string strNoExterior, string strNoInterior, string strColonia,
            string strLocalidad, string strReferencia, string strMunicipio, string strEstado, string strPais, string strCodigoPostal)
        {

            string strMsgError = "";

            ClsNegValString objVal = new ClsNegValString();

            if (strMsgError == "")
            {
                objVal.Clear();
                // Calle, Municipio, estado, Pais and CodigoPostal get true as the third argument
                // here, whereas the DomicilioExpedidoEn loader sets it only for Pais.
                objVal.Carga("Calle", strCalle, true, true, 1, false, 0);
                // The raw strCalle is kept, not objVal.Cadena, unlike RFC and Nombre in
                // ClsNegEmisor.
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
                objVal.Carga("Municipio", strMunicipio, true, true, 1, false, 0);
                if (objVal.MsgError == "")
                    _Municipio = strMunicipio;
                else
                    strMsgError = objVal.MsgError;
            }

            if (strMsgError == "")
            {
                objVal.Clear();
                objVal.Carga("estado", strEstado, true, true, 1, false, 0);
                if (objVal.MsgError == "")
                    _Estado = strEstado;
                else
                    strMsgError = objVal.MsgError;
            }

            if (strMsgError == "")
            {
                objVal.Clear();
                objVal.Carga("Pais", strPais, true, true, 1, false, 0);
                if (objVal.MsgError == "")
                    _Pais = strPais;
                else
                    strMsgError = objVal.MsgError;
            }

            if (strMsgError == "")
            {
                objVal.Clear();
                // CodigoPostal passes true as the third argument but false and 0 for the second
                // flag and its number; no other field uses that combination.
                objVal.Carga("CodigoPostal", strCodigoPostal, true, false, 0, false, 0);
                if (objVal.MsgError == "")
                    _CodigoPostal = strCodigoPostal;
                else
                    strMsgError = objVal.MsgError;
            }

            // Returns "" when all ten fields passed, otherwise the first failure's message.
            return strMsgError;
        }

        #endregion
    }
}

/*
 * Holds one regime string, set either through the public property or by Carga. Carga validates the
 * value with ClsNegValString and returns "" or the validator's message.
 */
namespace JalveNo
{
    public class ClsNegEmisorRegimen
    {
        #region Miembros
        private string _Regimen;
        #endregion

        #region Propiedades
        public string Regimen
        {
            get { return _Regimen; }
            set { _Regimen = value; }
        }
        #endregion

        #region Metodos
        public string Carga(string strRegimen)
        {
            string strMsgError = "";

            ClsNegValString objVal = new ClsNegValString();

            //------------------------Regimen (Validacon)----------------------------------------------

            if (strMsgError == "")
            {
                objVal.Clear();
                objVal.Carga("Regimen", strRegimen, true, true, 1, false, 0);

                // Keeps objVal.Cadena, not strRegimen. On failure, _Regimen keeps its old value.
                if (objVal.MsgError == "")
                    _Regimen = objVal.Cadena;
                else
                    strMsgError = objVal.MsgError;
            }

            return strMsgError;
        }
        #endregion
    }
}

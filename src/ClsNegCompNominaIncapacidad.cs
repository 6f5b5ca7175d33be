
/*
 * Holds one disability entry: days, type and monetary amount. Cargar validates the day count with
 * ClsNegValEntero and then the type with ClsNegValString. It returns the first message either sets
 * and copies the amount only when both checks passed.
 */
namespace JalveNo
{
    public class ClsNegCompNominaIncapacidad
    {
        #region Declaraciones
        private int _DiasIncapacidad;
        private string _TipoIncapacidad;
        private decimal _ImporteMonetario;
        public decimal ImporteMonetario { get { return _ImporteMonetario; } set { _ImporteMonetario = value; } }
        public string TipoIncapacidad { get { return _TipoIncapacidad; } set { _TipoIncapacidad = value; } }
        public int DiasIncapacidad { get { return _DiasIncapacidad; } set { _DiasIncapacidad = value; } }
        #endregion

        #region Instancias
        public string Cargar(int intDiasIncapacidad, string strTipoIncapacidad, decimal dcmImporteMonetario)
        {
            string strMsg = "";
            ClsNegValString ObjValString = new ClsNegValString();
            ClsNegValEntero ObjValEntero = new ClsNegValEntero();

            if (strMsg == "")
            {
                ObjValEntero.Clear();
                // On a failure here the method returns with all three fields unchanged, because
                // each later block is skipped.
                ObjValEntero.Carga("DiasIncapacidad", intDiasIncapacidad, true, false, 0, false, 0);
                if (ObjValEntero.MsgError == "")
                    _DiasIncapacidad = ObjValEntero.Entero;
                else
                    strMsg = ObjValEntero.MsgError;
            }
            if (strMsg == "")
            {
                ObjValString.Clear();
                // TipoIncapacidad takes the validator's Cadena rather than the raw argument. If
                // this check fails, DiasIncapacidad has already been overwritten while the type
                // and amount keep their earlier values.
                ObjValString.Carga("TipoIncapacidad", strTipoIncapacidad, true,false,0,false,0);
                if (ObjValString.MsgError == "")
                    _TipoIncapacidad = ObjValString.Cadena;
                else
                    strMsg = ObjValString.MsgError;
            }
            if (strMsg == "")
            {
                _ImporteMonetario = dcmImporteMonetario;
            }

            return strMsg;
        }
        #endregion
    }
}

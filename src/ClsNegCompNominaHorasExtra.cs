
/*
 * Holds one overtime entry: days, hours type, hours and amount paid. Cargar checks the two
 * integers through ClsNegValEntero and copies the hours type and amount as given. It returns the
 * first integer error, which stops the assignments after it.
 */
namespace JalveNo
{
    public class ClsNegCompNominaHorasExtra
    {
        #region Declaraciones
        private int _Dias;
        private string _TipoHoras;
        private int _HorasExtra;
        private decimal _ImportePagado;
        public decimal ImportePagado { get { return _ImportePagado; } set { _ImportePagado = value; } }
        public int HorasExtra { get { return _HorasExtra; } set { _HorasExtra = value; } }
        public string TipoHoras { get { return _TipoHoras; } set { _TipoHoras = value; } }
        public int Dias { get { return _Dias; } set { _Dias = value; } }
        #endregion

        #region Instancias
        public string Cargar(int intDias, string strTipoHoras, int intHorasExtra, decimal dcmImportePagado)
        {
            string strMsg = "";
            ClsNegValString ObjValString = new ClsNegValString();
            ClsNegValEntero ObjValEntero = new ClsNegValEntero();

            if (strMsg == "")
            {
                ObjValEntero.Clear();
                // A failure on Dias returns with all four fields unchanged, since every later
                // block tests strMsg first.
                ObjValEntero.Carga("Dias", intDias, true, false, 0, false, 0);
                if (ObjValEntero.MsgError == "")
                    _Dias = ObjValEntero.Entero;
                else
                    strMsg = ObjValEntero.MsgError;
            }
            if (strMsg == "")
            {
                // TipoHoras goes through no validator call, so a null or empty value is stored as
                // passed.
                _TipoHoras = strTipoHoras;
               
            }
            if (strMsg == "")
            {
                ObjValEntero.Clear();
                // If this check fails, Dias and TipoHoras already hold the new values while
                // HorasExtra and ImportePagado keep their old ones.
                ObjValEntero.Carga("HorasExtras", intHorasExtra, true, false, 0, false, 0);
                if (ObjValEntero.MsgError == "")
                    _HorasExtra = ObjValEntero.Entero;
                else
                    strMsg = ObjValEntero.MsgError;
            }
            if (strMsg == "")
            {
                _ImportePagado = dcmImportePagado;
            }

            return strMsg;
        }
        #endregion
    }
}

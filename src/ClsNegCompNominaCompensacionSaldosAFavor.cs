
/*
 * Stores a balance in favour, a year and a remainder for one payroll entry. Cargar copies the two
 * decimals unchecked but sends the year through ClsNegValEntero. The first validation message it
 * gets is returned and stops every assignment after it.
 */
namespace JalveNo
{
    public class ClsNegCompNominaCompensacionSaldosAFavor
    {
        #region Declaraciones
        private decimal _SaldoAFavor;
        private int _Año;
        private decimal _RemanenteSalFav;
        public decimal RemanenteSalFav { get { return _RemanenteSalFav; } set { _RemanenteSalFav = value; } }
        public int Año { get { return _Año; } set { _Año = value; } }
        public decimal SaldoAFavor { get { return _SaldoAFavor; } set { _SaldoAFavor = value; } }
        #endregion

        #region Instancias
        public string Cargar(decimal dcmSaldoAFavor, int intAño, decimal dcmRemanenteSalFav)
        {
            string strMsg = "";
            ClsNegValString ObjValString = new ClsNegValString();
            ClsNegValEntero ObjValEntero = new ClsNegValEntero();

            if (strMsg == "")
            {
                _SaldoAFavor = dcmSaldoAFavor;
            }
            if (strMsg == "")
            {
                ObjValEntero.Clear();
                // A non-empty MsgError here leaves _Año at its previous value and also skips the
                // remainder below, so a failed call can leave SaldoAFavor updated while the other
                // two fields stay unchanged.
                ObjValEntero.Carga("Año", intAño, true, false, 0, false, 0);
                if (ObjValEntero.MsgError == "")
                    _Año = ObjValEntero.Entero;
                else
                    strMsg = ObjValEntero.MsgError;
            }
            if (strMsg == "")
            {
                _RemanenteSalFav = dcmRemanenteSalFav;
            }
            return strMsg;
        }
        #endregion
    }
}

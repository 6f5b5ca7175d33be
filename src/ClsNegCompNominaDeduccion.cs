
/*
 * Holds one payroll deduction: type, key, concept and amount. Cargar runs the three strings
 * through one reused ClsNegValString in a fixed order and stops at the first error, which it
 * returns. The amount is copied only if every string passed.
 */
namespace JalveNo
{
    public class ClsNegCompNominaDeduccion
    {
        #region Declaraciones
        private string _TipoDeduccion;
        private string _Clave;
        private string _Concepto;
        private decimal _Importe;
        public decimal Importe { get { return _Importe; } set { _Importe = value; } }
        public string Concepto { get { return _Concepto; } set { _Concepto = value; } }
        public string Clave { get { return _Clave; } set { _Clave = value; } }
        public string TipoDeduccion { get { return _TipoDeduccion; } set { _TipoDeduccion = value; } }
        #endregion

        #region Instancias
        public string Cargar(string strTipoDeduccion, string strClave, string strConcepto, decimal dcmImporte)
        {
            string strMsg = "";
            ClsNegValString ObjValString = new ClsNegValString();

            if (strMsg == "")
            {
                // The stored value is the validator's Cadena, not the raw argument, so whatever
                // Carga leaves there is what TipoDeduccion keeps.
                ObjValString.Clear();
                ObjValString.Carga("TipoDeduccion", strTipoDeduccion, true,false,0,false,0);
                if (ObjValString.MsgError == "")
                    _TipoDeduccion = ObjValString.Cadena;
                else
                    strMsg = ObjValString.MsgError;
            }
            if (strMsg == "")
            {
                ObjValString.Clear();
                // Clave and Concepto are checked with their own numeric arguments (3 and 15, 1 and
                // 100) where TipoDeduccion passes zeros; changing them changes which inputs this
                // method accepts.
                ObjValString.Carga("Clave", strClave, true,true,3,true,15);
                if (ObjValString.MsgError == "")
                    _Clave = ObjValString.Cadena;
                else
                    strMsg = ObjValString.MsgError;
            }
            if (strMsg == "")
            {
                ObjValString.Clear();
                ObjValString.Carga("Concepto",strConcepto,true,true,1,true,100);
                if (ObjValString.MsgError == "")
                    _Concepto = ObjValString.Cadena;
                else
                    strMsg = ObjValString.MsgError;
            }
            // An earlier failure leaves _Importe and every field after the failing one untouched,
            // so a rejected call can leave a half-updated deduction.
            if (strMsg == "")
            {
                _Importe = dcmImporte;
            }
            
            return strMsg;
        }
        #endregion
    }
}

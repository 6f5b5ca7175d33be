
/*
 * Holds one other-payment entry (type, key, concept, amount) and two optional sub-records. Cargar
 * validates the three strings in order through one shared ClsNegValString and returns the first
 * error, copying the amount only if all passed. CargarSubsidioAlEmpleo and
 * CargarCompensacionSaldosAFavor each build and load a new sub-record and return it, with its
 * message in an out parameter, without storing it in this object.
 */
namespace JalveNo
{
    public class ClsNegCompNominaOtroPago
    {
        #region Declaraciones
        private string _TipoOtroPago;
        private string _Clave;
        private string _Concepto;
        private decimal _Importe;
        /// <summary>
        /// Null until a caller assigns the property, because the two builder methods below only
        /// return new objects and never set these fields.
        /// </summary>
        private ClsNegCompNominaSubsidioAlEmpleo _ObjSubsidioAlEmpleo;
        private ClsNegCompNominaCompensacionSaldosAFavor _ObjCompensacionSaldosAFavor;
        public decimal Importe { get { return _Importe; } set { _Importe = value; } }
        public string Concepto { get { return _Concepto; } set { _Concepto = value; } }
        public string Clave { get { return _Clave; } set { _Clave = value; } }
        public string TipoOtroPago { get { return _TipoOtroPago; } set { _TipoOtroPago = value; } }
        public ClsNegCompNominaSubsidioAlEmpleo ObjSubsidioAlEmpleo { get { return _ObjSubsidioAlEmpleo; } set { _ObjSubsidioAlEmpleo = value; } }
        public ClsNegCompNominaCompensacionSaldosAFavor ObjCompensacionSaldosAFavor { get { return _ObjCompensacionSaldosAFavor; } set { _ObjCompensacionSaldosAFavor = value; } }
        #endregion

        #region Instancias
        public string Cargar(string strTipoOtroPago, string strClave, string strConcepto, decimal dcmImporte)
        {
            string strMsg = "";
            ClsNegValString ObjValString = new ClsNegValString();

            if (strMsg == "")
            {
                ObjValString.Clear();
                ObjValString.Carga("TipoOtroPago",strTipoOtroPago, true,false,0,false,0);
                if (ObjValString.MsgError == "")
                    _TipoOtroPago = ObjValString.Cadena;
                else
                    strMsg = ObjValString.MsgError;
            }
            if (strMsg == "")
            {
                ObjValString.Clear();
                // If Clave fails, TipoOtroPago already holds the new value while Clave, Concepto
                // and Importe keep their earlier ones.
                ObjValString.Carga("Clave", strClave, true,true,3,true,15);
                if (ObjValString.MsgError == "")
                    _Clave = ObjValString.Cadena;
                else
                    strMsg = ObjValString.MsgError;
            }
            if (strMsg == "")
            {
                ObjValString.Clear();
                ObjValString.Carga("Concepto", strConcepto, true,true,1,true,100);
                if (ObjValString.MsgError == "")
                    _Concepto = ObjValString.Cadena;
                else
                    strMsg = ObjValString.MsgError;
            }
            if (strMsg == "")
            {
                _Importe = dcmImporte;
            }
            return strMsg;
        }

        /// <summary>
        /// The subsidy object is returned even when strMsg is non-empty, so the caller must test
        /// strMsg before using or attaching it.
        /// </summary>
        public ClsNegCompNominaSubsidioAlEmpleo CargarSubsidioAlEmpleo(out string strMsg, decimal dcmSubsidioCausado)
        {
            strMsg = "";
            ClsNegCompNominaSubsidioAlEmpleo ObjSubsidioAlEmpleo = new ClsNegCompNominaSubsidioAlEmpleo();
            strMsg = ObjSubsidioAlEmpleo.Cargar(dcmSubsidioCausado);
            return ObjSubsidioAlEmpleo;
        }

        /// <summary>
        /// Same pattern as the subsidy builder. A failing year comes back in strMsg together with
        /// an object whose SaldoAFavor is already set but whose year and remainder still hold their
        /// defaults.
        /// </summary>
        public ClsNegCompNominaCompensacionSaldosAFavor CargarCompensacionSaldosAFavor(out string strMsg, decimal dcmSaldoAFavor, int intAño, decimal dcmRemanenteSalFav)
        {
            strMsg = "";
            ClsNegCompNominaCompensacionSaldosAFavor ObjCompensacionSaldosAFavor = new ClsNegCompNominaCompensacionSaldosAFavor();
            strMsg = ObjCompensacionSaldosAFavor.Cargar(dcmSaldoAFavor, intAño, dcmRemanenteSalFav);
            return ObjCompensacionSaldosAFavor;
        }
        #endregion
    }
}

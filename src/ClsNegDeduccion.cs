/*
 * Validates and holds one deduction line. Cargar checks TipoDeduccion, Clave and Concepto in that
 * order through one ClsNegValString, stops at the first error message, and then copies both
 * amounts as given. The returned string is empty on success, and ClsNegCompNominaDeducciones uses
 * it to decide whether to add the line.
 */
using System.Xml.Serialization;
using ClbUtiTorreNia;
namespace JalveNo
{
    public class ClsNegDeduccion
    {
        private string _TipoDeduccion;
        public string TipoDeduccion
        {
            get { return _TipoDeduccion; }
            set { _TipoDeduccion = value; }
        }
        private string _Clave;
        public string Clave
        {
            get { return _Clave; }
            set { _Clave = value; }
        }
        private string _Concepto;
        public string Concepto
        {
            get { return _Concepto; }
            set { _Concepto = value; }
        }
        private decimal _ImporteGravado;
        public decimal ImporteGravado
        {
            get { return _ImporteGravado; }
            set { _ImporteGravado = value; }
        }
        private decimal _ImporteExento;
        public decimal ImporteExento
        {
            get { return _ImporteExento; }
            set { _ImporteExento = value; }
        }
        /// <summary>
        /// A failure leaves the fields already set with their new values and the later fields
        /// untouched. AgregarDeduccion discards such an object by not adding it to the list.
        /// </summary>
        public string Cargar(string strTipoDeduccion, string strClave, string strConcepto, decimal dcmImporteGravado, decimal dcmImporteExento )
        {
            string Msg = "";
            ClsNegValString objStr = new ClsNegValString();
            ClsNegValEntero objNegEnt = new ClsNegValEntero();

            #region SE VALIDAN LOS CAMPOS
            if (Msg == "")
            {
                objStr.Clear();
                objStr.Carga("TipoDeduccion", strTipoDeduccion, true, true, 1, false, 0);
                if (objStr.MsgError == "")
                    _TipoDeduccion = objStr.Cadena;
                else
                    Msg = objStr.MsgError;
            }
            if (Msg == "")
            {
                objStr.Clear();
                // Clave sends 3 and 15 as the numeric arguments, while TipoDeduccion sends 1 and
                // 0, so the two strings go through different validator settings.
                objStr.Carga("Clave", strClave, true, true, 3, true, 15);
                if (objStr.MsgError == "")
                    _Clave = objStr.Cadena;
                else
                    Msg = objStr.MsgError;
            }
            if (Msg == "")
            {
                objStr.Clear();
                objStr.Carga("Concepto", strConcepto, true, true, 1, true, 100);
                if (objStr.MsgError == "")
                    _Concepto = objStr.Cadena;
                else
                    Msg = objStr.MsgError;
            }
            // The gravado and exento amounts are never validated. Negative values, zero, or a pair
            // whose sum is zero are stored without error.
            if (Msg == "")
            {
                _ImporteGravado = dcmImporteGravado;
            }
            if (Msg == "")
            {
                _ImporteExento = dcmImporteExento;
            }
            #endregion
            return Msg;
        }
    }
}

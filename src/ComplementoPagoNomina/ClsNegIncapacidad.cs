/*
 * Validates and holds one disability entry. Only TipoIncapacidad goes through the ClsNegValEntero
 * check, while the days and the discount amount are copied as given. An error from the type check
 * is returned and leaves Descuento unchanged, although DiasIncapacidad has already been
 * overwritten.
 */
using System.Xml.Serialization;
using ClbUtiTorreNia;
namespace JalveNo.ComplementoPagoNomina
{
    public class ClsNegIncapacidad
    {

        private decimal _DiasIncapacidad;

        public decimal DiasIncapacidad
        {
            get { return _DiasIncapacidad; }
            set { _DiasIncapacidad = value; }
        }

        private int _TipoIncapacidad;

        public int TipoIncapacidad
        {
            get { return _TipoIncapacidad; }
            set { _TipoIncapacidad = value; }
        }

        private decimal _Descuento;

        public decimal Descuento
        {
            get { return _Descuento; }
            set { _Descuento = value; }
        }

        public string Cargar(decimal dcmDiasIncapacidad, int intTipoIncapacidad, decimal dcmDescuento)
        {
            string Msg = "";
            ClsNegValString objStr = new ClsNegValString();
            ClsNegValEntero objNegEnt = new ClsNegValEntero();
            
            #region SE VALIDAN LOS CAMPOS
            // DiasIncapacidad is stored before the type check, so fractional, zero or negative
            // days are kept even when the call later fails.
            if (Msg == "")
            {
                _DiasIncapacidad = dcmDiasIncapacidad;
            }
            if (Msg == "")
            {
                objNegEnt.Clear();
                objNegEnt.Carga("TipoIncapacidad", intTipoIncapacidad, true, false, 0, false, 0);
                if (objNegEnt.MsgError == "") _TipoIncapacidad = objNegEnt.Entero;
                else Msg = objNegEnt.MsgError;
            }
            if (Msg == "")
            {
                _Descuento = dcmDescuento;
            }
            #endregion
            return Msg;
        }
    }
}

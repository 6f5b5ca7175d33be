/*
 * Validates and holds one overtime entry. Dias and HorasExtra go through one ClsNegValEntero, and
 * each is copied from its Entero result only when MsgError is empty. The hours type and the paid
 * amount are stored as given. The first error message stops the remaining checks and is returned.
 */
using System.Xml.Serialization;
using ClbUtiTorreNia;
namespace JalveNo.ComplementoPagoNomina
{
    public class ClsNegHoraExtra
    {
        private int _Dias;

        public int Dias
        {
            get { return _Dias; }
            set { _Dias = value; }
        }
        private TipoHoras _TipoHoras;

        public TipoHoras TipoHoras
        {
            get { return _TipoHoras; }
            set { _TipoHoras = value; }
        }
        private int _HorasExtra;

        public int HorasExtra
        {
            get { return _HorasExtra; }
            set { _HorasExtra = value; }
        }
        private decimal _ImportePagado;

        public decimal ImportePagado
        {
            get { return _ImportePagado; }
            set { _ImportePagado = value; }
        }
        public string Cargar(int intDias, TipoHoras enumTipoHoras, int intHorasExtra, decimal dcmImportePagado)
        {
            string Msg = "";
            ClsNegValString objStr = new ClsNegValString();
            ClsNegValEntero objNegEnt = new ClsNegValEntero();
            
            #region SE VALIDAN LOS CAMPOS
            if (Msg == "")
            {
                objNegEnt.Clear();
                objNegEnt.Carga("Dias", intDias, true, false, 0, false, 0);
                if (objNegEnt.MsgError == "") _Dias = objNegEnt.Entero;
                else Msg = objNegEnt.MsgError;
            }
            // TipoHoras is an enum, so any integer cast to it reaches this assignment unchecked,
            // including values that match no named member.
            if (Msg == "")
            {
                _TipoHoras = enumTipoHoras;
            }
            if (Msg == "")
            {
                objNegEnt.Clear();
                objNegEnt.Carga("HorasExtras", intHorasExtra, true, false, 0, false, 0);
                if (objNegEnt.MsgError == "") _HorasExtra = objNegEnt.Entero;
                else Msg = objNegEnt.MsgError;
            }          
            // ImportePagado is stored without a check, so zero or negative amounts pass. It is
            // also not compared with HorasExtra or Dias.
            if (Msg == "")
            {
                _ImportePagado = dcmImportePagado;
            }
            #endregion
            return Msg;
        }
    }
}

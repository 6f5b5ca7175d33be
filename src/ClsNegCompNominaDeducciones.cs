/*
 * Holds the deduction totals and the growing list of deduction lines for one payroll complement.
 * Cargar stores the two totals, and AgregarDeduccion validates each line through
 * ClsNegDeduccion.Cargar, adding it only when that call returns an empty message. Errors travel
 * back as the returned string, and an empty string means success.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using ClbUtiTorreNia;
namespace JalveNo
{
    public class ClsNegCompNominaDeducciones
    {
        /// <summary>
        /// Stays null until the first line passes validation, so readers must handle null when no
        /// deduction was added.
        /// </summary>
        private List<ClsNegDeduccion> _lstNegDeduccion;

        public List<ClsNegDeduccion> LstNegDeduccion
        {
            get { return _lstNegDeduccion; }
            set { _lstNegDeduccion = value; }
        }
        private decimal _TotalGravado;
        public decimal TotalGravado
        {
            get { return _TotalGravado; }
            set { _TotalGravado = value; }
        }
        private decimal _TotalExento;
        public decimal TotalExento
        {
            get { return _TotalExento; }
            set { _TotalExento = value; }
        }
        /// <summary>
        /// Both totals are stored as given, with no check on sign and no comparison with the line
        /// amounts. The returned message is always empty.
        /// </summary>
        public string Cargar(decimal dcmTotalGravado, decimal dcmTotalExento)
        {
            string Msg = "";
            ClsNegValString objStr = new ClsNegValString();
            ClsNegValEntero objNegEnt = new ClsNegValEntero();
            #region SE VALIDAN LOS CAMPOS
            if (Msg == "")
            {
                _TotalGravado = dcmTotalGravado;
            }
            if (Msg == "")
            {
                _TotalExento = dcmTotalExento;
            }
            #endregion
            return Msg;
        }
        public string AgregarDeduccion(string strTipoDeduccion, string strClave, string strConcepto, decimal dcmImporteGravado, decimal dcmImporteExento)
        {
            string Msg = "";
            ClsNegDeduccion objNegDeduccion = new ClsNegDeduccion();
            Msg = objNegDeduccion.Cargar(strTipoDeduccion, strClave, strConcepto, dcmImporteGravado, dcmImporteExento);
            if (Msg == "")
            {
                if (_lstNegDeduccion == null) _lstNegDeduccion = new List<ClsNegDeduccion>();
                _lstNegDeduccion.Add(objNegDeduccion);
            }
            return Msg;
        }
    }
}

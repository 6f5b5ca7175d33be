/*
 * Holds the totals and the line list for perceptions, in the same way the deduction holder does.
 * Cargar stores the gravado and exento totals as passed, and AgregarPercepcion appends a
 * ClsNegPercepcion only after its own Cargar returns an empty message. Callers must treat a
 * non-empty string as the error text.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using ClbUtiTorreNia;
namespace JalveNo
{
    public class ClsNegCompNominaPercepciones
    {
        private decimal _TotalGravado;
        private decimal _TotalExento;
        /// <summary>
        /// Null until the first perception passes validation. The list keeps the order of
        /// successful AgregarPercepcion calls.
        /// </summary>
        private List<ClsNegPercepcion> _lstNegPercepcion;

        public decimal TotalExento
        {
            get { return _TotalExento; }
            set { _TotalExento = value; }
        }
        public decimal TotalGravado
        {
            get { return _TotalGravado; }
            set { _TotalGravado = value; }
        }
        public List<ClsNegPercepcion> LstNegPercepcion
        {
            get { return _lstNegPercepcion; }
            set { _lstNegPercepcion = value; }
        }

        /// <summary>
        /// No validation happens here. The method always returns an empty message, and neither
        /// total is compared with the sum of the list lines.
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
        public string AgregarPercepcion(string strTipoPercepcion, string strClave, string strConcepto, decimal dcmImporteGravado, decimal dcmImporteExento)
        {
            string Msg = "";
            ClsNegPercepcion objNegPercepcion = new ClsNegPercepcion();
            Msg = objNegPercepcion.Cargar(strTipoPercepcion, strClave, strConcepto, dcmImporteGravado, dcmImporteExento);
            if (Msg == "")
            {
                if (_lstNegPercepcion == null) _lstNegPercepcion = new List<ClsNegPercepcion>();
                _lstNegPercepcion.Add(objNegPercepcion);
            }
                return Msg;
        }
    }
}

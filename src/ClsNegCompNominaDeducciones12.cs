/*
 * Collects deduction totals plus a list of single deductions. Cargar stores the two totals without
 * checks. CargarListaDeduccion builds and validates a fresh ClsNegCompNominaDeduccion and appends
 * it only when its Cargar returns an empty message, creating the list on the first success.
 */
using System.Collections.Generic;

namespace JalveNo
{
    public class ClsNegCompNominaDeducciones12
    {
        #region Declaraciones
        private decimal _TotalOtrasDeducciones;
        private decimal _TotalImpuestosRetenidos;
        /// <summary>
        /// Stays null until the first deduction is accepted, so code reading LstDeduccion must
        /// treat null as the no-deductions case.
        /// </summary>
        private List<ClsNegCompNominaDeduccion> _LstDeduccion;

        public decimal TotalImpuestosRetenidos { get { return _TotalImpuestosRetenidos; } set { _TotalImpuestosRetenidos = value; } }
        public decimal TotalOtrasDeducciones { get { return _TotalOtrasDeducciones; } set { _TotalOtrasDeducciones = value; } }
        public List<ClsNegCompNominaDeduccion> LstDeduccion { get { return _LstDeduccion; } set { _LstDeduccion = value; } }
        #endregion

        #region Instancias
        public string Cargar(decimal dcmTotalOtrasDeducciones, decimal dcmTotalImpuestosRetenidos)
        {
            string strMsg = "";

            if (strMsg == "")
            {
                _TotalOtrasDeducciones = dcmTotalOtrasDeducciones;
            }
            if (strMsg == "")
            {
                _TotalImpuestosRetenidos = dcmTotalImpuestosRetenidos;
            }
            return strMsg;
        }

        public string CargarListaDeduccion(string strTipoDeduccion, string strClave, string strConcepto, decimal dcmImporte)
        {
            string strMsg = "";
            ClsNegCompNominaDeduccion ObjDeduccion = new ClsNegCompNominaDeduccion();
            // The candidate is a new object on each call; on a validation error it is dropped, the
            // list, null or not, is left as it was, and the message goes back to the caller.
            strMsg = ObjDeduccion.Cargar(strTipoDeduccion, strClave, strConcepto, dcmImporte);
            if (strMsg == "")
            {
                if(_LstDeduccion == null)
                    _LstDeduccion = new List<ClsNegCompNominaDeduccion>();
                _LstDeduccion.Add(ObjDeduccion);
            }
            return strMsg;
        }
        #endregion
    }
}

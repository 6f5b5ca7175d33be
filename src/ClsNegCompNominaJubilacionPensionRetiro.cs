
/*
 * Holds the five amounts of a retirement, pension or withdrawal payment. Cargar copies each
 * decimal into its field in turn with no validation, and because nothing sets strMsg it returns an
 * empty message.
 */
namespace JalveNo
{
    public class ClsNegCompNominaJubilacionPensionRetiro
    {
        #region Declaraciones
        private decimal _TotalUnaExhibicion;
        private decimal _TotalParcialidad;
        private decimal _MontoDiario;
        private decimal _IngresoAcumulable;
        private decimal _IngresoNoAcumulable;
        public decimal IngresoNoAcumulable { get { return _IngresoNoAcumulable; } set { _IngresoNoAcumulable = value; } }
        public decimal IngresoAcumulable { get { return _IngresoAcumulable; } set { _IngresoAcumulable = value; } }
        public decimal MontoDiario { get { return _MontoDiario; } set { _MontoDiario = value; } }
        public decimal TotalParcialidad { get { return _TotalParcialidad; } set { _TotalParcialidad = value; } }
        public decimal TotalUnaExhibicion { get { return _TotalUnaExhibicion; } set { _TotalUnaExhibicion = value; } }
        #endregion

        #region Instancias
        /// <summary>
        /// Every argument is accepted as given, including zero or negative amounts, and all five
        /// fields are overwritten on each call.
        /// </summary>
        public string Cargar(decimal dcmTotalUnaExhibicion, decimal dcmTotalParcialidad, decimal dcmMontoDiario, decimal dcmIngresoAcumulable, decimal dcmIngresoNoAcumulable)
        {
            string strMsg = "";

            // Each block repeats the strMsg test used by the validating loaders; nothing here
            // changes strMsg, so all five assignments run.
            if (strMsg == "")
            {
                _TotalUnaExhibicion = dcmTotalUnaExhibicion;
            }
            if (strMsg == "")
            {
                _TotalParcialidad = dcmTotalParcialidad;
            }
            if (strMsg == "")
            {
                _MontoDiario = dcmMontoDiario;
            }
            if (strMsg == "")
            {
                _IngresoAcumulable = dcmIngresoAcumulable;
            }
            if (strMsg == "")
            {
                _IngresoNoAcumulable = dcmIngresoNoAcumulable;
            }
            return strMsg;
        }
        #endregion
    }
}

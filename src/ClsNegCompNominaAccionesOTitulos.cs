
/*
 * Holds a market value and a grant price for a share or title entry; Cargar copies both decimals
 * into the fields with no checks and returns an empty message, so callers can test it like the
 * validating loaders.
 */
namespace JalveNo
{
    public class ClsNegCompNominaAccionesOTitulos
    {
        #region Declaraciones
        private decimal _ValorMercado;
        private decimal _PrecioAlOtorgarse;
        public decimal PrecioAlOtorgarse { get { return _PrecioAlOtorgarse; } set { _PrecioAlOtorgarse = value; } }
        public decimal ValorMercado { get { return _ValorMercado; } set { _ValorMercado = value; } }
        #endregion

        #region Instancias
        public string Cargar(decimal dcmValorMercado, decimal dcmPrecioAlOtorgarse)
        {
            string strMsg = "";

            if (strMsg == "")
            {
                _ValorMercado = dcmValorMercado;
            }
            if (strMsg == "")
            {
                _PrecioAlOtorgarse = dcmPrecioAlOtorgarse;
            }

            return strMsg;
        }
        #endregion
    }
}

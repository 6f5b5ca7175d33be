/*
 * Checks a decimal amount by the length of its two-decimal text and keeps it in Importe when no
 * error arises; unlike the integer checks, it has no required-value test.
 */
namespace JalveNo
{
    internal class ClsNegValImporte
    {  
        private string _MsgError = "";
        private decimal _Importe;

        public string MsgError
        {
            get { return _MsgError; }
            set { _MsgError = value; }
        }

        public decimal Importe
        {
            get { return _Importe; }
        }

        public ClsNegValImporte Carga(string strVariable, decimal dcmParam, bool bolRequerido,
                                              bool bolMinLenght, int intMinLenght, bool bolMaxLenght, int intMaxLenght)
        {
            // A non-required 0 is skipped; a required 0 is checked as "0.00", which is 4
            // characters. MsgError is not reset here, so an earlier message skips both checks and
            // the load until Clear.
            if (bolRequerido == false && dcmParam == 0) { return this; }

           
            //!*****SI NO SE REQUIERE SE VALIDA LONGITUD*****!
            if (_MsgError == "")
            {
                // Lengths use the "0.00" format: 1234.5 becomes "1234.50", which is 7 characters
                // and fails a maximum of 6.
                if (bolMaxLenght == true)
                    _MsgError = dcmParam.ToString("0.00").Length > intMaxLenght ? "Conv: " + strVariable + ": Excede la longitud maxima asignada al parametro. Longitud Maxima:" + intMaxLenght.ToString() : "";
            }

            //!*****VALIDA LONGITUD MINIMA DE LA CADENA*****!
            if (_MsgError == "")
            {
                if (bolMinLenght == true)
                    _MsgError = dcmParam.ToString("0.00").Length < intMinLenght ? "Conv: " + strVariable + ": Variable por debajo de su longitud minima. Longitud Minima:" + intMinLenght.ToString() : "";
            }

            //!*****SI PASA LAS DOS VALIDACIONES SE CARGA LA ENTRADA*****!
            if (_MsgError == "")
                _Importe = dcmParam;

            return this;
        }

        /// <summary>
        /// Resets the message and the amount before the next check.
        /// </summary>
        public void Clear()
        {
            _MsgError = "";
            _Importe = 0;
        }
    }
}

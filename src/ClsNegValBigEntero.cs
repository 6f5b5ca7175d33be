/*
 * Validates a long by its presence and by the number of characters in its decimal text, then keeps
 * it in BigEntero; it follows the same rules as ClsNegValEntero for a wider type.
 */
namespace JalveNo
{
    internal class ClsNegValBigEntero
    {       
        private string _MsgError = "";
        private long _BigEntero;

        public long BigEntero
        {
            get { return _BigEntero; }
        }

        public string MsgError
        {
            get { return _MsgError; }
        }
        
        /// <summary>
        /// Returns itself; MsgError and BigEntero are read after the call.
        /// </summary>
        public ClsNegValBigEntero Carga(string strVariable, long lngParam, bool bolRequerido, bool bolMinLenght, int intMinLenght, bool bolMaxLenght, int intMaxLenght)
        {
            // When not required, 0 counts as absent: the call returns at once and BigEntero keeps
            // its previous value.
            if (!bolRequerido && lngParam == 0) { return this; }
            
            //!*****VALIDA SI SE REQUIERE ALGUN VALOR*****!
            if (bolRequerido == true)
                _MsgError = lngParam == 0 ? "Conv: " + strVariable + ": Parametro Requerido" : "";

            //!*****SI NO SE REQUIERE SE VALIDA LONGITUD*****!
            if (_MsgError == "")
            {
                // Length is measured on ToString, so the minus sign counts: -12345 is 6 characters
                // and fails a maximum of 5.
                if (bolMaxLenght && lngParam != 0)
                    _MsgError = lngParam.ToString().Length > intMaxLenght ? "Conv: " + strVariable + ": Excede la longitud maxima asignada al parametro. Longitud Maxima:" + intMaxLenght.ToString() : "";
            }

            //!*****VALIDA LONGITUD MINIMA DE LA CADENA*****!
            if (_MsgError == "" && lngParam != 0)
            {
                if (bolMinLenght)
                    _MsgError = lngParam.ToString().Length < intMinLenght ? "Conv: " + strVariable + ": Variable por debajo de su longitud minima. Longitud Minima:" + intMinLenght.ToString() : "";
            }

            //!*****SI PASA LAS DOS VALIDACIONES SE CARGA LA ENTRADA*****!
            if (_MsgError == "")
                _BigEntero = lngParam;

            return this;
        }

        /// <summary>
        /// Resets both values; this is needed between checks because a non-required Carga does not
        /// reset an earlier MsgError.
        /// </summary>
        public void Clear()
        {
            _BigEntero = 0;
            _MsgError = "";
        }
    }
}

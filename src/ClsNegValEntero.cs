/*
 * Checks an int for presence and for the character count of its decimal text, keeping the value in
 * Entero only when MsgError stays empty. The caller clears it, calls Carga, then reads MsgError
 * and Entero.
 */
namespace JalveNo
{
    internal class ClsNegValEntero
    {       
        //entero no requiere conversion 
        private string _MsgError="";
        private int _Entero;

        public string MsgError
        {
            get { return _MsgError; }
        }

        public int Entero
        {
            get { return _Entero; }
        }

        public ClsNegValEntero Carga(string strVariable, int intParam, bool bolRequerido,
                                              bool bolMinLenght, int intMinLenght, bool bolMaxLenght, int intMaxLenght)
        {
            // When not required, 0 is treated as absent and Entero keeps its previous value, which
            // is 0 after Clear.
            if (!bolRequerido && intParam == 0) { return this; }
            
            //!*****VALIDA SI SE REQUIERE ALGUN VALOR*****!
            if (bolRequerido == true)
                _MsgError = intParam == 0 ? "Conv: " + strVariable + ": Parametro Requerido" : "";

            //!*****SI NO SE REQUIERE SE VALIDA LONGITUD*****!
            if (_MsgError == "")
            {
                // With a maximum of 2, the value 123 gives "123", which is 3 characters, so
                // MsgError becomes "...Longitud Maxima:2" and Entero is not set.
                if (bolMaxLenght && intParam != 0)
                    _MsgError = intParam.ToString().Length > intMaxLenght ? "Conv: " + strVariable + ": Excede la longitud maxima asignada al parametro. Longitud Maxima:" + intMaxLenght.ToString() : "";
            }

            //!*****VALIDA LONGITUD MINIMA DE LA CADENA*****!
            if (_MsgError == "" && intParam != 0)
            {
                // With a minimum of 3, the value 45 is 2 characters and fails, while -45 is 3
                // characters and passes.
                if (bolMinLenght)
                    _MsgError = intParam.ToString().Length < intMinLenght ? "Conv: " + strVariable + ": Variable por debajo de su longitud minima. Longitud Minima:" + intMinLenght.ToString() : "";
            }

            //!*****SI PASA LAS DOS VALIDACIONES SE CARGA LA ENTRADA*****!
            if (_MsgError == "")
                _Entero = intParam;

            return this;
        }

        /// <summary>
        /// Resets both values so a previous message does not block the next check.
        /// </summary>
        public void Clear()
        {
            _MsgError = "";
            _Entero = 0;
        }
    }
}

namespace JalveNo
{
    /// <summary>
    /// Same shape as ClsNegValImporte, but it measures the default ToString, so the length follows
    /// the decimal's own scale: 16.00m gives "16.00", 5 characters, and 16m gives "16", 2
    /// characters.
    /// </summary>
    internal class ClsNegValImpuesto
    {  
        //impuesto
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

        public ClsNegValImpuesto Carga(string strVariable, decimal dcmParam, bool bolRequerido, 
                                              bool bolMinLenght, int intMinLenght, bool bolMaxLenght, int intMaxLenght)
        { 
            // When not required, 0 is treated as absent and skipped, as in ClsNegValImporte.
            if (bolRequerido == false && dcmParam == 0) { return this; }

            //!*****SI NO SE REQUIERE SE VALIDA LONGITUD*****!
            if (_MsgError == "")
            {
                if (bolMaxLenght == true)
                    _MsgError = dcmParam.ToString().Length > intMaxLenght ? "Conv: " + strVariable + ": Excede la longitud maxima asignada al parametro. Longitud Maxima:" + intMaxLenght.ToString() : "";
            }

            //!*****VALIDA LONGITUD MINIMA DE LA CADENA*****!
            if (_MsgError == "")
            {
                if (bolMinLenght == true)
                    _MsgError = dcmParam.ToString().Length < intMinLenght ? "Conv: " + strVariable + ": Variable por debajo de su longitud minima. Longitud Minima:" + intMinLenght.ToString() : "";
            }

            //!*****SI PASA LAS DOS VALIDACIONES SE CARGA LA ENTRADA*****!
            if (_MsgError == "")
                _Importe = dcmParam;

            // On failure Importe keeps the value from Clear or an earlier call.
            return this;
        }

        public void Clear()
        {
            _MsgError = "";
            _Importe = 0;
        }
    }
}

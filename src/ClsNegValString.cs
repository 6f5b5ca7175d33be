/*
 * Validates a string after trimming it: a required value must be non-blank, and optional length
 * limits apply. The trimmed text is kept in Cadena only when MsgError stays empty. Callers use
 * Clear, then Carga, then read MsgError and Cadena, as ClsNegDetNomina.Cargar does for each field.
 */
using System;

namespace JalveNo
{
    class ClsNegValString
    {
        
        /// <summary>
        /// Null until Clear runs; the checks in Carga compare it with "".
        /// </summary>
        private string _MsgError;
        private string _Cadena;

        public string MsgError
        {
            get { return _MsgError; }
        }

        public string Cadena
        {
            get { return _Cadena; }
        }

        public ClsNegValString Carga(string strVariable, string strParam, bool bolRequerido, 
                                              bool bolMinLenght, int intMinLenght, bool bolMaxLenght, int intMaxLenght)
        {
            // Length checks count the trimmed text, so "  AB  " counts as 2; a null strParam
            // throws NullReferenceException here.
            strParam = strParam.Trim();

            //!*****VALIDA LOS PARAMETROS QUE NO SON OBLIGATORIOS*****!
            if (bolRequerido == false && strParam == "") 
            { 
                // An optional blank value leaves Cadena as it was, which is "" after Clear, and
                // adds no message.
                return this; 
            } 

            //!*****VALIDA SI SE REQUIERE ALGUN VALOR*****!
            if (bolRequerido == true)
                _MsgError = strParam == "" ? "Conv: " + strVariable + ": Parametro Requerido" : "";

            //!*****SI NO SE REQUIERE SE VALIDA LONGITUD*****!
            if (_MsgError == "")
            {
                // With a maximum of 3, "0021" is 4 characters and gets "...Longitud Maxima:3".
                if (bolMaxLenght && strParam !="")
                    _MsgError = strParam.Length > intMaxLenght ? "Conv: " + strVariable + ": Excede la longitud maxima asignada al parametro. Longitud Maxima:" + intMaxLenght.ToString() : "";
            }

            //!*****VALIDA LONGITUD MINIMA DE LA CADENA*****!
            if(_MsgError == "" && strParam !="")
            {
                // With a minimum of 3, "AB" fails with "...Longitud Minima:3".
                if(bolMinLenght)
                    _MsgError = strParam.Length < intMinLenght ? "Conv: " + strVariable + ": Variable por debajo de su longitud minima. Longitud Minima:" + intMinLenght.ToString() : "";
            }

            //!*****SI PASA LAS DOS VALIDACIONES SE CARGA LA ENTRADA*****!
            if (_MsgError == "")
            {
                   _Cadena = strParam;
            }

           
            return this;
        }

        /// <summary>
        /// Sets both values to "", so the next Carga starts with no message and an optional blank
        /// value yields "".
        /// </summary>
        public void Clear()
        {
            _MsgError = "";
            _Cadena="";
        }
                private string ConvertCaracteresEsp(string strParam)
        {
            return strParam;
        }

      
    }
}

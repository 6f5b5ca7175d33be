/*
 * Holds a date and an error message as plain settable properties, with no validation of its own.
 */
using System;


namespace JalveNo
{
    internal class ClsNegValFecha
    {
        DateTime _Fecha;
        string _MsgError;
        
        public string MsgError
        {
            get { return _MsgError; }
            set { _MsgError = value; }
        }


        public DateTime Fecha
        {
            get { return _Fecha; }
            set { _Fecha = value; }
        }
    }
}

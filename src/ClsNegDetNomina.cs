/*
 * Holds one employee's payroll detail for a pay period. Cargar takes every field except Version as
 * an argument and stores them in a fixed order. String arguments go through one ClsNegValString
 * and integer ones through one ClsNegValEntero, each cleared before every check, while dates and
 * decimals are copied without checks. Cargar stops at the first error: fields before it are
 * already overwritten, fields after it keep their old values, and the error text is returned
 * instead of an empty string. The public setters write the fields directly and skip every check
 * Cargar makes.
 */
using System;
using System.Drawing.Imaging;
using System.Security.Cryptography;

namespace JalveNo
{
    public class ClsNegDetNomina
    {
        private string _RegistroPatronal, _NumEmpleado, _CURP, _NumSeguridadSocial, _Departamento, _CLABE, _Banco ,_Puesto, _TipoContrato, _TipoJornada, _PeriodicidadPago;
        private int _TipoRegimen, _Antiguedad, _RiesgoPuesto;
        private decimal _NumDiasPagados, _SalarioBaseCotApor;
        private DateTime _FechaInicioRelLaboral, _FechaFinPago, _FechaInicialPago, _FechaPago;

        private decimal _SalarioDiarioIntegrado;

        public decimal SalarioDiarioIntegrado
        {
            get { return _SalarioDiarioIntegrado; }
            set { _SalarioDiarioIntegrado = value; }
        }

        public decimal SalarioBaseCotApor
        {
            get { return _SalarioBaseCotApor; }
            set { _SalarioBaseCotApor = value; }
        }

        public string CLABE
        {
            get { return _CLABE; }
            set { _CLABE = value; }
        }

        public string CURP
        {
            get { return _CURP; }
            set { _CURP = value; }
        }

        public int RiesgoPuesto
        {
            get { return _RiesgoPuesto; }
            set { _RiesgoPuesto = value; }
        }


        public string PeriodicidadPago
        {
            get { return _PeriodicidadPago; }
            set { _PeriodicidadPago = value; }
        }

        public string TipoJornada
        {
            get { return _TipoJornada; }
            set { _TipoJornada = value; }
        }

        public string TipoContrato
        {
            get { return _TipoContrato; }
            set { _TipoContrato = value; }
        }

        public string Puesto
        {
            get { return _Puesto; }
            set { _Puesto = value; }
        }

        public int Antiguedad
        {
            get { return _Antiguedad; }
            set { _Antiguedad = value; }
        }

        public DateTime FechaInicioRelLaboral
        {
            get { return _FechaInicioRelLaboral; }
            set { _FechaInicioRelLaboral = value; }
        }

        public string Banco
        {
            get { return _Banco; }
            set { _Banco = value; }
        }

        public string Departamento
        {
            get { return _Departamento; }
            set { _Departamento = value; }
        }

        public decimal NumDiasPagados
        {
            get { return _NumDiasPagados; }
            set { _NumDiasPagados = value; }
        }

        public DateTime FechaFinPago
        {
            get { return _FechaFinPago; }
            set { _FechaFinPago = value; }
        }

        public DateTime FechaInicialPago
        {
            get { return _FechaInicialPago; }
            set { _FechaInicialPago = value; }
        }

        public DateTime FechaPago
        {
            get { return _FechaPago; }
            set { _FechaPago = value; }
        }

        public string NumSeguridadSocial
        {
            get { return _NumSeguridadSocial; }
            set { _NumSeguridadSocial = value; }
        }

        public int TipoRegimen
        {
            get { return _TipoRegimen; }
            set { _TipoRegimen = value; }
        }

        public string Version
        {
            get { return _Version; }
            set { _Version = value; }
        }

        public string RegistroPatronal
        {
            get { return _RegistroPatronal; }
            set { _RegistroPatronal = value; }
        }

        public string NumEmpleado
        {
            get { return _NumEmpleado; }
            set { _NumEmpleado = value; }
        }

        /// <summary>
        /// Defaults to "1.1"; Cargar does not touch it, so only the Version setter changes it.
        /// </summary>
        private string _Version ="1.1";

       

      
        /// <summary>
        /// Returns "" when every argument passes, or the first validator message, such as "Conv:
        /// CURP: Parametro Requerido". A null string argument makes ClsNegValString.Carga throw on
        /// Trim; Cargar does not catch this, and the fields loaded before it stay changed.
        /// </summary>
        public string Cargar(string strRegistroPatronal, string strNumEmpleado, string strCURP,
                                              int intTipoRegimen, string strNumSeguridadSocial, DateTime dtFechaPago, DateTime dtFechaInicialPago, DateTime dtFechaFinPago,
                                              decimal dcmNumDiasPagados, string strDepartamento, string StrCLABE, string StrBanco,
                                              DateTime dtFechaInicioRelLaboral, int intAntiguedad, string strPuesto,
                                              string strTipoContrato, string strTipoJornada, string strPeriodicidadPago,
                                              decimal dcmSalarioBaseCotApor, int intRiesgoPuesto, decimal dcmSalarioDiarioIntegrado)
        {
            // Acts as the gate for every block below: once it holds a message, each later block is
            // skipped.
            string strMsgError = "";
            // Reused for all the string checks below. Clear before each Carga empties MsgError and
            // the stored value, since Carga compares MsgError with "" and would otherwise see the
            // previous field's result.
            ClsNegValString objValString = new ClsNegValString();
            ClsNegValEntero objValEntero = new ClsNegValEntero();

            if (strMsgError == "")
            {
                objValString.Clear();
                // Optional, trimmed, up to 20 characters. A blank value is stored as "" because
                // Clear emptied Cadena and Carga returns early.
                objValString.Carga("RegistroPatronal", strRegistroPatronal, false, true, 1, true, 20);
                if (objValString.MsgError == "")
                    _RegistroPatronal = objValString.Cadena;
                else
                    strMsgError = objValString.MsgError;
            }

            if (strMsgError == "")
            {
                objValString.Clear();
                // Required, up to 15 characters. "  A123 " is trimmed and stored as "A123", while
                // "   " fails with "Conv: NumEmpleado: Parametro Requerido".
                objValString.Carga("NumEmpleado", strNumEmpleado, true, true, 1, true, 15);
                if (objValString.MsgError == "")
                    _NumEmpleado = objValString.Cadena;
                else
                    strMsgError = objValString.MsgError;


            }

            if (strMsgError == "")
            {
                objValString.Clear();
                // Required with at most 18 characters; the minimum is 1, so a shorter value such
                // as "ABC" still passes.
                objValString.Carga("CURP", strCURP, true, true, 1, true, 18);
                if (objValString.MsgError == "")
                    _CURP = objValString.Cadena;
                else
                    strMsgError = objValString.MsgError;
            }

            if (strMsgError == "")
            {
                objValEntero.Clear();
                // Required, so 0 fails. With a minimum of one digit and no maximum, any other
                // value is stored, negatives included.
                objValEntero.Carga("TipoRegimen", intTipoRegimen, true, true, 1, false, 0);
                if (objValEntero.MsgError == "")
                    _TipoRegimen = objValEntero.Entero;
                else
                    strMsgError = objValEntero.MsgError;
            }

            if (strMsgError == "")
            {
                objValString.Clear();
                // Optional, up to 15 characters after trimming.
                objValString.Carga("NumSeguridadSocial", strNumSeguridadSocial, false, true, 1, true, 15);
                if (objValString.MsgError == "")
                    _NumSeguridadSocial = objValString.Cadena;
                else
                    strMsgError = objValString.MsgError;
            }

            // The three pay dates are copied as given, so default(DateTime) or an end date before
            // the start date is accepted.
            if (strMsgError == "")
            {
                _FechaPago = dtFechaPago;
            }


            if (strMsgError == "")
            {
                _FechaInicialPago = dtFechaInicialPago;
            }


            if (strMsgError == "")
            {
                _FechaFinPago = dtFechaFinPago;
            }

            if (strMsgError == "")
            {
                // Copied unchecked, so 0 or a negative count is stored.
                _NumDiasPagados = dcmNumDiasPagados;
            }

            if (strMsgError == "")
            {
                objValString.Clear();
                // Optional, up to 100 characters.
                objValString.Carga("Departamento", strDepartamento, false, true, 1, true, 100);
                if (objValString.MsgError == "")
                    _Departamento = objValString.Cadena;
                else
                    strMsgError = objValString.MsgError;
            }

            if (strMsgError == "")
            {
                objValString.Clear();
                // Optional, up to 18 characters; only the length is checked, not the content.
                objValString.Carga("CLABE", StrCLABE, false, true, 1, true, 18);
                if (objValString.MsgError == "")
                    _CLABE = objValString.Cadena;
                else
                    strMsgError = objValString.MsgError;
            }

            if (strMsgError == "")
            {
                objValString.Clear();
                // Optional, up to 3 characters: "002" passes, and "0021" fails with "...Longitud
                // Maxima:3".
                objValString.Carga("Banco", StrBanco, false, true, 1, true, 3);
                if (objValString.MsgError == "")
                    _Banco = objValString.Cadena;
                else
                    strMsgError = objValString.MsgError;
            }

            if (strMsgError == "")
            {
                // Copied unchecked, like the pay dates.
                _FechaInicioRelLaboral = dtFechaInicioRelLaboral;
            }

            if (strMsgError == "")
            {
                objValEntero.Clear();
                // Not required and with no length limits, so every int value passes and is stored.
                // A value of 0 takes the early return and stays 0 from Clear.
                objValEntero.Carga("Antiguedad", intAntiguedad, false, false, 0, false, 0);
                if (objValEntero.MsgError == "")
                    _Antiguedad = objValEntero.Entero;
                else
                    strMsgError = objValEntero.MsgError;
            }

            if (strMsgError == "")
            {
                objValString.Clear();
                // Puesto, TipoContrato and TipoJornada below are only trimmed. They have no
                // requirement and no limits, so any text passes and a blank value becomes "".
                objValString.Carga("Puesto", strPuesto, false, false, 0, false, 0);
                if (objValString.MsgError == "")
                    _Puesto = objValString.Cadena;
                else
                    strMsgError = objValString.MsgError;
            }

            if (strMsgError == "")
            {
                objValString.Clear();
                objValString.Carga("TipoContrato", strTipoContrato, false, false, 0, false, 0);
                if (objValString.MsgError == "")
                    _TipoContrato = objValString.Cadena;
                else
                    strMsgError = objValString.MsgError;
            }

            if (strMsgError == "")
            {
                objValString.Clear();
                objValString.Carga("TipoJornada", strTipoJornada, false, false, 0, false, 0);
                if (objValString.MsgError == "")
                    _TipoJornada = objValString.Cadena;
                else
                    strMsgError = objValString.MsgError;
            }

            if (strMsgError == "")
            {
                objValString.Clear();
                // Required, up to 100 characters.
                objValString.Carga("PeriodicidadPago", strPeriodicidadPago, true, true, 1, true, 100);
                if (objValString.MsgError == "")
                    _PeriodicidadPago = objValString.Cadena;
                else
                    strMsgError = objValString.MsgError;
            }

            if (strMsgError == "")
            {
                // Copied unchecked.
                _SalarioBaseCotApor = dcmSalarioBaseCotApor;
            }

            if (strMsgError == "")
            {
                objValEntero.Clear();
                // Optional, so 0 is stored as 0; any nonzero value meets the one-digit minimum and
                // is stored.
                objValEntero.Carga("RiesgoPuesto", intRiesgoPuesto, false, true, 1, false, 0);
                if (objValEntero.MsgError == "")
                    _RiesgoPuesto = objValEntero.Entero;
                else
                    strMsgError = objValEntero.MsgError;
            }


            if (strMsgError == "")
            {
                // The last field, copied unchecked; reached only when every earlier check passed.
                _SalarioDiarioIntegrado = dcmSalarioDiarioIntegrado;
            }

 
            // "" means every field was loaded.
            return strMsgError;
        }
      
    }
}

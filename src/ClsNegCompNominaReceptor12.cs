/*
 * Gathers and validates the receptor data of a payroll complement, together with an optional list
 * of subcontracting entries. Cargar runs one check per field in a fixed order, and the guarded
 * checks stop at the first error message. String checks go through a ClsNegValString and amounts
 * through a ClsNegValImporte, and the validated value is copied into the field only when the
 * validator reports no error. CargarListaSubContratacion validates each entry with
 * ClsNegCompNominaSubContratacion.Cargar and appends it only when that call returns empty.
 * Throughout, the empty string is the success signal.
 */
using System;
using System.Collections.Generic;
using ClbUtiTorreNia;
namespace JalveNo
{
    public class ClsNegCompNominaReceptor12
    {
        /// <summary>
        /// Null until the first accepted subcontracting entry. Entries stay in the order they were
        /// accepted.
        /// </summary>
        private List<ClsNegCompNominaSubContratacion> _LstSubContratacion;

        public List<ClsNegCompNominaSubContratacion> LstSubContratacion
        {
            get { return _LstSubContratacion; }
            set { _LstSubContratacion = value; }
        }
        private string _ClaveEntFed;

        public string ClaveEntFed
        {
            get { return _ClaveEntFed; }
            set { _ClaveEntFed = value; }
        }
        private decimal _SalarioDiarioIntegrado;

        public decimal SalarioDiarioIntegrado
        {
            get { return _SalarioDiarioIntegrado; }
            set { _SalarioDiarioIntegrado = value; }
        }
        private decimal _SalarioBaseCotApor;

        public decimal SalarioBaseCotApor
        {
            get { return _SalarioBaseCotApor; }
            set { _SalarioBaseCotApor = value; }
        }
        private string _CuentaBancaria;

        public string CuentaBancaria
        {
            get { return _CuentaBancaria; }
            set { _CuentaBancaria = value; }
        }
        private string _Banco;

        public string Banco
        {
            get { return _Banco; }
            set { _Banco = value; }
        }
        private string _PeriodicidadPago;

        public string PeriodicidadPago
        {
            get { return _PeriodicidadPago; }
            set { _PeriodicidadPago = value; }
        }
        private string _RiesgoPuesto;

        public string RiesgoPuesto
        {
            get { return _RiesgoPuesto; }
            set { _RiesgoPuesto = value; }
        }
        private string _Puesto;

        public string Puesto
        {
            get { return _Puesto; }
            set { _Puesto = value; }
        }
        private string _Departamento;

        public string Departamento
        {
            get { return _Departamento; }
            set { _Departamento = value; }
        }
        private string _NumEmpleado;

        public string NumEmpleado
        {
            get { return _NumEmpleado; }
            set { _NumEmpleado = value; }
        }
        private string _TipoRegimen;

        public string TipoRegimen
        {
            get { return _TipoRegimen; }
            set { _TipoRegimen = value; }
        }
        private string _TipoJornada;

        public string TipoJornada
        {
            get { return _TipoJornada; }
            set { _TipoJornada = value; }
        }
        private string _Sindicalizado;

        public string Sindicalizado
        {
            get { return _Sindicalizado; }
            set { _Sindicalizado = value; }
        }
        private string _TipoContrato;

        public string TipoContrato
        {
            get { return _TipoContrato; }
            set { _TipoContrato = value; }
        }
        private string _Antiguedad;

        public string Antiguedad
        {
            get { return _Antiguedad; }
            set { _Antiguedad = value; }
        }
        private DateTime _FechaInicioRelLaboral;

        public DateTime FechaInicioRelLaboral
        {
            get { return _FechaInicioRelLaboral; }
            set { _FechaInicioRelLaboral = value; }
        }
        private string _NumSeguridadSocial;

        public string NumSeguridadSocial
        {
            get { return _NumSeguridadSocial; }
            set { _NumSeguridadSocial = value; }
        }
        private string _Curp;

        public string Curp
        {
            get { return _Curp; }
            set { _Curp = value; }
        }
        /// <summary>
        /// Every input arrives as a string except the start date and the two salary amounts. The
        /// return value is the first validator message met, or empty when every check passed.
        /// Fields set before a failing check keep their new values, while later fields keep
        /// whatever they held, so a failed call can leave the object half updated.
        /// </summary>
        public string Cargar(string strCurp, string strNumSeguridadSocial, DateTime dtFechaInicioRelLaboral, string strAntiguedad, string strTipoContrato, string strSindicalizado, string strTipoJornada, string strTipoRegimen, 
                            string strNumEmpleado, string strDepartamento, string strPuesto, string strRiesgoPuesto, string strPeriodicidadPago, string strBanco, string strCuentaBancaria, decimal dcmSalarioBaseCotApor,
                            decimal dcmSalarioDiarioIntegrado, string strClaveEntFed)
        {
            string Msg = "";
            ClsNegValString objNegString = new ClsNegValString();
            ClsNegValEntero objNegEnt = new ClsNegValEntero();
            ClsNegValImporte objNegImporte = new ClsNegValImporte();
            #region SE VALIDAN LOS CAMPOS
            // Each guarded block follows the same pattern. One validator instance serves every
            // string field, and each use starts with Clear. The block then passes the field name
            // and arguments, and takes either the value from Cadena or the error from MsgError.
            if (Msg == "")
            {
                objNegString.Clear();
                objNegString.Carga("Curp", strCurp, true, true, 18, true, 18);
                if (objNegString.MsgError == "") _Curp = objNegString.Cadena;
                else Msg = objNegString.MsgError;
            }
            if (Msg == "")
            {
                objNegString.Clear();
                objNegString.Carga("NumSeguridadSocial", strNumSeguridadSocial, false, true, 1, true, 15);
                if (objNegString.MsgError == "") _NumSeguridadSocial = objNegString.Cadena;
                else Msg = objNegString.MsgError;
            }
            // The start date is copied without any check, so the default DateTime value or any
            // future date is accepted as is.
            if (Msg == "")
            {
                _FechaInicioRelLaboral = dtFechaInicioRelLaboral;
            }
            if (Msg == "")
            {
                objNegString.Clear();
                objNegString.Carga("Antiguedad", strAntiguedad, false, false, 0, false, 0);
                if (objNegString.MsgError == "") _Antiguedad = objNegString.Cadena;
                else Msg = objNegString.MsgError;
            }
            if (Msg == "")
            {
                objNegString.Clear();
                objNegString.Carga("TipoContrato", strTipoContrato, true, false, 0, false, 0);
                if (objNegString.MsgError == "") _TipoContrato = objNegString.Cadena;
                else Msg = objNegString.MsgError;
            }
            // Sindicalizado, TipoJornada, RiesgoPuesto, Banco and CuentaBancaria are copied
            // straight from the arguments with no validator call, so null or empty values are
            // stored unchanged.
            if (Msg == "")
            {
                _Sindicalizado = strSindicalizado;
            }
            if (Msg == "")
            {
                _TipoJornada = strTipoJornada;
            }
            if (Msg == "")
            {
                objNegString.Clear();
                objNegString.Carga("TipoRegimen", strTipoRegimen, true, false, 0, false, 0);
                if (objNegString.MsgError == "") _TipoRegimen = objNegString.Cadena;
                else Msg = objNegString.MsgError;
            }
            // NumEmpleado and NumSeguridadSocial send the same numeric arguments, 1 and 15, but
            // differ in the first flag, so the validator receives different settings for the two
            // fields.
            if (Msg == "")
            {
                objNegString.Clear();
                objNegString.Carga("NumEmpleado", strNumEmpleado, true, true, 1, true, 15);
                if (objNegString.MsgError == "") _NumEmpleado = objNegString.Cadena;
                else Msg = objNegString.MsgError;
            }
            if (Msg == "")
            {
                objNegString.Clear();
                objNegString.Carga("Departamento", strDepartamento, false, true, 1, true, 100);
                if (objNegString.MsgError == "") _Departamento = objNegString.Cadena;
                else Msg = objNegString.MsgError;
            }
            if (Msg == "")
            {
                objNegString.Clear();
                objNegString.Carga("Puesto", strPuesto, false, true, 1, true, 100);
                if (objNegString.MsgError == "") _Puesto = objNegString.Cadena;
                else Msg = objNegString.MsgError;
            }
            if (Msg == "")
            {
                _RiesgoPuesto = strRiesgoPuesto;
            }
            if (Msg == "")
            {
                objNegString.Clear();
                objNegString.Carga("PeriodicidadPago", strPeriodicidadPago, true, false, 0, false, 0);
                if (objNegString.MsgError == "") _PeriodicidadPago = objNegString.Cadena;
                else Msg = objNegString.MsgError;
            }
            if (Msg == "")
            {
                _Banco = strBanco;
            }
            if (Msg == "")
            {
                _CuentaBancaria = strCuentaBancaria;
            }
            // The two salary checks are not wrapped in the Msg guard, so they run even when an
            // earlier field failed. A salary error then replaces the earlier message. A passing
            // salary leaves the earlier message in place, and the ClaveEntFed check below is
            // skipped.
            objNegImporte.Clear();
            objNegImporte.Carga("SalarioBaseCotApor", dcmSalarioBaseCotApor, false, false, 0, false, 0);
            if (objNegImporte.MsgError == "") _SalarioBaseCotApor = objNegImporte.Importe;
            else Msg = objNegImporte.MsgError;
            // The same importe validator is cleared and reused. If SalarioBaseCotApor failed but
            // this amount passes, Msg still holds the first salary error, because the success
            // branch does not reset it.
            objNegImporte.Clear();
            objNegImporte.Carga("SalarioDiarioIntegrado", dcmSalarioDiarioIntegrado, false, false, 0, false, 0);
            if (objNegImporte.MsgError == "") _SalarioDiarioIntegrado = objNegImporte.Importe;
            else Msg = objNegImporte.MsgError;
            // ClaveEntFed is the last guarded check, so it is reached only when every earlier
            // check and both salary checks left Msg empty.
            if (Msg == "")
            {
                objNegString.Clear();
                objNegString.Carga("ClaveEntFed", strClaveEntFed, true, false, 0, false, 0);
                if (objNegString.MsgError == "") _ClaveEntFed = objNegString.Cadena;
                else Msg = objNegString.MsgError;
            }
            #endregion
            return Msg;
        }

        /// <summary>
        /// Each call validates one subcontracting entry on its own. Nothing checks that the
        /// PorcentajeTiempo values across the list reach any total, or that a RfcLabora value is
        /// not repeated.
        /// </summary>
        public string CargarListaSubContratacion(string strRfcLabora, decimal dcmPorcentajeTiempo)
        {
            string Msg = "";
            ClsNegCompNominaSubContratacion objSubC = new ClsNegCompNominaSubContratacion();
            Msg = objSubC.Cargar(strRfcLabora, dcmPorcentajeTiempo);
            if (Msg == "")
            {
                if (_LstSubContratacion == null) _LstSubContratacion = new List<ClsNegCompNominaSubContratacion>();
                _LstSubContratacion.Add(objSubC);
            }
            return Msg;
        }
    }

    /// <summary>
    /// Holds a single subcontracting entry. Cargar validates RfcLabora through ClsNegValString,
    /// passing the numeric arguments 12 and 13 as given. It copies PorcentajeTiempo without any
    /// range check, so negative values or values above 100 are stored.
    /// </summary>
    public class ClsNegCompNominaSubContratacion
    {
        private string _RfcLabora;

        public string RfcLabora
        {
            get { return _RfcLabora; }
            set { _RfcLabora = value; }
        }
        private decimal _PorcentajeTiempo;

        public decimal PorcentajeTiempo
        {
            get { return _PorcentajeTiempo; }
            set { _PorcentajeTiempo = value; }
        }
        /// <summary>
        /// Returns the RfcLabora validator's message. On failure PorcentajeTiempo is not touched
        /// and keeps its previous value.
        /// </summary>
        public string Cargar(string strRfcLabora, decimal dcmPorcentajeTiempo)
        {
            string Msg = "";
            ClsNegValString objStr = new ClsNegValString();
            
            #region SE VALIDAN LOS CAMPOS
            if (Msg == "")
            {
                objStr.Clear();
                objStr.Carga("RfcLabora", strRfcLabora, true, true, 12, true, 13);
                if (objStr.MsgError == "") _RfcLabora = objStr.Cadena;
                else Msg = objStr.MsgError;
            }
            if (Msg == "")
            {
                _PorcentajeTiempo = dcmPorcentajeTiempo;
            }
            #endregion
            return Msg;
        }
    }
}

using System;
using System.Xml.Serialization;
using System.Web.Services;
using System.Web.Services.Protocols;
using JalveNo.ComplementoPagoNomina;
namespace JalveNo
{
    /// <summary>
    /// Builds the whole payroll supplement step by step. Msg is kept between calls, so once any
    /// step fails every later step is skipped and returns that same message. Start again with a new
    /// instance after a failure.
    /// </summary>
    public class ClsNegCompNomina
    {
        #region PROPIEDADES
        ClsNegDetNomina _objNegDetNomina;

        public ClsNegDetNomina ObjNegDetNomina
        {
            get { return _objNegDetNomina; }
            set { _objNegDetNomina = value; }
        }
        ClsNegCompNominaPercepciones _objNegCompNomPercepciones;
        public ClsNegCompNominaPercepciones ObjNegCompNomPercepciones
        {
            get { return _objNegCompNomPercepciones; }
            set { _objNegCompNomPercepciones = value; }
        }
        ClsNegCompNominaDeducciones _objNegCompNomDeducciones;
        public ClsNegCompNominaDeducciones ObjNegCompNomDeducciones
        {
            get { return _objNegCompNomDeducciones; }
            set { _objNegCompNomDeducciones = value; }
        }

        ClsNegCompNominaIncapacidades _objNegCompNomIncapacidad;

        public ClsNegCompNominaIncapacidades ObjNegCompNomIncapacidad
        {
            get { return _objNegCompNomIncapacidad; }
            set { _objNegCompNomIncapacidad = value; }
        }
        ClsNegCompNominaHorasExtras _objNegCompNomHorasExtras;

        public ClsNegCompNominaHorasExtras ObjNegCompNomHorasExtras
        {
            get { return _objNegCompNomHorasExtras; }
            set { _objNegCompNomHorasExtras = value; }
        }

        /// <summary>
        /// Shared error state for all the loading methods; it is empty while every step so far has
        /// succeeded.
        /// </summary>
        private string Msg = "";
        #endregion

        #region METODOS PUBLICOS
        /// <summary>
        /// ESTE METODO NOS CARGA TODA LA INFORMACION DEL DETALLE DE NOMINA, MANDA A LLAMAR OTRO CLASE DE NEGOCIO
        /// </summary>
        /// <param name="strRegistroPatronal">registro del patron</param>
        /// <param name="strNumEmpleado">numero de empleado</param>
        /// <param name="strCURP">curp</param>
        /// <param name="intTipoRegimen">tipo de regimen</param>
        /// <param name="strNumSeguridadSocial">seguro social</param>
        /// <param name="dtFechaPago">fecha del pago </param>
        /// <param name="dtFechaInicialPago">fecha de la inicial del pago</param>
        /// <param name="dtFechaFinPago">fecha final del pago</param>
        /// <param name="dcmNumDiasPagados">cantidad de dias del pago</param>
        /// <param name="strDepartamento">departamento</param>
        /// <param name="StrCLABE">numero de la cuenta interbancaria</param>
        /// <param name="StrBanco">nombre del banco</param>
        /// <param name="dtFechaInicioRelLaboral">fecha de antiguedad</param>
        /// <param name="intAntiguedad">antiguedad laboral en semanas</param>
        /// <param name="strPuesto">nombre del puesto</param>
        /// <param name="strTipoContrato">tipo de contrato</param>
        /// <param name="strTipoJornada">tipo de jornada laboral</param>
        /// <param name="strPeriodicidadPago">periodicidad de pago</param>
        /// <param name="dcmSalarioBaseCotApor">salario base de las aportaciones</param>
        /// <param name="intRiesgoPuesto">riesgo de puesto</param>
        /// <param name="dcmSalarioDiarioIntegrado">salario diario producto de la evaluacion del salario fijo mas la parte porcentual de las percepciones</param>
        /// <returns></returns>
        public string Cargar(string strRegistroPatronal, string strNumEmpleado, string strCURP, int intTipoRegimen, string strNumSeguridadSocial, DateTime dtFechaPago, DateTime dtFechaInicialPago, DateTime dtFechaFinPago,
           decimal dcmNumDiasPagados, string strDepartamento, string StrCLABE, string StrBanco, DateTime dtFechaInicioRelLaboral, int intAntiguedad, string strPuesto, string strTipoContrato,
           string strTipoJornada, string strPeriodicidadPago, decimal dcmSalarioBaseCotApor, int intRiesgoPuesto, decimal dcmSalarioDiarioIntegrado)
        {
            // Cargar must be called first. The totals and list methods do nothing unless the
            // detail loaded here is present.
            _objNegDetNomina = new ClsNegDetNomina();
            Msg = _objNegDetNomina.Cargar(strRegistroPatronal, strNumEmpleado, strCURP, intTipoRegimen, strNumSeguridadSocial, dtFechaPago, dtFechaInicialPago, dtFechaFinPago,
           dcmNumDiasPagados, strDepartamento, StrCLABE, StrBanco, dtFechaInicioRelLaboral, intAntiguedad, strPuesto, strTipoContrato,
           strTipoJornada, strPeriodicidadPago, dcmSalarioBaseCotApor, intRiesgoPuesto, dcmSalarioDiarioIntegrado);
            // A failed detail is dropped, so the later guards that check for it fail too.
            if (Msg != "") _objNegDetNomina = null;
            return Msg;
        }
        /// <summary>
        /// ESTE METODO NOS CARGA LAS SUMATORIAS DE PERCEPCIONES, MANDA A LLAMAR OTRA CLASE DE NEGOCIO
        /// </summary>
        /// <param name="dcmTotalGravado"> suma de todas las percepciones gravadas</param>
        /// <param name="dcmTotalExento">suma de todas las percepciones exentas</param>
        /// <returns></returns>
        public string CargarPercepciones(decimal dcmTotalGravado, decimal dcmTotalExento)
        {
            // If the detail is missing or an earlier step failed, nothing is created and the
            // current Msg is returned. That is an empty string when Cargar was never called, so
            // the call seems to succeed without doing anything.
            if (_objNegDetNomina != null && Msg == "")
            {
                // Each call replaces the previous totals object, together with any earings already
                // added to its list.
                _objNegCompNomPercepciones = new ClsNegCompNominaPercepciones();
                Msg = _objNegCompNomPercepciones.Cargar(dcmTotalGravado, dcmTotalExento);
                if (Msg != "") _objNegCompNomPercepciones = null;
            }
            return Msg;
        }
        /// <summary>
        /// ESTE METODO NOS CARGA NUESTRA LISTA DE PERCEPCIONES, MANDA A LLAMAR OTRA CLASE DE NEGOCIO
        /// </summary>
        /// <param name="strTipoPercepcion">tipo de percepcion (percepcion,deduccion, etc)</param>
        /// <param name="strClave">clave de la percepcion</param>
        /// <param name="strConcepto">concepto de la percepcion</param>
        /// <param name="dcmImporteGravado">importe del percepcion grabada</param>
        /// <param name="dcmImporteExento">importe del percepcion exenta</param>
        /// <returns></returns>
        public string CargarListaPercepcion(string strTipoPercepcion, string strClave, string strConcepto, decimal dcmImporteGravado, decimal dcmImporteExento)
        {
            // Needs CargarPercepciones to have succeeded first; otherwise this records a fixed
            // error in Msg, which then blocks all later steps.
            if (_objNegCompNomPercepciones != null && Msg == "")
            {
                
                    Msg = _objNegCompNomPercepciones.AgregarPercepcion(strTipoPercepcion, strClave, strConcepto, dcmImporteGravado, dcmImporteExento);
                    // A rejected earning drops the whole earnings header and every earning added
                    // before it.
                    if (Msg != "")_objNegCompNomPercepciones = null;
            }
            else
                {
                    Msg = "No se cuenta con encabezado de Percepciones";
                }
            return Msg;
        }
        /// <summary>
        /// ESTE METODO NOS CARGA LAS SUMATORIAS DE DEDUCCIONES, MANDA A LLAMAR OTRA CLASE DE NEGOCIO
        /// </summary>
        /// <param name="dcmTotalGravado">suma de todas las deducciones gravadas</param>
        /// <param name="dcmTotalExento">suma de todas las deducciones exentas</param>
        /// <returns></returns>
        public string CargarDeducciones(decimal dcmTotalGravado, decimal dcmTotalExento)
        {
            if (_objNegDetNomina != null && Msg == "")
            {
                // Calling this again replaces the deductions header and discards the deductions
                // already listed.
                _objNegCompNomDeducciones = new ClsNegCompNominaDeducciones();
                Msg = _objNegCompNomDeducciones.Cargar(dcmTotalGravado, dcmTotalExento);
                if (Msg != "") _objNegCompNomDeducciones = null;
            }
            return Msg;
        }
        /// <summary>
        /// ESTE METODO NOS CARGA NUESTRA LISTA DE DEDUCCIONES, MANDA A LLAMAR OTRA CLASE DE NEGOCIO
        /// </summary>
        /// <param name="strTipoDeduccion">tipo de deduccion percepcion)</param>
        /// <param name="strClave">clave de la deduccion</param>
        /// <param name="strConcepto">concepto de la deduccion</param>
        /// <param name="dcmImporteGravado">importe de la deduccion grabada</param>
        /// <param name="dcmImporteExento">importe de la deduccion exenta</param>
        /// <returns></returns>
        public string CargarListaDeduccion(string strTipoDeduccion, string strClave, string strConcepto, decimal dcmImporteGravado, decimal dcmImporteExento)
        {
            // Needs CargarDeducciones to have succeeded first; otherwise a fixed error is recorded
            // in Msg, which then blocks all later steps.
            if (_objNegCompNomDeducciones != null && Msg == "")
            {
                Msg = _objNegCompNomDeducciones.AgregarDeduccion(strTipoDeduccion, strClave, strConcepto, dcmImporteGravado, dcmImporteExento);
                // A rejected deduction drops the header and all deductions accepted before it.
                if (Msg != "") _objNegCompNomDeducciones = null;
            }
            else
            {
                Msg = "No se cuenta con encabezado de Deducciones";
            }
            return Msg;
        }
        /// <summary>
        ///  ES EL METODO QUE NOS AGREGA LOS DATOS DE MI LISTA DE INCPACIDAD, MANDA A LLAMAR OTRA CLASE DE NEGOCIO.
        /// </summary>
        /// <param name="intTipoIncapacidad">1: dias trabajados,2:dias incapacidad,3:dias que faltanon:01:riesgo de trabajo,02:enfermedad general,03:Maternidad,04:Licencia por cuidados medicos de hijos diagnosticados con cancer</param>
        /// <param name="dcmDiasIncapacidad">dias de incapacidad</param>
        /// <param name="dcmDescuento">importe del descuento aplicable</param>
        /// <returns></returns>
        public string AgregarIncapacidades(decimal dcmDiasIncapacidad, int intTipoIncapacidad, decimal dcmDescuento)
        {
            if (_objNegDetNomina != null && Msg == "")
            {
                // Unlike earnings and deductions, the disability list is created lazily on the
                // first entry and has no separate header call.
                if (_objNegCompNomIncapacidad == null) _objNegCompNomIncapacidad = new ClsNegCompNominaIncapacidades();
                Msg = _objNegCompNomIncapacidad.AgregarIncapacidad( dcmDiasIncapacidad,intTipoIncapacidad,dcmDescuento);
                // A rejected entry drops the whole disability list, including entries already
                // accepted.
                if (Msg != "") _objNegCompNomIncapacidad = null;
            }
            return Msg;
        }
        /// <summary>
        /// ES EL METODO QUE NOS AGREGA LOS DATOS DE MI LISTA HORAS EXTRAS, MANDA A LLAMAR OTRA CLASE DE NEGOCIO
        /// </summary>
        /// <param name="intDias">dias laborados</param>
        /// <param name="enumTipoHoras">tipo de horas</param>
        /// <param name="intHorasExtra">numero de horas egtra</param>
        /// <param name="dcmImportePagado">importe pagado de horas extras</param>
        /// <returns></returns>
        public string AgregarHorasExtra(int intDias, TipoHoras enumTipoHoras, int intHorasExtra, decimal dcmImportePagado)
        {
            if (_objNegDetNomina != null && Msg == "")
            {
                // Created lazily on the first entry. A rejected entry drops the whole overtime
                // list.
                if (_objNegCompNomHorasExtras == null) _objNegCompNomHorasExtras = new ClsNegCompNominaHorasExtras();
                Msg = _objNegCompNomHorasExtras.AgregarHoraExtra(intDias, enumTipoHoras, intHorasExtra, dcmImportePagado);
                if (Msg != "")
                {
                    _objNegCompNomHorasExtras = null;
                }
            }
            return Msg;
        }
        #endregion

    }
}

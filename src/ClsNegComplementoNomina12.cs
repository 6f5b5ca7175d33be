/*
 * Assembles a payroll complement step by step: Cargar builds the main detail, the Cargar...
 * methods create section holders (issuer, receiver, perceptions, deductions, other payments,
 * disabilities) and the Agregar... methods add items to them. Each step hands validation to the
 * section object, stores the message in the shared _MsgError and returns it. A step does its work
 * only when its parent exists and _MsgError is empty, so the first failure blocks every later step
 * until Cargar runs again. The expected order is Cargar, then a section's Cargar..., then its
 * Agregar... and sub-record loaders.
 */
using System;

namespace JalveNo
{
    public class ClsNegComplementoNomina12
    {
        #region Declaraciones
        private ClsNegCompNomina12 _ObjDetNomina12;
        private ClsNegCompNominaEmisor12 _ObjEmisor;
        private ClsNegCompNominaReceptor12 _ObjReceptor;
        private ClsNegCompNominaPercepciones12 _ObjPercepciones;
        private ClsNegCompNominaDeducciones12 _ObjDeducciones;
        private ClsNegCompNominaOtrosPagos12 _ObjOtrosPagos;
        private ClsNegCompNominaIncapacidades12 _ObjIncapacidades;
        /// <summary>
        /// Null until Cargar or the MsgError setter assigns it; guarded steps compare it to "", so
        /// while it is null they skip their work.
        /// </summary>
        private string _MsgError;

        public ClsNegCompNomina12 ObjDetNomina12 { get { return _ObjDetNomina12; } set { _ObjDetNomina12 = value; } }
        public ClsNegCompNominaEmisor12 ObjEmisor { get { return _ObjEmisor; } set { _ObjEmisor = value; } }
        public ClsNegCompNominaReceptor12 ObjReceptor { get { return _ObjReceptor; } set { _ObjReceptor = value; } }
        public ClsNegCompNominaPercepciones12 ObjPercepciones { get { return _ObjPercepciones; } set { _ObjPercepciones = value; } }
        public ClsNegCompNominaDeducciones12 ObjDeducciones { get { return _ObjDeducciones; } set { _ObjDeducciones = value; } }
        public ClsNegCompNominaOtrosPagos12 ObjOtrosPagos { get { return _ObjOtrosPagos; } set { _ObjOtrosPagos = value; } }
        public ClsNegCompNominaIncapacidades12 ObjIncapacidades { get { return _ObjIncapacidades; } set { _ObjIncapacidades = value; } }
        public string MsgError { get { return _MsgError; } set { _MsgError = value; } }
        #endregion

        #region Instancias
        /// <summary>
        /// Sets _MsgError from the new detail's result without checking its earlier value, so
        /// calling this again replaces any earlier failure with this call's result; section holders
        /// built before are kept as they were.
        /// </summary>
        public string Cargar(string strTipoNomina, DateTime dtFechaPago, DateTime dtFechaInicialPago, DateTime dtFechaFinalPago, decimal dcmNumDiasPagados, decimal dcmTotalPercepciones, decimal dcmTotalDeducciones, decimal dcmTotalOtrosPagos)
        {
            _ObjDetNomina12 = new ClsNegCompNomina12();
            _MsgError = _ObjDetNomina12.Cargar(strTipoNomina, dtFechaPago, dtFechaInicialPago, dtFechaFinalPago, dcmNumDiasPagados, dcmTotalPercepciones, dcmTotalDeducciones, dcmTotalOtrosPagos);
            // A failed detail becomes null, which makes CargarEmisor, CargarReceptor,
            // CargarPercepciones, CargarDeducciones, CargarOtrosPagos and CargarIncapacidades skip
            // their work.
            if (_MsgError != "") _ObjDetNomina12 = null;
            return _MsgError;
        }

        public string CargarEmisor(string strCurp, string strRegistroPatronal, string strRfcPatronOrigen)
        {
            // Without the detail, or with a pending error, this returns the current _MsgError
            // unchanged and leaves any earlier issuer in place; it does not set a missing-header
            // message the way the Agregar... methods do.
            if (_ObjDetNomina12 != null && _MsgError == "")
            {
                _ObjEmisor = new ClsNegCompNominaEmisor12();
                _MsgError = _ObjEmisor.Cargar(strCurp, strRegistroPatronal, strRfcPatronOrigen);
                if (_MsgError != "") _ObjEmisor = null;
            }
            return _MsgError;
        }

        public string CargarEntidadSNCF(string strOrigenRecurso, decimal dcmMontoRecursoPropi)
        {
            // Unlike CargarEmisor, a missing issuer or a pending error sets the missing-issuer
            // message here and replaces whatever message was pending. On a failed load only the
            // issuer's ObjEntidadSNCF is cleared; the issuer itself is kept.
            if (_ObjEmisor != null && _MsgError == "")
            {
                _MsgError = _ObjEmisor.CargarEntidadSNCF(strOrigenRecurso, dcmMontoRecursoPropi);
                if (_MsgError != "")
                    _ObjEmisor.ObjEntidadSNCF = null;
            }
            else
            {
                _MsgError = "No se cuenta con encabezado de Emisor";
            }
            return _MsgError;
        }

        public string CargarReceptor(string strCurp, string strNumSeguridadSocial, DateTime dtFechaInicioRelLaboral, string strAntiguedad, string strTipoContrato, string strSindicalizado, string strTipoJornada, string strTipoRegimen, string strNumEmpleado, string strDepartamento, string strPuesto, string strRiesgoPuesto, string strPeriodicidadPago, string strBanco, string strCuentaBancaria, decimal dcmSalarioBaseCotApor, decimal dcmSalarioDiarioIntegrado, string strClaveEntFed)
        {
            // Same guard as CargarEmisor; a successful call replaces any earlier receiver object,
            // together with whatever was added to it.
            if (_ObjDetNomina12 != null && _MsgError == "")
            {
                _ObjReceptor = new ClsNegCompNominaReceptor12();
                _MsgError = _ObjReceptor.Cargar(strCurp, strNumSeguridadSocial, dtFechaInicioRelLaboral, strAntiguedad, strTipoContrato, strSindicalizado, strTipoJornada, strTipoRegimen, strNumEmpleado, strDepartamento, strPuesto, strRiesgoPuesto, strPeriodicidadPago, strBanco, strCuentaBancaria, dcmSalarioBaseCotApor, dcmSalarioDiarioIntegrado, strClaveEntFed);
                if (_MsgError != "") _ObjReceptor = null;
            }
            return _MsgError;
        }

        public string AgregarSubContratacion(string strRfcLabora, decimal dcmPorcentajeTiempo)
        {
            if (_ObjReceptor != null && _MsgError == "")
            {
                // A failed entry clears the receiver's whole LstSubContratacion, not just the
                // rejected item, so entries accepted earlier are lost as well.
                _MsgError = _ObjReceptor.CargarListaSubContratacion(strRfcLabora, dcmPorcentajeTiempo);
                if (_MsgError != "")
                    _ObjReceptor.LstSubContratacion = null;
            }
            else
            {
                _MsgError = "No se cuenta con encabezado de Receptor";
            }
            return _MsgError;
        }

        public string CargarPercepciones(decimal dcmTotalSueldos, decimal dcmTotalSeparacionIndemnizacion, decimal dcmTotalJubilacionPensionRetiro, decimal dcmTotalGravado, decimal dcmTotalExento)
        {
            // Creates a new perceptions holder on each guarded call, discarding the items and
            // sub-records on the old one. On failure it becomes null, so every perception
            // Agregar... or Cargar... method then sets the missing-header message.
            if (_ObjDetNomina12 != null && _MsgError == "")
            {
                _ObjPercepciones = new ClsNegCompNominaPercepciones12();
                _MsgError = _ObjPercepciones.Cargar(dcmTotalSueldos, dcmTotalSeparacionIndemnizacion, dcmTotalJubilacionPensionRetiro, dcmTotalGravado, dcmTotalExento);
                if (_MsgError != "") _ObjPercepciones = null;
            }
            return _MsgError;
        }

        public string AgregarPercepcion(string strTipoPercepcion, string strClave, string strConcepto, decimal dcmImporteGravado, decimal dcmImporteExento)
        {
            if (_ObjPercepciones != null && _MsgError == "")
            {
                _MsgError = _ObjPercepciones.CargarListaPercepcion(strTipoPercepcion, strClave, strConcepto, dcmImporteGravado, dcmImporteExento);
                // A failed item nulls the entire perceptions holder, totals included, so more
                // items need CargarPercepciones again, and that only runs after Cargar clears
                // _MsgError.
                if (_MsgError != "") _ObjPercepciones = null;
            }
            else
            {
                _MsgError = "No se cuenta con encabezado de Percepciones";
            }
            return _MsgError;
        }

        public string CargarAccionesOTitulos(decimal dcmValorMercado, decimal dcmPrecioAlOtorgarse)
        {
            // Also requires LstPercepcion to be non-null, so a holder whose list is null gets the
            // missing-perception message; a failure nulls the whole holder.
            if (_ObjPercepciones != null && _ObjPercepciones.LstPercepcion != null && _MsgError == "")
            {
                _MsgError = _ObjPercepciones.CargarAccionesOTitulos(dcmValorMercado, dcmPrecioAlOtorgarse);
                if (_MsgError != "") _ObjPercepciones = null;
            }
            else
            {
                _MsgError = "No se cuenta con encabezado de Percepcion";
            }
            return _MsgError;
        }

        public string AgregarHorasExtra(int intDias, string strTipoHoras, int intHorasExtra, decimal dcmImportePagado)
        {
            // Same guard as CargarAccionesOTitulos; a rejected overtime entry discards the whole
            // perceptions holder, not only the entry.
            if (_ObjPercepciones != null && _ObjPercepciones.LstPercepcion != null && _MsgError == "")
            {
                _MsgError = _ObjPercepciones.CargarListaHorasExtra(intDias, strTipoHoras, intHorasExtra, dcmImportePagado);
                if (_MsgError != "") _ObjPercepciones = null;
            }
            else
            {
                _MsgError = "No se cuenta con encabezado de Percepcion";
            }
            return _MsgError;
        }

        public string CargarJubilacionPensionRetiro(decimal dcmTotalUnaExhibicion, decimal dcmTotalParcialidad, decimal dcmMontoDiario, decimal dcmIngresoAcumulable, decimal dcmIngresoNoAcumulable)
        {
            // Needs only the holder, not a non-null perception list, so it can run before any
            // AgregarPercepcion; a failure still nulls the whole holder.
            if (_ObjPercepciones != null && _MsgError == "")
            {
                _MsgError = _ObjPercepciones.CargarJubilacionPensionRetiro(dcmTotalUnaExhibicion, dcmTotalParcialidad, dcmMontoDiario, dcmIngresoAcumulable, dcmIngresoNoAcumulable);
                if (_MsgError != "") _ObjPercepciones = null;
            }
            else
            {
                _MsgError = "No se cuenta con encabezado de Percepciones";
            }
            return _MsgError;
        }

        public string CargarSeparacionIndemnizacion(decimal dcmTotalPagado, int intNumAñosServicio, decimal dcmUltimoSueldoMensOrd, decimal dcmIngresoAcumulable, decimal dcmIngresoNoAcumulable)
        {
            // Guarded and failing like CargarJubilacionPensionRetiro: the holder is required, the
            // list is not, and an error nulls the holder.
            if (_ObjPercepciones != null && _MsgError == "")
            {
                _MsgError = _ObjPercepciones.CargarSeparacionIndemnizacion(dcmTotalPagado, intNumAñosServicio, dcmUltimoSueldoMensOrd, dcmIngresoAcumulable, dcmIngresoNoAcumulable);
                if (_MsgError != "") _ObjPercepciones = null;
            }
            else
            {
                _MsgError = "No se cuenta con encabezado de Percepciones";
            }
            return _MsgError;
        }

        public string CargarDeducciones(decimal dcmTotalOtrasDeducciones, decimal dcmTotalImpuestosRetenidos)
        {
            // A successful call replaces any earlier deductions holder and its list; a failure
            // leaves _ObjDeducciones null, so AgregarDeduccion then sets the missing-header
            // message.
            if (_ObjDetNomina12 != null && _MsgError == "")
            {
                _ObjDeducciones = new ClsNegCompNominaDeducciones12();
                _MsgError = _ObjDeducciones.Cargar(dcmTotalOtrasDeducciones, dcmTotalImpuestosRetenidos);
                if (_MsgError != "") _ObjDeducciones = null;
            }
            return _MsgError;
        }

        public string AgregarDeduccion(string strTipoDeduccion, string strClave, string strConcepto, decimal dcmImporte)
        {
            if (_ObjDeducciones != null && _MsgError == "")
            {
                _MsgError = _ObjDeducciones.CargarListaDeduccion(strTipoDeduccion, strClave, strConcepto, dcmImporte);
                // Only the list is cleared on a rejected deduction: the totals survive, but every
                // deduction accepted before is lost.
                if (_MsgError != "")
                    _ObjDeducciones.LstDeduccion = null;
            }
            else
            {
                _MsgError = "No se cuenta con encabezado de Deducciones";
            }
            return _MsgError;
        }

        /// <summary>
        /// Creates the other-payments holder and sets no message. AgregarOtroPago reports a
        /// missing header until this has run.
        /// </summary>
        public string CargarOtrosPagos()
        {
            // Under a pending error or without the detail, any earlier holder stays; running this
            // again replaces an existing holder with a new one.
            if (_ObjDetNomina12 != null && _MsgError == "")
                _ObjOtrosPagos = new ClsNegCompNominaOtrosPagos12();

            return _MsgError;
        }

        public string AgregarOtroPago(string strTipoOtroPago, string strClave, string strConcepto, decimal dcmImporte)
        {
            // A rejected payment nulls the whole other-payments holder, so CargarOtrosPagos must
            // run again before more payments can be added.
            if (_ObjOtrosPagos != null && _MsgError == "")
            {
                _MsgError = _ObjOtrosPagos.CargarListaOtroPago(strTipoOtroPago, strClave, strConcepto, dcmImporte);
                if (_MsgError != "") _ObjOtrosPagos = null;
            }
            else
            {
                _MsgError = "No se cuenta con encabezado de Otros Pagos";
            }
            return _MsgError;
        }

        public string CargarSubsidioAlEmpleo(decimal dcmSubsidioCausado)
        {
            // Requires the holder's LstOtroPago to be non-null; on failure that list is set to
            // null, dropping every other payment added so far, while the holder itself stays.
            if (_ObjOtrosPagos != null && _ObjOtrosPagos.LstOtroPago != null && _MsgError == "")
            {
                _MsgError = _ObjOtrosPagos.CargarSubsidioAlEmpleo(dcmSubsidioCausado);
                if (_MsgError != "")
                    _ObjOtrosPagos.LstOtroPago = null;
            }
            else
            {
                _MsgError = "No se cuenta con encabezado de Otro Pago";
            }
            return _MsgError;
        }

        public string CargarCompensacionSaldosAFavor(decimal dcmSaldoAFavor, int intAño, decimal dcmRemanenteSalFav)
        {
            // Same guard and failure handling as CargarSubsidioAlEmpleo: a non-null LstOtroPago is
            // required, and an error clears that list.
            if (_ObjOtrosPagos != null && _ObjOtrosPagos.LstOtroPago != null && _MsgError == "")
            {
                _MsgError = _ObjOtrosPagos.CargarCompensacionSaldosAFavor(dcmSaldoAFavor, intAño, dcmRemanenteSalFav);
                if (_MsgError != "")
                    _ObjOtrosPagos.LstOtroPago = null;
            }
            else
            {
                _MsgError = "No se cuenta con encabezado de Otro Pago";
            }
            return _MsgError;
        }

        public string CargarIncapacidades()
        {
            // Mirrors CargarOtrosPagos: it builds the holder without a message of its own, and
            // AgregarIncapacidad sets the missing-header message until this has run under the
            // guard.
            if (_ObjDetNomina12 != null && _MsgError == "")
                _ObjIncapacidades = new ClsNegCompNominaIncapacidades12();

            return _MsgError;
        }

        public string AgregarIncapacidad(int intDiasIncapacidad, string strTipoIncapacidad, decimal dcmImporteMonetario)
        {
            if (_ObjIncapacidades != null && _MsgError == "")
            {
                // A rejected disability nulls the whole holder and loses earlier entries, so no
                // further AgregarIncapacidad succeeds until Cargar clears the error and
                // CargarIncapacidades runs again.
                _MsgError = _ObjIncapacidades.CargarListaIncapacidad(intDiasIncapacidad, strTipoIncapacidad, dcmImporteMonetario);
                if (_MsgError != "") _ObjIncapacidades = null;
            }
            else
            {
                _MsgError = "No se cuenta con encabezado de Incapacidades";
            }
            return _MsgError;
        }
        #endregion
    }
}

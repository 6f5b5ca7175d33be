/*
 * Groups of values are loaded into objects through Cargar-style methods. Each method returns an
 * error message, or an empty string on success. String and integer inputs are checked by
 * ClsNegValString and ClsNegValEntero, and three totals in ClsNegCompNomina12 by ClsNegValImporte;
 * the value each checker hands back is stored, not the raw argument. The list containers
 * ClsNegCompNominaOtrosPagos12 and ClsNegCompNominaPercepciones12 append an entry only when its
 * load succeeds, and attach child records to the last entry in the list, so call order decides
 * ownership. Single sub-objects are rebuilt on every load and reset to null when the load fails.
 */
using System;

using System.Collections.Generic;
using System.Linq;

namespace JalveNo
{
    /// <summary>
    /// Container for other-payment entries built through ClsNegCompNominaOtroPago. The subsidy and
    /// balance-compensation calls below work on whichever entry was appended last.
    /// </summary>
    public class ClsNegCompNominaOtrosPagos12
    {
        /// <summary>
        /// Stays null until the first successful CargarListaOtroPago, so readers of LstOtroPago
        /// must handle null as well as an empty list.
        /// </summary>
        private List<ClsNegCompNominaOtroPago> _LstOtroPago;

        public List<ClsNegCompNominaOtroPago> LstOtroPago
        {
            get { return _LstOtroPago; }
            set { _LstOtroPago = value; }
        }

        /// <summary>
        /// Validation is delegated to ClsNegCompNominaOtroPago.Cargar. The new entry is appended
        /// only when the returned message is empty, so a rejected entry never reaches the list.
        /// List order is call order, and the newest entry becomes the target for later
        /// CargarSubsidioAlEmpleo and CargarCompensacionSaldosAFavor calls.
        /// </summary>
        public string CargarListaOtroPago(string strTipoOtroPago, string strClave, string strConcepto, decimal dcmImporte)
        {
            string strMsg = "";

            ClsNegCompNominaOtroPago objCompNomOtroPago = new ClsNegCompNominaOtroPago();

            strMsg = objCompNomOtroPago.Cargar(strTipoOtroPago, strClave, strConcepto, dcmImporte);

            if (strMsg == "")
            {
                // The list is created lazily on the first accepted entry, which is why it can
                // still be null after construction or after only failed loads.
                if (_LstOtroPago == null)
                    _LstOtroPago = new List<ClsNegCompNominaOtroPago>();
                _LstOtroPago.Add(objCompNomOtroPago);
            }

            return strMsg;
        }

        /// <summary>
        /// The ClsNegCompNominaOtroPago created here only builds the subsidy object and is never
        /// added to the list. Any message from that build is returned unchanged, and nothing is
        /// attached in that case.
        /// </summary>
        public string CargarSubsidioAlEmpleo(decimal dcmSubsidioCausado)
        {
            string strMsg = "";

            ClsNegCompNominaOtroPago objCompNomOtroPago = new ClsNegCompNominaOtroPago();

            ClsNegCompNominaSubsidioAlEmpleo objCompNomSubsidioAlEmpleo = objCompNomOtroPago.CargarSubsidioAlEmpleo(out strMsg, dcmSubsidioCausado);

            if (strMsg == "")
            {
                // Attaches the subsidy to the most recently added other-payment, so
                // CargarListaOtroPago must run first; with no other-payment the missing header is
                // reported.
                if (_LstOtroPago != null && _LstOtroPago.Count() > 0)
                {
                    // The last entry sits at index Count - 1; with three entries appended, the
                    // subsidy goes to index 2.
                    int NomTotalOtroPago = _LstOtroPago.Count();
                    if (_LstOtroPago[NomTotalOtroPago - 1].ObjSubsidioAlEmpleo == null)
                        _LstOtroPago[NomTotalOtroPago - 1].ObjSubsidioAlEmpleo = new ClsNegCompNominaSubsidioAlEmpleo();
                    // This is an assignment, not an append, so a second successful call replaces
                    // the subsidy set by the first on the same entry.
                    _LstOtroPago[NomTotalOtroPago - 1].ObjSubsidioAlEmpleo = objCompNomSubsidioAlEmpleo;
                }
                else
                    strMsg = "No se cuenta con encabezado de Otro Pago";
            }

            return strMsg;
        }

        /// <summary>
        /// Works like CargarSubsidioAlEmpleo: a temporary other-payment builds the compensation
        /// object from the balance, year and remainder, and the object is attached only when no
        /// message came back.
        /// </summary>
        public string CargarCompensacionSaldosAFavor(decimal dcmSaldoAFavor, int intAño, decimal dcmRemanenteSalFav)
        {
            string strMsg = "";

            ClsNegCompNominaOtroPago objCompNomOtroPago = new ClsNegCompNominaOtroPago();

            ClsNegCompNominaCompensacionSaldosAFavor objCompNomCompensacionSaldosAFavor = objCompNomOtroPago.CargarCompensacionSaldosAFavor(out strMsg, dcmSaldoAFavor, intAño, dcmRemanenteSalFav);

            if (strMsg == "")
            {
                // Same rule as the subsidy: the balance compensation attaches to the last
                // other-payment in the list, and with none the missing header is reported.
                if (_LstOtroPago != null && _LstOtroPago.Count() > 0)
                {
                    int NomTotalOtroPago = _LstOtroPago.Count();
                    if (_LstOtroPago[NomTotalOtroPago - 1].ObjCompensacionSaldosAFavor == null)
                        _LstOtroPago[NomTotalOtroPago - 1].ObjCompensacionSaldosAFavor = new ClsNegCompNominaCompensacionSaldosAFavor();
                    // Replaces any compensation already on the last entry; only one is kept per
                    // other-payment.
                    _LstOtroPago[NomTotalOtroPago - 1].ObjCompensacionSaldosAFavor = objCompNomCompensacionSaldosAFavor;
                }
                else
                    strMsg = "No se cuenta con encabezado de Otro Pago";
            }

            return strMsg;
        }
    }

    /// <summary>
    /// One perception line with its type, key, concept and two amounts. It can also hold one
    /// stock-options object and a list of overtime entries, which ClsNegCompNominaPercepciones12
    /// attaches after the line is appended.
    /// </summary>
    public class ClsNegCompNominaPercepcion
    {
        private string _TipoPercepcion;
        private string _Clave;
        private string _Concepto;
        private decimal _ImporteGravado;
        private decimal _ImporteExento;
        private ClsNegCompNominaAccionesOTitulos _ObjAccionesOTitulos;

        /// <summary>
        /// Null until ClsNegCompNominaPercepciones12.CargarListaHorasExtra attaches the first
        /// overtime entry to this perception.
        /// </summary>
        private List<ClsNegCompNominaHorasExtra> _LstHorasExtra;

        public decimal ImporteGravado
        {
            get { return _ImporteGravado; }
            set { _ImporteGravado = value; }
        }


        public decimal ImporteExento
        {
            get { return _ImporteExento; }
            set { _ImporteExento = value; }
        }

        public string Concepto
        {
            get { return _Concepto; }
            set { _Concepto = value; }
        }

        public string Clave
        {
            get { return _Clave; }
            set { _Clave = value; }
        }

        public string TipoPercepcion
        {
            get { return _TipoPercepcion; }
            set { _TipoPercepcion = value; }
        }

        public List<ClsNegCompNominaHorasExtra> LstHorasExtra
        {
            get { return _LstHorasExtra; }
            set { _LstHorasExtra = value; }
        }
        
        public ClsNegCompNominaAccionesOTitulos ObjAccionesOTitulos
        {
            get { return _ObjAccionesOTitulos; }
            set { _ObjAccionesOTitulos = value; }
        }

        /// <summary>
        /// The three strings are checked in a fixed order, and the first failure skips every later
        /// step, including both amounts. Fields assigned before a failure stay on this object;
        /// CargarListaPercepcion then drops the whole object because the message is not empty. The
        /// two amounts are stored without any check.
        /// </summary>
        public string Cargar(string strTipoPercepcion, string strClave, string strConcepto, decimal dcmImporteGravado, decimal dcmImporteExento)
        {
            string strMsg = "";

            ClsNegValString ObjValString = new ClsNegValString();
            ClsNegValEntero ObjValEntero = new ClsNegValEntero();

            if (strMsg == "")
            {
                ObjValString.Clear();
                ObjValString.Carga("TipoPercepcion", strTipoPercepcion, true, false, 0, false, 0);
                if (ObjValString.MsgError == "")
                    _TipoPercepcion = ObjValString.Cadena;
                else
                    strMsg = ObjValString.MsgError;
            }

            if (strMsg == "")
            {
                ObjValString.Clear();
                // Clave and Concepto pass different numeric arguments to the same checker (3 and
                // 15, then 1 and 100). Each message comes from the checker and names the field
                // given as the first argument.
                ObjValString.Carga("Clave", strClave, true, true, 3, true, 15);
                if (ObjValString.MsgError == "")
                    _Clave = ObjValString.Cadena;
                else
                    strMsg = ObjValString.MsgError;
            }

            if (strMsg == "")
            {
                ObjValString.Clear();
                ObjValString.Carga("Concepto", strConcepto, true, true, 1, true, 100);
                if (ObjValString.MsgError == "")
                    _Concepto = ObjValString.Cadena;
                else
                    strMsg = ObjValString.MsgError;
            }

            // The amounts are stored only when all three strings passed. After a failed Clave, for
            // example, ImporteGravado and ImporteExento keep their defaults.
            if (strMsg == "")
            {
                _ImporteGravado = dcmImporteGravado;
            }

            if (strMsg == "")
            {
                _ImporteExento = dcmImporteExento;
            }

            return strMsg;
        }

        /// <summary>
        /// The new object is returned even when strMsg is not empty, so callers must test strMsg
        /// before using it. It is not attached to this perception;
        /// ClsNegCompNominaPercepciones12.CargarAccionesOTitulos does the attaching.
        /// </summary>
        public ClsNegCompNominaAccionesOTitulos CargarAccionesOTitulos(out string strMsg, decimal dcmValorMercado, decimal dcmPrecioAlOtorgarse)
        {
            strMsg = "";
            ClsNegCompNominaAccionesOTitulos objNomAccTitulos = new ClsNegCompNominaAccionesOTitulos();

            strMsg = objNomAccTitulos.Cargar(dcmValorMercado, dcmPrecioAlOtorgarse);

            return objNomAccTitulos;
        }

        /// <summary>
        /// Builds an overtime entry and returns it whatever the outcome, with the load message in
        /// strMsg. This perception's LstHorasExtra is left untouched.
        /// </summary>
        public ClsNegCompNominaHorasExtra AgregarHorasExtra(out string strMsg, int intDias, string strTipoHoras, int intHorasExtra, decimal dcmImportePagado)
        {
            strMsg = "";

            ClsNegCompNominaHorasExtra NomHorasExtra = new ClsNegCompNominaHorasExtra();

            strMsg = NomHorasExtra.Cargar(intDias, strTipoHoras, intHorasExtra, dcmImportePagado);

            return NomHorasExtra;
        }
    }

    /// <summary>
    /// Holds the perception totals, the list of perception lines, and at most one retirement object
    /// and one separation object. Child records for a perception are attached to the line added
    /// most recently.
    /// </summary>
    public class ClsNegCompNominaPercepciones12
    {
        private decimal _TotalSueldos;
        private decimal _TotalSeparacionIndemnizacion;
        private decimal _TotalJubilacionPensionRetiro;
        private decimal _TotalGravado;
        private decimal _TotalExento;

        private List<ClsNegCompNominaPercepcion> _lstPercepcion;
        private ClsNegCompNominaJubilacionPensionRetiro _ObjJubilacionPensionRetiro;
        private ClsNegCompNominaSeparacionIndemnizacion _ObjSeparacionIndemnizacion;
        
        public decimal TotalJubilacionPensionRetiro
        {
            get { return _TotalJubilacionPensionRetiro; }
            set { _TotalJubilacionPensionRetiro = value; }
        }

        public decimal TotalSeparacionIndemnizacion
        {
            get { return _TotalSeparacionIndemnizacion; }
            set { _TotalSeparacionIndemnizacion = value; }
        }

        public decimal TotalSueldos
        {
            get { return _TotalSueldos; }
            set { _TotalSueldos = value; }
        }

        public decimal TotalExento
        {
            get { return _TotalExento; }
            set { _TotalExento = value; }
        }

        public decimal TotalGravado
        {
            get { return _TotalGravado; }
            set { _TotalGravado = value; }
        }

        public List<ClsNegCompNominaPercepcion> LstPercepcion
        {
            get { return _lstPercepcion; }
            set { _lstPercepcion = value; }
        }

        public ClsNegCompNominaSeparacionIndemnizacion ObjSeparacionIndemnizacion
        {
            get { return _ObjSeparacionIndemnizacion; }
            set { _ObjSeparacionIndemnizacion = value; }
        }

        public ClsNegCompNominaJubilacionPensionRetiro ObjJubilacionPensionRetiro
        {
            get { return _ObjJubilacionPensionRetiro; }
            set { _ObjJubilacionPensionRetiro = value; }
        }

        /// <summary>
        /// Copies the five totals as given. No step sets strMsg, so the method returns an empty
        /// string in every case.
        /// </summary>
        public string Cargar(decimal dcmTotalSueldos, decimal dcmTotalSeparacionIndemnizacion, decimal dcmTotalJubilacionPensionRetiro, decimal dcmTotalGravado, decimal dcmTotalExento)
        {
            string strMsg = "";

            if (strMsg == "")
            {
                _TotalSueldos = dcmTotalSueldos;
            }

            if (strMsg == "")
            {
                _TotalSeparacionIndemnizacion = dcmTotalSeparacionIndemnizacion;
            }

            if (strMsg == "")
            {
                _TotalJubilacionPensionRetiro = dcmTotalJubilacionPensionRetiro;
            }

            if (strMsg == "")
            {
                _TotalGravado = dcmTotalGravado;
            }

            if (strMsg == "")
            {
                _TotalExento = dcmTotalExento;
            }

            return strMsg;
        }

        /// <summary>
        /// Appends the perception only when its Cargar returns an empty message. The new line then
        /// becomes the target for the following CargarAccionesOTitulos and CargarListaHorasExtra
        /// calls, so those calls must come after the line they belong to.
        /// </summary>
        public string CargarListaPercepcion(string strTipoPercepcion, string strClave, string strConcepto, decimal dcmImporteGravado, decimal dcmImporteExento)
        {
            string strMsg = "";

            ClsNegCompNominaPercepcion objCompNomPercepcion = new ClsNegCompNominaPercepcion();

            strMsg = objCompNomPercepcion.Cargar(strTipoPercepcion, strClave, strConcepto, dcmImporteGravado, dcmImporteExento);

            if (strMsg == "")
            {
                if (_lstPercepcion == null)
                    _lstPercepcion = new List<ClsNegCompNominaPercepcion>();
                _lstPercepcion.Add(objCompNomPercepcion);
            }

            return strMsg;
        }

        /// <summary>
        /// The perception created here only serves to build the stock-options object and is never
        /// added to _lstPercepcion.
        /// </summary>
        public string CargarAccionesOTitulos(decimal dcmValorMercado, decimal dcmPrecioAlOtorgarse)
        {
            string strMsg = "";

            ClsNegCompNominaPercepcion objCompNomPercepcion = new ClsNegCompNominaPercepcion();

            ClsNegCompNominaAccionesOTitulos objCompNomAccionesOTitulos = objCompNomPercepcion.CargarAccionesOTitulos(out strMsg, dcmValorMercado, dcmPrecioAlOtorgarse); 

            if (strMsg == "")
            {
                // Stock options attach to the last perception added through CargarListaPercepcion;
                // with no perception the missing header is reported.
                if (_lstPercepcion != null && _lstPercepcion.Count() > 0)
                {
                    int NomTotalPercepcion = _lstPercepcion.Count();
                    if (_lstPercepcion[NomTotalPercepcion - 1].ObjAccionesOTitulos == null)
                        _lstPercepcion[NomTotalPercepcion - 1].ObjAccionesOTitulos = new ClsNegCompNominaAccionesOTitulos();
                    // Assignment, so a later successful call replaces the stock options on the
                    // same perception instead of adding a second set.
                    _lstPercepcion[NomTotalPercepcion - 1].ObjAccionesOTitulos = objCompNomAccionesOTitulos;
                }
                else
                    strMsg = "No se cuenta con encabezado de Percepcion";
            }

            return strMsg;
        }

        public string CargarListaHorasExtra( int intDias, string strTipoHoras, int intHorasExtra, decimal dcmImportePagado)
        {
            string strMsg = "";
            // Another temporary perception, used only to build the overtime entry; it is discarded
            // afterwards.
            ClsNegCompNominaPercepcion objCompNomPercepcion = new ClsNegCompNominaPercepcion();
            ClsNegCompNominaHorasExtra objCompHorasExtra = objCompNomPercepcion.AgregarHorasExtra(out strMsg, intDias, strTipoHoras, intHorasExtra, dcmImportePagado);

            if (strMsg == "")
            {
                // Overtime entries accumulate on the last perception. Adding a new perception
                // starts a fresh overtime list, so every overtime call must follow the perception
                // it belongs to. With no perception the missing header is reported.
                if (_lstPercepcion != null && _lstPercepcion.Count() > 0)
                {
                    int NomTotalPercepcion = _lstPercepcion.Count();
                    if (_lstPercepcion[NomTotalPercepcion - 1].LstHorasExtra == null)
                        _lstPercepcion[NomTotalPercepcion - 1].LstHorasExtra = new List<ClsNegCompNominaHorasExtra>();
                    // Unlike stock options, overtime is appended: two successful calls after the
                    // same perception leave two entries in its LstHorasExtra.
                    _lstPercepcion[NomTotalPercepcion - 1].LstHorasExtra.Add(objCompHorasExtra);
                }
                else
                    strMsg = "No se cuenta con encabezado de Percepcion";
            }

            return strMsg;
        }

        /// <summary>
        /// A fresh object replaces the field before it is loaded, and a failed load sets the field
        /// to null. A failed call therefore also drops a retirement object loaded earlier, and the
        /// field never holds a partly loaded one.
        /// </summary>
        public string CargarJubilacionPensionRetiro(decimal dcmTotalUnaExhibicion, decimal dcmTotalParcialidad, decimal dcmMontoDiario, decimal dcmIngresoAcumulable, decimal dcmIngresoNoAcumulable)
        {
            string strMsg = "";

            _ObjJubilacionPensionRetiro = new ClsNegCompNominaJubilacionPensionRetiro();
            strMsg = _ObjJubilacionPensionRetiro.Cargar(dcmTotalUnaExhibicion, dcmTotalParcialidad, dcmMontoDiario, dcmIngresoAcumulable, dcmIngresoNoAcumulable);
            if (strMsg != "")
                _ObjJubilacionPensionRetiro = null;

            return strMsg;
        }

        /// <summary>
        /// Same replace-then-null rule as the retirement loader: after a failure
        /// ObjSeparacionIndemnizacion is null, even if an earlier call had succeeded.
        /// </summary>
        public string CargarSeparacionIndemnizacion(decimal dcmTotalPagado, int intNumAñosServicio, decimal dcmUltimoSueldoMensOrd, decimal dcmIngresoAcumulable, decimal dcmIngresoNoAcumulable)
        {
            string strMsg = "";

            _ObjSeparacionIndemnizacion = new ClsNegCompNominaSeparacionIndemnizacion();
            strMsg = _ObjSeparacionIndemnizacion.Cargar(dcmTotalPagado, intNumAñosServicio, dcmUltimoSueldoMensOrd, dcmIngresoAcumulable, dcmIngresoNoAcumulable);
            if (strMsg != "")
                _ObjSeparacionIndemnizacion = null;

            return strMsg;
        }
    }

    /// <summary>
    /// Separation payment data: amount paid, years of service, last ordinary monthly salary, and
    /// the accumulable and non-accumulable income.
    /// </summary>
    public class ClsNegCompNominaSeparacionIndemnizacion
    {
        private decimal _TotalPagado;
        private int _NumAñosServicio;
        private decimal _UltimoSueldoMensOrd;
        private decimal _IngresoAcumulable;
        private decimal _IngresoNoAcumulable;

        public decimal IngresoNoAcumulable
        {
            get { return _IngresoNoAcumulable; }
            set { _IngresoNoAcumulable = value; }
        }

        public decimal IngresoAcumulable
        {
            get { return _IngresoAcumulable; }
            set { _IngresoAcumulable = value; }
        }

        public decimal UltimoSueldoMensOrd
        {
            get { return _UltimoSueldoMensOrd; }
            set { _UltimoSueldoMensOrd = value; }
        }

        public int NumAñosServicio
        {
            get { return _NumAñosServicio; }
            set { _NumAñosServicio = value; }
        }

        public decimal TotalPagado
        {
            get { return _TotalPagado; }
            set { _TotalPagado = value; }
        }

        /// <summary>
        /// TotalPagado is stored before any check. Years of service is the only checked value, and
        /// if it fails the three remaining amounts are skipped. CargarSeparacionIndemnizacion then
        /// discards the object anyway.
        /// </summary>
        public string Cargar(decimal dcmTotalPagado, int intNumAñosServicio, decimal dcmUltimoSueldoMensOrd, decimal dcmIngresoAcumulable, decimal dcmIngresoNoAcumulable)
        {
            string strMsg = "";

            ClsNegValEntero ObjValEntero = new ClsNegValEntero();

            if (strMsg == "")
            {
                _TotalPagado = dcmTotalPagado;
            }

            if (strMsg == "")
            {
                ObjValEntero.Clear();
                ObjValEntero.Carga("NumAñosServicio", intNumAñosServicio, true, false, 0, false, 0);
                if (ObjValEntero.MsgError == "")
                    _NumAñosServicio = ObjValEntero.Entero;
                else
                    strMsg = ObjValEntero.MsgError;
            }

            if (strMsg == "")
            {
                _UltimoSueldoMensOrd = dcmUltimoSueldoMensOrd;
            }

            if (strMsg == "")
            {
                _IngresoAcumulable = dcmIngresoAcumulable;
            }

            if (strMsg == "")
            {
                _IngresoNoAcumulable = dcmIngresoNoAcumulable;
            }

            return strMsg;
        }
    }

    /// <summary>
    /// Holds the subsidy amount that CargarSubsidioAlEmpleo attaches to the last other-payment
    /// entry.
    /// </summary>
    public class ClsNegCompNominaSubsidioAlEmpleo
    {
        private decimal _SubsidioCausado;

        public decimal SubsidioCausado
        {
            get { return _SubsidioCausado; }
            set { _SubsidioCausado = value; }
        }

        /// <summary>
        /// Stores the amount unchecked. No step sets strMsg, so the method always returns an empty
        /// string.
        /// </summary>
        public string Cargar(decimal dcmSubsidioCausado)
        {
            string strMsg = "";

            if (strMsg == "")
            {
                _SubsidioCausado = dcmSubsidioCausado;
            }

            return strMsg;
        }
    }

    /// <summary>
    /// Header values: type, three dates, days paid and three totals, plus a version string.
    /// </summary>
    public class ClsNegCompNomina12
    {
        private string _TipoNomina;
        private DateTime _FechaPago;
        private DateTime _FechaInicialPago;
        private DateTime _FechaFinalPago;
        private decimal _NumDiasPagados;
        private decimal _TotalPercepciones;
        private decimal _TotalDeducciones;
        private decimal _TotalOtrosPagos;

        public decimal TotalOtrosPagos
        {
            get { return _TotalOtrosPagos; }
            set { _TotalOtrosPagos= value; }
        }

        public decimal TotalDeducciones
        {
            get { return _TotalDeducciones; }
            set { _TotalDeducciones = value; }
        }

        public decimal TotalPercepciones
        {
            get { return _TotalPercepciones; }
            set { _TotalPercepciones = value; }
        }

        public decimal NumDiasPagados
        {
            get { return _NumDiasPagados; }
            set { _NumDiasPagados = value; }
        }

        public DateTime FechaFinalPago
        {
            get { return _FechaFinalPago; }
            set { _FechaFinalPago = value; }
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

        public string TipoNomina
        {
            get { return _TipoNomina; }
            set { _TipoNomina = value; }
        }

        /// <summary>
        /// Defaults to "1.2". Cargar never touches it, so it changes only through the Version
        /// setter.
        /// </summary>
        private string _Version = "1.2";

        public string Version
        {
            get { return _Version; }
            set { _Version = value; }
        }

        /// <summary>
        /// TipoNomina is checked first. The dates and days paid are stored only if it passes, and
        /// they are not compared with each other. The three totals are checked afterwards in every
        /// case.
        /// </summary>
        public string Cargar(string strTipoNomina, DateTime dtFechaPago, DateTime dtFechaInicialPago, DateTime dtFechaFinalPago, decimal dcmNumDiasPagados, decimal dcmTotalPercepciones, decimal dcmTotalDeducciones, decimal dcmTotalOtrosPagos)
        {
            string strMsg = "";

            ClsNegValString ObjValString = new ClsNegValString();
            ClsNegValEntero ObjValEntero = new ClsNegValEntero();
            ClsNegValImporte ObjValImporte = new ClsNegValImporte();

            if (strMsg == "")
            {
                ObjValString.Clear();
                ObjValString.Carga("TipoNomina", strTipoNomina, true, false, 0, false, 0);

                if (ObjValString.MsgError == "")
                    _TipoNomina = ObjValString.Cadena;
                else
                    strMsg = ObjValString.MsgError;
            }

            // When TipoNomina fails, FechaPago, FechaInicialPago, FechaFinalPago and
            // NumDiasPagados keep their previous values.
            if (strMsg == "")
            {
                _FechaPago = dtFechaPago;
            }

            if (strMsg == "")
            {
                _FechaInicialPago = dtFechaInicialPago;
            }

            if (strMsg == "")
            {
                _FechaFinalPago = dtFechaFinalPago;
            }

            if (strMsg == "")
            {
                _NumDiasPagados = dcmNumDiasPagados;
            }

            // The three total checks are not gated on strMsg, so each runs even after an earlier
            // failure, and each failure overwrites the message. If TipoNomina and TotalDeducciones
            // both fail, the TotalDeducciones message is returned. A total that passes is stored
            // even when an earlier step failed.
            ObjValImporte.Clear();
            ObjValImporte.Carga("TotalPercepciones", dcmTotalPercepciones, false, false, 0, false, 0);
            if (ObjValImporte.MsgError == "")
                _TotalPercepciones = ObjValImporte.Importe;
            else
                strMsg = ObjValImporte.MsgError;

            ObjValImporte.Clear();
            ObjValImporte.Carga("TotalDeducciones", dcmTotalDeducciones, false, false, 0, false, 0);
            if (ObjValImporte.MsgError == "")
                _TotalDeducciones = ObjValImporte.Importe;
            else
                strMsg = ObjValImporte.MsgError;

            ObjValImporte.Clear();
            ObjValImporte.Carga("TotalOtrosPagos", dcmTotalOtrosPagos, false, false, 0, false, 0);
            if (ObjValImporte.MsgError == "")
                _TotalOtrosPagos = ObjValImporte.Importe;
            else
                strMsg = ObjValImporte.MsgError;

            return strMsg;
        }
    }

    /// <summary>
    /// Emitter data: three strings and an optional ClsNegCompNominaEntidadSNCF.
    /// </summary>
    public class ClsNegCompNominaEmisor12
    {
        private string _Curp;
        private string _RegistroPatronal;
        private string _RfcPatronOrigen;
        private ClsNegCompNominaEntidadSNCF _ObjEntidadSNCF;

        public ClsNegCompNominaEntidadSNCF ObjEntidadSNCF
        {
            get { return _ObjEntidadSNCF; }
            set { _ObjEntidadSNCF = value; }
        }

        public string RfcPatronOrigen
        {
            get { return _RfcPatronOrigen; }
            set { _RfcPatronOrigen = value; }
        }

        public string RegistroPatronal
        {
            get { return _RegistroPatronal; }
            set { _RegistroPatronal = value; }
        }

        public string Curp
        {
            get { return _Curp; }
            set { _Curp = value; }
        }

        /// <summary>
        /// The three strings are checked in order and the first failure stops the rest. With a
        /// rejected Curp, for example, RegistroPatronal and RfcPatronOrigen are neither checked nor
        /// stored. All three calls pass false as the third argument, where TipoNomina and the
        /// perception strings pass true.
        /// </summary>
        public string Cargar(string strCurp, string strRegistroPatronal, string strRfcPatronOrigen)
        {
            string strMsg = "";

            ClsNegValString ObjValString = new ClsNegValString();

            if (strMsg == "")
            {
                ObjValString.Clear();
                ObjValString.Carga("Curp", strCurp, false, true, 18, true, 18);
                if (ObjValString.MsgError == "")
                    _Curp = ObjValString.Cadena;
                else
                    strMsg = ObjValString.MsgError;
            }

            if (strMsg == "")
            {
                ObjValString.Clear();
                ObjValString.Carga("RegistroPatronal", strRegistroPatronal, false, true, 1, true, 20);
                if (ObjValString.MsgError == "")
                    _RegistroPatronal = ObjValString.Cadena;
                else
                    strMsg = ObjValString.MsgError;
            }

            if (strMsg == "")
            {
                ObjValString.Clear();
                ObjValString.Carga("RfcPatronOrigen", strRfcPatronOrigen, false, true, 12, true, 13);
                if (ObjValString.MsgError == "")
                    _RfcPatronOrigen = ObjValString.Cadena;
                else
                    strMsg = ObjValString.MsgError;
            }

            return strMsg;
        }

        /// <summary>
        /// Follows the same replace-then-null rule as the separation and retirement loaders: a
        /// failed load leaves ObjEntidadSNCF null and discards any earlier one.
        /// </summary>
        public string CargarEntidadSNCF(string strOrigenRecurso, decimal dcmMontoRecursoPropio)
        {
            string strMsg = "";

            _ObjEntidadSNCF = new ClsNegCompNominaEntidadSNCF();
            strMsg = _ObjEntidadSNCF.Cargar(strOrigenRecurso, dcmMontoRecursoPropio);
            if (strMsg != "")
                _ObjEntidadSNCF = null;

            return strMsg;
        }
    }

    /// <summary>
    /// Resource origin string and own-resource amount.
    /// </summary>
    public class ClsNegCompNominaEntidadSNCF
    {
        private string _OrigenRecurso;
        private decimal _MontoRecursoPropio;


        public decimal MontoRecursoPropio
        {
            get { return _MontoRecursoPropio; }
            set { _MontoRecursoPropio = value; }
        }
        public string OrigenRecurso
        {
            get { return _OrigenRecurso; }
            set { _OrigenRecurso = value; }
        }

        /// <summary>
        /// OrigenRecurso goes through the checker and its Cadena is kept; the amount is copied
        /// without a check.
        /// </summary>
        public string Cargar(string strOrigenRecurso, decimal dcmMontoRecursoPropio)
        {
            string strMsg = "";

            ClsNegValString ObjValString = new ClsNegValString();

            if (strMsg == "")
            {
                ObjValString.Clear();
                ObjValString.Carga("OrigenRecurso", strOrigenRecurso, true, false, 0, false, 0);
                if (ObjValString.MsgError == "")
                    _OrigenRecurso = ObjValString.Cadena;
                else
                    strMsg = ObjValString.MsgError;
            }

            // The amount is stored only after OrigenRecurso passes; otherwise MontoRecursoPropio
            // keeps its previous value.
            if (strMsg == "")
            {
                _MontoRecursoPropio = dcmMontoRecursoPropio;
            }

            return strMsg;
        }
    }
}

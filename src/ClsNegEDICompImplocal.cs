/*
 * Holds the data of the implocal local-taxes complement. ClsNegEDICompImplocal wraps one
 * ImpuestosLocales node, which keeps a list of withheld and a list of transferred local taxes and
 * works out both totals each time they are read. None of these classes checks or converts its
 * values. The test J6 attaches a filled wrapper through ClsNegEDI.ClomplementoDetallistaCfd and
 * reads version, totals and lines back from the sealed XML.
 */
using System.Collections.Generic;
using System.Linq;

namespace JalveNo
{
    /// <summary>
    /// Complemento de impuestos locales (implocal). Se asocia con ClsNegEDI.ClomplementoDetallistaCfd.
    /// </summary>
    public class ClsNegEDICompImplocal
    {
        /// <summary>
        /// Starts out null, so a caller has to assign a node before handing the wrapper over, as
        /// the tests do.
        /// </summary>
        private ClsNegCompImplocalImpuestosLocales _ObjNegCompImplocalImpuestosLocales;

        public ClsNegCompImplocalImpuestosLocales ObjNegCompImplocalImpuestosLocales
        {
            get { return _ObjNegCompImplocalImpuestosLocales; }
            set { _ObjNegCompImplocalImpuestosLocales = value; }
        }
    }

    /// <summary>
    /// Nodo implocal:ImpuestosLocales. Los totales son la suma de los importes de sus líneas.
    /// </summary>
    public class ClsNegCompImplocalImpuestosLocales
    {
        // Valor fijo del esquema implocal.
        private string _Version = "1.0";
        /// <summary>
        /// Either list may stay null; the totals below then count that list as 0.
        /// </summary>
        private List<ClsNegCompImplocalRetencionesLocales> _LstNegCompImplocalRetencionesLocales;
        private List<ClsNegCompImplocalTrasladosLocales> _LstNegCompImplocalTrasladosLocales;

        public string Version
        {
            get { return _Version; }
            set { _Version = value; }
        }
        public List<ClsNegCompImplocalRetencionesLocales> LstNegCompImplocalRetencionesLocales
        {
            get { return _LstNegCompImplocalRetencionesLocales; }
            set { _LstNegCompImplocalRetencionesLocales = value; }
        }
        public List<ClsNegCompImplocalTrasladosLocales> LstNegCompImplocalTrasladosLocales
        {
            get { return _LstNegCompImplocalTrasladosLocales; }
            set { _LstNegCompImplocalTrasladosLocales = value; }
        }
        public decimal TotalRetenciones
        {
            // Recomputed from the lines on every read, so the total cannot drift from them. A null
            // or empty list gives 0, and lines of 30 and 20.5 give 50.5 for the transfers.
            get { return _LstNegCompImplocalRetencionesLocales == null ? 0 : _LstNegCompImplocalRetencionesLocales.Sum(x => x.Importe); }
        }
        public decimal TotalTraslados
        {
            get { return _LstNegCompImplocalTrasladosLocales == null ? 0 : _LstNegCompImplocalTrasladosLocales.Sum(x => x.Importe); }
        }
    }

    /// <summary>
    /// Nodo implocal:RetencionesLocales.
    /// </summary>
    public class ClsNegCompImplocalRetencionesLocales
    {
        private string _ImpLocRetenido;
        private decimal _TasadeRetencion;
        /// <summary>
        /// Importe is taken as given and only summed; nothing here derives it from the rate or
        /// checks it against the rate.
        /// </summary>
        private decimal _Importe;

        public string ImpLocRetenido
        {
            get { return _ImpLocRetenido; }
            set { _ImpLocRetenido = value; }
        }
        public decimal TasadeRetencion
        {
            get { return _TasadeRetencion; }
            set { _TasadeRetencion = value; }
        }
        public decimal Importe
        {
            get { return _Importe; }
            set { _Importe = value; }
        }
    }

    /// <summary>
    /// Nodo implocal:TrasladosLocales.
    /// </summary>
    public class ClsNegCompImplocalTrasladosLocales
    {
        private string _ImpLocTrasladado;
        private decimal _TasadeTraslado;
        /// <summary>
        /// As with retentions, the rate and the amount are independent values; the test sets 3 and
        /// 30, and 2 and 20.5.
        /// </summary>
        private decimal _Importe;

        public string ImpLocTrasladado
        {
            get { return _ImpLocTrasladado; }
            set { _ImpLocTrasladado = value; }
        }
        public decimal TasadeTraslado
        {
            get { return _TasadeTraslado; }
            set { _TasadeTraslado = value; }
        }
        public decimal Importe
        {
            get { return _Importe; }
            set { _Importe = value; }
        }
    }
}

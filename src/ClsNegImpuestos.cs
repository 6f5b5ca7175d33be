/*
 * Holds validated tax amounts: two totals and two lists of lines, one of traslado lines and one of
 * retención lines. Each public method fills a validator or a line object and copies a value into a
 * private field only when validation reports an empty MsgError. Otherwise it hands that message
 * back, so an empty return string means success. The line lists stay null until a first line
 * passes validation, and code in the assembly reads them through the internal Retenciones and
 * Traslado properties.
 */
using System.Collections.Generic;


namespace JalveNo
{
    public class ClsNegImpuestos
    {
        /// <summary>
        /// Null until AgregarRetenciones accepts a first line, and _Traslado below is null until
        /// AgregarTraslado does. Readers of Retenciones and Traslado must handle null when no line
        /// was accepted.
        /// </summary>
        private List<ClsNegImpuestosRetenciones> _Retenciones;
        private List<ClsNegImpuestosTraslado> _Traslado;
        private decimal _TotalImpuestosRetenidos;
        private decimal _TotalImpuerstosTrasladados;

        public decimal TotalImpuerstosTrasladados
        {
          get { return _TotalImpuerstosTrasladados; }
        }
        

        public decimal TotalImpuestosRetenidos
        {
            get { return _TotalImpuestosRetenidos; }
        }

        internal List<ClsNegImpuestosRetenciones> Retenciones
        {
            get { return _Retenciones; }
        }

        internal List<ClsNegImpuestosTraslado> Traslado
        {
          get { return _Traslado; }
        }

        /// <summary>
        /// Validates retenidos first and trasladados second, stopping at the first error. If
        /// retenidos fails, neither total changes. If trasladados fails, the new retenidos total is
        /// already stored. A total whose validation fails keeps its previous value.
        /// </summary>
        public string Cargar(decimal dcmTotalImpuestosRetenidos, decimal dcmTotalImpuerstosTrasladados)
        {
          string strMensaje = "";
          ClsNegValImporte clsNegValImporteAux = new ClsNegValImporte();

          // Totals are passed false as the first flag, while single line amounts in
          // ClsNegImpuestosRetenciones and ClsNegImpuestosTraslado pass true. The flag and number
          // arguments are the only inputs that differ between these checks.
          clsNegValImporteAux.Carga("totalImpuestosRetenidos", dcmTotalImpuestosRetenidos, false, false, 0, false, 0);
          if(clsNegValImporteAux.MsgError == "")
            _TotalImpuestosRetenidos = clsNegValImporteAux.Importe;
          else
            strMensaje = clsNegValImporteAux.MsgError;

          if (strMensaje == "")
          {
            clsNegValImporteAux.Clear();
            clsNegValImporteAux.Carga("totalImpuestosTrasladados", dcmTotalImpuerstosTrasladados, false, false, 0, false, 0);
            if (clsNegValImporteAux.MsgError == "")
              _TotalImpuerstosTrasladados = clsNegValImporteAux.Importe;
            else
              strMensaje = clsNegValImporteAux.MsgError;
          }

          return strMensaje;
        }

        /// <summary>
        /// Builds and validates a traslado line and appends it only when its Carga returns empty. A
        /// rejected line never reaches the list, and any fields it had partly filled are dropped
        /// with it.
        /// </summary>
        public string AgregarTraslado(decimal dcmImporte, decimal dcmTasa, TipoImpuestoTraslado enumTipoImpuestoTraslado)
        {
            string strMensaje = "";
            ClsNegImpuestosTraslado objImpuesto = new ClsNegImpuestosTraslado();

            strMensaje = objImpuesto.Carga(dcmImporte, dcmTasa, enumTipoImpuestoTraslado);
            if (strMensaje == "")
            {
                // Lazy creation keeps Traslado null for as long as no line has been accepted.
                if (_Traslado == null)
                    _Traslado = new List<ClsNegImpuestosTraslado>();
                _Traslado.Add(objImpuesto);
            }
            
          return strMensaje;
        }

        /// <summary>
        /// Same flow as AgregarTraslado but with no rate. Accepted lines are appended in call
        /// order, and repeated identical lines are all kept.
        /// </summary>
        public string AgregarRetenciones(decimal dcmImporte, TipoImpuestoRetenciones enumTipoImpuestoRetenciones)
        {
            string strMensaje = "";
            ClsNegImpuestosRetenciones objImpuesto = new ClsNegImpuestosRetenciones();

            strMensaje = objImpuesto.Carga(dcmImporte, enumTipoImpuestoRetenciones);
            if (strMensaje == "")
            {
                if (_Retenciones == null)
                    _Retenciones = new List<ClsNegImpuestosRetenciones>();
                _Retenciones.Add(objImpuesto);
            }

            return strMensaje;
        }
    }

    internal class ClsNegImpuestosRetenciones
    {
        private decimal _Importe;
        private TipoImpuestoRetenciones _Impuesto;

        public decimal Importe
        {
          get { return _Importe; }
        }

        public TipoImpuestoRetenciones Impuesto
        {
          get { return _Impuesto; }
        }

        /// <summary>
        /// The tax type is recorded only after Importe passes. On failure neither field is set, and
        /// AgregarRetenciones discards the object.
        /// </summary>
        public string Carga(decimal dcmImporte, TipoImpuestoRetenciones enumTipoImpuestoRetenciones)
        {
          string strMensaje = "";
          ClsNegValImporte clsNegValImporteAux = new ClsNegValImporte();

          clsNegValImporteAux.Carga("Importe", dcmImporte, true, false, 0, false, 0);
          if(clsNegValImporteAux.MsgError == "")
            _Importe = clsNegValImporteAux.Importe;
          else
            strMensaje = clsNegValImporteAux.MsgError;

          if (strMensaje == "")
          {
            _Impuesto = enumTipoImpuestoRetenciones;
          }

          return strMensaje;
        }

    }
    
    internal class ClsNegImpuestosTraslado
    {
        private decimal _Importe;
        private decimal _Tasa;
        private TipoImpuestoTraslado _Impuesto;

        public decimal Importe 
        {
          get { return _Importe; }
        }

        public decimal Tasa
        {
          get { return _Tasa; }
        }

        public TipoImpuestoTraslado Impuesto
        {
            get { return _Impuesto; }
        }

        /// <summary>
        /// Checks Importe with ClsNegValImporte, then Tasa with ClsNegValImpuesto, then records the
        /// type, and each step runs only if the earlier ones passed. If Tasa fails, _Importe is
        /// already set while _Tasa and _Impuesto keep their defaults. AgregarTraslado drops an
        /// object whose Carga reports an error, so such a half-filled line never reaches the list.
        /// </summary>
        public string Carga(decimal dcmImporte, decimal dcmTasa, TipoImpuestoTraslado enumTipoImpuestoTraslado)
        {
          string strMensaje = "";
          ClsNegValImporte clsNegValImporteAux = new ClsNegValImporte();
          ClsNegValImpuesto clsNegValImpuestoAux = new ClsNegValImpuesto();

          clsNegValImporteAux.Carga("Importe", dcmImporte, true, false, 0, false, 0);
          if(clsNegValImporteAux.MsgError=="")
            _Importe = clsNegValImporteAux.Importe;
          else
            strMensaje = clsNegValImporteAux.MsgError;

          if (strMensaje == "")
          {
            clsNegValImpuestoAux.Clear();
            // The validated rate is read back through the validator's Importe property, and it
            // uses the same flags as the amount check above.
            clsNegValImpuestoAux.Carga("Tasa", dcmTasa, true, false, 0, false, 0);
            if (clsNegValImpuestoAux.MsgError == "")
              _Tasa = clsNegValImpuestoAux.Importe;
            else
              strMensaje = clsNegValImpuestoAux.MsgError;
          }

          if (strMensaje == "")
          {
            _Impuesto = enumTipoImpuestoTraslado;
          }

          return strMensaje;
        }

    }

}

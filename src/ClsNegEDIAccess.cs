using System;
using System.Collections.Generic;
using System.IO;

using JalveNo;

namespace JalveNo
{
    /// <summary>
    /// Facade that builds an invoice from plain strings and stamps it. Every builder call checks
    /// the shared _MsgError first: once any step sets it, later steps do nothing and just return
    /// that same message until a new instance is used.
    /// </summary>
    public class ClsNegEDIAccess
    {
        #region Propiedades y Atributos 
        private ClsNegComprobante _Comprobante;
        private ClsNegEmisor _Emisor;
        private ClsNegReceptor _Receptor;
        private List<ClsNegConceptos> _Conceptos;
        private ClsNegImpuestos _Impuestos;
        private ClsNegCompNomina _objCompNomina = new ClsNegCompNomina();
        /// <summary>
        /// Created empty so callers can add payroll entries without creating the list first.
        /// </summary>
        private List<ClsNegCompNomina> _lstCompNomina = new List<ClsNegCompNomina>();
        /// <summary>
        /// Created eagerly because RetencionesLocales and TrasladosLocales dereference it without a
        /// null check.
        /// </summary>
        private ClsNegEDICompImplocal _objImpLocal = new ClsNegEDICompImplocal();
        private ClsNegRespuesta _Timbrado;


        private string _Certificado;
        private string _NoCertificado;
        private string _Sello;
        /// <summary>
        /// Empty string means "no error so far". The builder methods compare against "" and not
        /// null, so this must never be set to null.
        /// </summary>
        private string _MsgError = "";
        private string _Respuesta = "";
        private string _CadenaOriginal = "";

        /// <summary>
        /// 14/03/2017. Sirve para agregar n cantidad de nominas
        /// </summary>
        public List<ClsNegCompNomina> LstCompNomina
        {
            get { return _lstCompNomina; }
            set { _lstCompNomina = value; }
        }
        public ClsNegEDICompImplocal ObjImpLocal
        {
            get { return _objImpLocal; }
            set { _objImpLocal = value; }
        }
        public ClsNegCompNomina ObjCompNomina
        {
            get { return _objCompNomina; }
            set { _objCompNomina = value; }
        }
        internal ClsNegEmisor Emisor
        {
            get { return _Emisor; }
            set { _Emisor = value; }
        }
        internal ClsNegReceptor Receptor
        {
            get { return _Receptor; }
            set { _Receptor = value; }
        }
        internal List<ClsNegConceptos> Conceptos
        {
            get { return _Conceptos; }
            set { _Conceptos = value; }
        }
        internal ClsNegImpuestos Impuestos
        {
            get { return _Impuestos; }
            set { _Impuestos = value; }
        }
        internal ClsNegComprobante Comprobante
        {
            get { return _Comprobante; }
            set { _Comprobante = value; }

        }
        public ClsNegRespuesta Timbrado
        {
            get { return _Timbrado; }
        }
        public string MsgError
        {
            get { return _MsgError; }
        }
        public string Respuesta
        {
            get { return _Respuesta; }
        }
        #endregion

        #region Metodos Generales
        /// <summary>
        ///     Este método define los datos del comprobante.
        /// </summary>
        ///     <param name="strNoAprobacion">Número de aprobación</param>
        ///     <param name="strAnoAprobacion">Año de aprobación</param>
        ///     <param name="strSerie">Serie del comprobante</param>
        ///     <param name="strFolio">Folio del comprobante</param>
        ///     <param name="strFecha">Fecha de emisión</param>
        ///     <param name="strFormaDePago">Descripción de la Forma de pago</param>
        ///     <param name="strCondicionesDePago">Condiciones de pago</param>
        ///     <param name="strSubTotal">Sub-Total de la venta sin IVA</param>
        ///     <param name="strDescuento">Monto del descuento</param>
        ///     <param name="strMotivoDescuento">Motivo del descuento</param>
        ///     <param name="strTipoCambio">Tipo de cambio al momento de la venta</param>
        ///     <param name="strMoneda">Tipo de moneda en que se expide el comprobante</param>
        ///     <param name="strTotal">Total de la venta en la moneda de referencia</param>
        ///     <param name="strMetodoDePago">Forma de pago que el cliente realizó en la venta</param>
        ///     <param name="strTipoDeComprobante">Tipo de comprobante: Ingreso, egreso, traslado</param>
        ///     <param name="LugarExpedicion">Ciudad en donde se generó el comprobante</param>
        ///     <param name="NumCtaPago">Número de cuenta con la que se realizó el pago</param>
        ///     <param name="FolioFiscalOrig">Folio fiscal de la factura original</param>
        ///     <param name="SerieFolioFiscalOrig">Serie de la factura origianl</param>
        ///     <param name="strFechaFolioFiscalOrig">Fecha del folio fiscal original</param>
        ///     <param name="strMontoFolioFiscalOrig">Monto de la factura original</param>
        ///     <returns>Mensaje de error en dado caso de haber presentado uno</returns>
        public string comprobantecfd(string strNoAprobacion, string strAnoAprobacion, string strSerie, string strFolio, string strFecha, string strFormaDePago, string strCondicionesDePago, string strSubTotal, string strDescuento, string strMotivoDescuento, string strTipoCambio, string strMoneda, string strTotal, string strMetodoDePago, string strTipoDeComprobante, string LugarExpedicion, string NumCtaPago, string FolioFiscalOrig, string SerieFolioFiscalOrig, string strFechaFolioFiscalOrig, string strMontoFolioFiscalOrig)
        {
            // Number parsing errors are caught here and copied into _MsgError, so this method
            // reports bad input through its return value and does not throw.
            try
            {
                DateTime dteFechaEmision;
                // Parsed only to validate the input. Neither value is passed to Carga, but a
                // non-numeric value still ends up as an error message.
                long lngNoAprobacion = long.Parse(strNoAprobacion);
                int intAnoAprobacion = int.Parse(strAnoAprobacion);

                // A bad date only sets _MsgError. The later parses still run, so a later exception
                // can replace this message with its own.
                if(!DateTime.TryParse(strFecha, out dteFechaEmision))
                {
                    _MsgError="Error formato Fecha";
                }


                decimal dclSubtotal = decimal.Parse(strSubTotal);
                decimal dclDescuento = decimal.Parse(strDescuento);
                decimal dclTotal= decimal.Parse(strTotal);
              

                // Default used when strTipoDeComprobante matches none of the three names, so an
                // unknown type is silently stamped as egreso.
                TipoDeComprobante tdcTipoComprobante = TipoDeComprobante.egreso;

                // An empty original-invoice date becomes 1900-01-01 so the parse below does not
                // fail. A null value is not replaced and makes DateTime.Parse throw, which is
                // caught below.
                if (strFechaFolioFiscalOrig=="")
                    strFechaFolioFiscalOrig="1900-01-01";
                DateTime dteFechaFolioFiscalOrig = DateTime.Parse(strFechaFolioFiscalOrig);
                // An empty original amount becomes 0, for example "" gives 0m.
                if (strMontoFolioFiscalOrig == "")
                    strMontoFolioFiscalOrig = "0";
                decimal dclMontoFolioFiscalOrig = decimal.Parse(strMontoFolioFiscalOrig);

                // The comparison ignores case, so "INGRESO", "ingreso" and "Ingreso" all match.
                if (strTipoDeComprobante.ToUpper() == "Ingreso".ToUpper())
                {
                    tdcTipoComprobante = TipoDeComprobante.ingreso;
                }
                else
                    if (strTipoDeComprobante.ToUpper() == "Egreso".ToUpper())
                    {
                        tdcTipoComprobante = TipoDeComprobante.egreso;
                    }
                    else
                        if (strTipoDeComprobante.ToUpper() == "Traslado".ToUpper())
                        {
                            tdcTipoComprobante = TipoDeComprobante.traslado;
                        }

                // Skipped when the date failed above. The comprobante is stored only when Carga
                // returns no error.
                if (_MsgError == "")
                {
                    ClsNegComprobante objComprobante = new ClsNegComprobante();

                    _MsgError = objComprobante.Carga(strSerie, strFolio, dteFechaEmision, strFormaDePago, strCondicionesDePago,
                        dclSubtotal, dclDescuento, strMotivoDescuento, strTipoCambio, strMoneda, dclTotal, strMetodoDePago,
                        tdcTipoComprobante, LugarExpedicion, NumCtaPago, FolioFiscalOrig, SerieFolioFiscalOrig, dteFechaFolioFiscalOrig, dclMontoFolioFiscalOrig);

                    if (_MsgError == "")
                        _Comprobante = objComprobante;
                    else
                        _Comprobante = null;
                }
            }
            catch (Exception ex)
            {
                _MsgError = ex.Message;
            }           

            return MsgError;
        }
        /// <summary>
        ///     Este método define los datos del emisor a facturar
        /// </summary>
        /// <param name="strRfc">RFC Del Emisor</param>
        /// <param name="strNombre">Nombre de la empresa emisora</param>
        /// <returns>Mensaje de error en caso de haber algun conflicto</returns>
        public string EmisorCfd(string strRfc, string strNombre)
        {
            // The emisor is replaced even when an earlier error stops the load below, so after a
            // prior failure _Emisor is an empty object and is not null.
            this._Emisor = new ClsNegEmisor();
            if (_MsgError == "")
                {
                    _MsgError = _Emisor.Carga(strRfc, strNombre);

                    // Clearing the emisor on failure makes the address and regimen methods that
                    // follow report "El objeto Emisor no existe", but only once _MsgError is
                    // reset.
                    if (_MsgError != "")
                    {
                        _Emisor = null;
                    }
                }

            return MsgError;
        }
        /// <summary>
        ///     Este método define los Datos del Domicilio Fiscal del Emisor.
        /// </summary>
        /// <param name="strCalle">Calle del Emisor</param>
        /// <param name="strNoExterior">Número exterior</param>
        /// <param name="strNoInterior">Número Interior</param>
        /// <param name="strColonia">Colonia del emisor</param>
        /// <param name="strLocalidad">Localidad al que pertenece</param>
        /// <param name="strReferencia">Referencia del Domicilio</param>
        /// <param name="strMunicipio">Municipio al que pertenece</param>
        /// <param name="strEstado">Estado del emisor</param>
        /// <param name="strPais">País del Emisor</param>
        /// <param name="strCodigoPostal">Código Postal del Emisor</param>
        /// <returns>Mensaje de error en dado caso de haber encontrado uno</returns>
        public string EmisorDomicilioFiscalCfd(string strCalle, string strNoExterior, string strNoInterior, string strColonia, string strLocalidad, string strReferencia, string strMunicipio, string strEstado, string strPais, string strCodigoPostal)
        {
            // Requires EmisorCfd to have succeeded first.
            if (_MsgError == "")
            {
                if (_Emisor != null)
                {
                    _MsgError = _Emisor.CargaDomicilioFiscal(strCalle, strNoExterior, strNoInterior, strColonia, strLocalidad, strReferencia, strMunicipio, strEstado, strPais, strCodigoPostal);

                    if (_MsgError != "")
                    {
                        _Emisor = null;
                    }
                }
                else
                    _MsgError = "El objeto Emisor no existe";
            }
            return MsgError;
        }
        /// <summary>
        ///     Este método define los datos del domicilio expedido del emisor
        /// </summary>
        /// <param name="strCalle">Calle del Emisor</param>
        /// <param name="strNoExterior">Número exterior</param>
        /// <param name="strNoInterior">Número Interior</param>
        /// <param name="strColonia">Colonia del emisor</param>
        /// <param name="strLocalidad">Localidad al que pertenece</param>
        /// <param name="strReferencia">Referencia del Domicilio</param>
        /// <param name="strMunicipio">Municipio al que pertenece</param>
        /// <param name="strEstado">Estado del emisor</param>
        /// <param name="strPais">País del Emisor</param>
        /// <param name="strCodigoPostal">Código Postal del Emisor</param>
        /// <returns>Mensaje de error en dado caso de haber encontrado uno</returns>
        public string EmisorDomicilioExpedidoEn(string strCalle, string strNoExterior, string strNoInterior, string strColonia, string strLocalidad, string strReferencia, string strMunicipio, string strEstado, string strPais, string strCodigoPostal)
        {
            if (_MsgError == "")
            {
                if (_Emisor != null)
                {
                    _MsgError = _Emisor.CargaDomicilioExpedidoEn(strCalle, strNoExterior, strNoInterior, strColonia, strLocalidad, strReferencia, strMunicipio, strEstado, strPais, strCodigoPostal);

                    if (_MsgError != "")
                    {
                        _Emisor = null;
                    }
                }
                else
                    _MsgError = "El objeto Emisor no existe";
            }
            return MsgError;
        }
        /// <summary>
        ///     Este método define el regimen al que pertenece el emisor
        /// </summary>
        /// <param name="strRegimen">Descripción del régimen del emisor.</param>
        /// <returns>Mensaje de error en dado caso de haberlo</returns>
        public string EmisorRegimen(string strRegimen)
        {
            if (_MsgError == "")
            {
                if (_Emisor != null)
                {
                    _MsgError = _Emisor.CargaRegimen(strRegimen);
                    if (_MsgError != "")
                    {
                        _Emisor = null;
                    }
                }
                else
                    _MsgError = "El objeto Emisor no existe";
            }
            return MsgError;
        }
        /// <summary>
        ///     Este método define los datos del receptor.
        /// </summary>
        /// <param name="strRFC">RFC del Receptor</param>
        /// <param name="strNombre">Nombre de empresa del receptor</param>
        /// <returns>Mensaje de error en dado caso de haber un conflicto</returns>
        public string ReceptorCfd(string strRFC, string strNombre)
        {
            if (_MsgError == "")
            {
                // Unlike EmisorCfd, the receptor is created only when there is no earlier error.
                _Receptor = new ClsNegReceptor();
                _MsgError = _Receptor.Cargar(strRFC, strNombre);

                if (_MsgError != "")
                {
                    _Receptor = null;
                }
            }
            return MsgError;
        }
        /// <summary>
        ///     Este método define los datos del domicilio fiscal del receptor
        /// </summary>
        /// <param name="strCalle">Calle</param>
        /// <param name="strNoExterior">Número exterior</param>
        /// <param name="strNoInterior">Número Interior</param>
        /// <param name="strColonia">Colonia</param>
        /// <param name="strLocalidad">Localidad</param>
        /// <param name="strReferencia">Referencia</param>
        /// <param name="strMunicipio">Municipio</param>
        /// <param name="strEstado">Estado</param>
        /// <param name="strPais">País</param>
        /// <param name="strCodigoPostal">Código Postal</param>
        /// <returns>Mensaje de error en dado caso de haber presentado uno</returns>
        public string ReceptorDomicilioFiscalCfd(string strCalle, string strNoExterior, string strNoInterior, string strColonia, string strLocalidad, string strReferencia, string strMunicipio, string strEstado, string strPais, string strCodigoPostal)
        {
            if (_MsgError == "")
            {
                if (_Receptor != null)
                {
                    _MsgError = _Receptor.CargaDomicilioFiscal(strCalle, strNoExterior, strNoInterior, strColonia, strLocalidad, strReferencia, strMunicipio, strEstado, strPais, strCodigoPostal);
                    
                    if (_MsgError != "")
                    {
                        _Receptor = null;
                    }
                }
                else
                    _MsgError = "El Objeto receptor no existe";
            }
            return MsgError;
        }
        /// <summary>
        ///     Este método define los conceptos del Cfd
        /// </summary>
        /// <param name="strCantidad">Cantidad del producto</param>
        /// <param name="strUnidad">Unidad del producto</param>
        /// <param name="strNoIdentificacion">Número de Identificación</param>
        /// <param name="strDescripcion">Descripción</param>
        /// <param name="strValorUnitario">Valor Unitario</param>
        /// <param name="strImporte">Importe del Producto</param>
        /// <returns>Mensaje de error en dado caso de existir alguno</returns>
        public string ConceptosCfd(string strCantidad, string strUnidad, string strNoIdentificacion, string strDescripcion, string strValorUnitario, string strImporte)
        {
            // A null cuenta predial marks an ordinary line item. ConceptosCfdInmueble passes a
            // value instead.
            return ConceptosCfdInterno(strCantidad, strUnidad, strNoIdentificacion, strDescripcion, strValorUnitario, strImporte, null);
        }
        /// <summary>
        ///     Este método define los conceptos del Cfd
        /// </summary>
        /// <param name="strCantidad">Cantidad del producto</param>
        /// <param name="strUnidad">Unidad del producto</param>
        /// <param name="strNoIdentificacion">Número de Identificación</param>
        /// <param name="strDescripcion">Descripción</param>
        /// <param name="strValorUnitario">Valor Unitario</param>
        /// <param name="strImporte">Importe del Producto</param>
        /// <param name="strNumCuentaPredial">Numero de cuenta predial</param>
        /// <returns>Mensaje de error en dado caso de existir alguno</returns>
        public string ConceptosCfdInmueble(string strCantidad, string strUnidad, string strNoIdentificacion, string strDescripcion, string strValorUnitario, string strImporte, string strNumCuentaPredial)
        {
            return ConceptosCfdInterno(strCantidad, strUnidad, strNoIdentificacion, strDescripcion, strValorUnitario, strImporte, strNumCuentaPredial);
        }
        /// <summary>
        /// Shared body for both kinds of line item. Each successful call appends one item, so
        /// calling it twice with the same data adds two items.
        /// </summary>
        private string ConceptosCfdInterno(string strCantidad, string strUnidad, string strNoIdentificacion, string strDescripcion, string strValorUnitario, string strImporte, string strNumCuentaPredial)
        {
            // These parses run before the error check and outside any try, so non-numeric input
            // throws to the caller and does not set _MsgError.
            decimal dclCantidad = decimal.Parse(strCantidad);
            decimal dclValorUnitario = decimal.Parse(strValorUnitario);
            decimal dclImporte = decimal.Parse(strImporte);

            if (_MsgError == "")
            {
                ClsNegConceptos objConceptos = new ClsNegConceptos();
                _MsgError = objConceptos.Cargar(dclCantidad, strUnidad, strNoIdentificacion, strDescripcion, dclValorUnitario, dclImporte, strNumCuentaPredial);

                if (_MsgError == "")
                {
                    if (_Conceptos == null)
                        _Conceptos = new List<ClsNegConceptos>();

                    _Conceptos.Add(objConceptos);
                }
                else
                    _Conceptos = null;

            }
            return MsgError;
        }
        /// <summary>
        ///     Este método define los datos de los impuestos.
        /// </summary>
        /// <param name="strTotalImpuestosRetenidos">Total de los impuestos retenidos</param>
        /// <param name="strTotalImpuerstosTrasladados">Total de los impuestos trasladados</param>
        /// <returns>Mensaje de error en dado caso de existir alguno</returns>
        public string ImpuestosCfd(string strTotalImpuestosRetenidos, string strTotalImpuerstosTrasladados)
        {
            // Parsed outside any try, so bad numbers throw to the caller.
            decimal dclTotalImpuestosRetenidos = decimal.Parse(strTotalImpuestosRetenidos);
            decimal dclTotalImpuerstosTrasladados = decimal.Parse(strTotalImpuerstosTrasladados);


            if (MsgError == "")
            {
                // Replaces any existing taxes object, including retentions and transfers already
                // added. Call this before ImpuestosRetencionesCfd and ImpuestosTrasladoCfd.
                _Impuestos = new ClsNegImpuestos();
                _MsgError = _Impuestos.Cargar(dclTotalImpuestosRetenidos, dclTotalImpuerstosTrasladados);

                if (_MsgError != "")
                {
                    _Impuestos = null;
                }
            }
            return MsgError;
        }
        /// <summary>
        ///     Este método define los impuestos tipo retención.
        /// </summary>
        /// <param name="strImporte">Monto del impuesto</param>
        /// <param name="strTipoImpuestoRetenciones">Tipo de Impuesto</param>
        /// <returns>Mensaje de error en dado caso de presentarse alguno</returns>
        public string ImpuestosRetencionesCfd(string strImporte, string strTipoImpuestoRetenciones)
        {
            decimal dclImporte = decimal.Parse(strImporte);
            // Anything other than "IVA", in any case, is treated as ISR.
            TipoImpuestoRetenciones tipoImpuesto = TipoImpuestoRetenciones.ISR;

            if (strTipoImpuestoRetenciones.ToUpper() == "IVA")
            {
                tipoImpuesto = TipoImpuestoRetenciones.IVA;
            }

            if (_MsgError == "")
            {
                if (_Impuestos != null)
                {
                    _MsgError = _Impuestos.AgregarRetenciones(dclImporte, tipoImpuesto);

                    if (_MsgError != "")
                    {
                        _Impuestos = null;
                    }
                }
                else
                    _MsgError = "El objeto impuestos no existe";
            }
            return MsgError;

        }
        /// <summary>
        ///     Este método define los impuestos tipo traslado.
        /// </summary>
        /// <param name="strImporte">Monto del Impuesto</param>
        /// <param name="strTasa">Tasa del Impuesto</param>
        /// <param name="strTipoImpuestoTraslado">Tipo de Impuesto</param>
        /// <returns>Mensaje de error en dado caso de presentarse alguno</returns>
        public string ImpuestosTrasladoCfd(string strImporte, string strTasa, string strTipoImpuestoTraslado)
        {
            decimal dclImporte = decimal.Parse(strImporte);
            decimal dclTasa = decimal.Parse(strTasa);

            // Anything other than "IEPS", in any case, is treated as IVA.
            TipoImpuestoTraslado tipoImpuesto = TipoImpuestoTraslado.IVA;

            if (strTipoImpuestoTraslado.ToUpper() == "IEPS")
            {
                tipoImpuesto = TipoImpuestoTraslado.IEPS;
            }

            if (_MsgError == "")
            {
                if (_Impuestos != null)
                {
                    _MsgError = _Impuestos.AgregarTraslado(dclImporte, dclTasa, tipoImpuesto);

                    if (_MsgError != "")
                    {
                        _Impuestos = null;
                    }
                }
                else
                    _MsgError = "El objeto impuestos no existe";
            }
            return MsgError;
        }
        ///<summary>
        ///       Este método permitirá cancelar un comprobante.
        ///</summary>
        ///     <param name="strUsuario">Usuario asignado por el proveedor de timbrado</param>
        ///     <param name="strPassword">Password asignado por el proveedor de timbrado</param>
        ///     <param name="stmPfx">Flujo con el Certificado digital</param>
        ///     <param name="strPfxPasword">Password del certificado digital</param>
        ///     <param name="strRFCEmisor">RFC del emisor del Cfdi</param>
        ///     <param name="strUUID">UUID del CFDI</param>
        ///    <returns>Respuesta de la cancelación</returns>
        public ClsNegRespuesta CancelaCFdiStream(string strUsuario, string strPassword, Stream stmPfx, string strPfxPasword, string strRFCEmisor, string strUUID, string strServidorRemoto)
        {
            // Returns null when the cancellation is refused or throws. The reason then goes to
            // _MsgError, which also blocks later builder calls on this instance.
            ClsNegRespuesta Respuesta = null;
            try
            {
                ClsTimbrado objTimbrado = new ClsTimbrado();
                Respuesta = objTimbrado.CancelaCFdi(strUsuario,strPassword, stmPfx, strPfxPasword,strRFCEmisor, strUUID,strServidorRemoto);
                _MsgError = objTimbrado.MsgError;
            }
            catch (Exception ex)
            {
                _MsgError = ex.Message;
            }
            return Respuesta;
        }
        /// <summary>
        ///       Este método permitirá cancelar un comprobante.
        /// </summary>
        ///     <param name="strUsuario">Usuario asignado por el proveedor de timbrado</param>
        ///     <param name="strPassword">Password asignado por el proveedor de timbrado</param>
        ///     <param name="strRuta">Ruta en donde se ubica el Certificado digital</param>
        ///     <param name="strPfxPasword">Password del certificado digital</param>
        ///     <param name="strRFCEmisor">RFC del emisor del Cfdi</param>
        ///     <param name="strUUID">UUID del CFDI</param>
        ///    <returns>Mensaje de error en dado caso de haber presentado uno</returns>
        public string CancelaCFdi(string strUsuario, string strPassword, string strRuta, string strPfxPasword, string strRFCEmisor, string strUUID, string strServidorRemoto)
        {
            // Created outside the try so its MsgError can be returned. An exception's text is
            // returned instead, and also kept in this object's MsgError.
            ClsTimbrado objTimbrado = new ClsTimbrado();
            try
            {
                _Timbrado = objTimbrado.CancelaCFdi(strUsuario, strPassword, strRuta, strPfxPasword, strRFCEmisor, strUUID, strServidorRemoto);
            }
            catch (Exception ex)
            {
                _MsgError = ex.Message;
                return _MsgError;
            }
            // Returns the stamping object's message, not _MsgError. Read the result of the
            // cancellation from Timbrado.
            return objTimbrado.MsgError;
        }
        #endregion
        #region Metodos para nomina
        /// <summary>
        /// Metodo para un detalle de la nomina
        /// </summary>
        public string Cargar(string strRegistroPatronal, string strNumEmpleado, string strCURP, string intTipoRegimen, string strNumSeguridadSocial, string dtFechaPago, string dtFechaInicialPago, string dtFechaFinPago, string dcmNumDiasPagados, string strDepartamento, string StrCLABE, string StrBanco, string dtFechaInicioRelLaboral, string intAntiguedad, string strPuesto, string strTipoContrato, string strTipoJornada, string strPeriodicidadPago, string dcmSalarioBaseCotApor, string intRiesgoPuesto, string dcmSalarioDiarioIntegrado)
        {
            string strRetorno = "";
            try
            {
                int intTipoRegimenAux = int.Parse(intTipoRegimen);

                DateTime dtFechaPagoAux = DateTime.Parse(dtFechaPago);
                DateTime dtFechaInicialPagoAux = DateTime.Parse(dtFechaInicialPago);
                DateTime dtFechaFinPagoAux = DateTime.Parse(dtFechaFinPago);

                decimal dcmNumDiasPagadosAux = decimal.Parse(dcmNumDiasPagados);

                DateTime dtFechaInicioRelLaboralAux = DateTime.Parse(dtFechaInicioRelLaboral);

                int intAntiguedadAux = int.Parse(intAntiguedad);

                decimal dcmSalarioBaseCotAporAux = decimal.Parse(dcmSalarioBaseCotApor);
                int intRiesgoPuestoAux = int.Parse(intRiesgoPuesto);
                decimal dcmSalarioDiarioIntegradoAux = decimal.Parse(dcmSalarioDiarioIntegrado);

                // The header object is replaced, but any perceptions or deductions already
                // attached to ObjCompNomina stay in place.
                _objCompNomina.ObjNegDetNomina = new ClsNegDetNomina();
                strRetorno = _objCompNomina.ObjNegDetNomina.Cargar(strRegistroPatronal, strNumEmpleado, strCURP, intTipoRegimenAux, strNumSeguridadSocial, dtFechaPagoAux, dtFechaInicialPagoAux, dtFechaFinPagoAux, dcmNumDiasPagadosAux, strDepartamento, StrCLABE, StrBanco, dtFechaInicioRelLaboralAux, intAntiguedadAux, strPuesto, strTipoContrato, strTipoJornada, strPeriodicidadPago, dcmSalarioBaseCotAporAux, intRiesgoPuestoAux, dcmSalarioDiarioIntegradoAux);
                if (strRetorno != "")
                    _objCompNomina.ObjNegDetNomina = null;

            }
            catch (Exception ex)
            {
                strRetorno = ex.Message;
            }
            return strRetorno;
        }
        /// <summary>
        /// Metodo para las cargar las percepciones generales de la nomina
        /// </summary>
        public string CargarPercepciones(string dcmTotalGravado, string dcmTotalExento)
        {
            string strRetorno = "";
            try
            {
                decimal dcmTotalGravadoAux, dcmTotalExentoAux;
                if (_objCompNomina.ObjNegDetNomina != null)
                {
                    dcmTotalGravadoAux = decimal.Parse(dcmTotalGravado);
                    dcmTotalExentoAux = decimal.Parse(dcmTotalExento);

                    _objCompNomina.ObjNegCompNomPercepciones = new ClsNegCompNominaPercepciones();
                    strRetorno = _objCompNomina.ObjNegCompNomPercepciones.Cargar(dcmTotalGravadoAux, dcmTotalExentoAux);
                    if (strRetorno != "")
                        _objCompNomina.ObjNegCompNomPercepciones = null;
                }
                else
                {
                    strRetorno = "Debe de existir un encabezado de nomina para agregar percepciones";
                }


            }
            catch (Exception)
            {

                // Rethrows instead of returning the message, so parse errors here reach the
                // caller, unlike the other payroll methods.
                throw;
            }

            return strRetorno;
        }
        /// <summary>
        /// Metodo para agregar percepciones
        /// </summary>
        public string CargarListaPercepcion(string strTipoPercepcion, string strClave, string strConcepto, string dcmImporteGravado, string dcmImporteExento)
        {
            string strRetorno = "";
            try
            {
                decimal dcmImporteGravadoAux = decimal.Parse(dcmImporteGravado);
                decimal dcmImporteExentoAux = decimal.Parse(dcmImporteExento);
                if (_objCompNomina.ObjNegCompNomPercepciones != null)
                {
                    strRetorno = _objCompNomina.ObjNegCompNomPercepciones.AgregarPercepcion(strTipoPercepcion, strClave, strConcepto, dcmImporteGravadoAux, dcmImporteExentoAux);
                    if (strRetorno != "")
                        _objCompNomina.ObjNegCompNomPercepciones = null;
                }
                else
                {
                    strRetorno = "No se cuenta con encabezado de Percepciones";
                }
            }
            catch (Exception ex)
            {
                strRetorno = ex.Message;
            }
            return strRetorno;
        }

        /// <summary>
        /// Metodo para cargar las deducciones generales
        /// </summary>
        public string CargarDeducciones(string dcmTotalGravado, string dcmTotalExento)
        {
            string strRetorno = "";
            try
            {
                decimal dcmTotalGravadoAux = decimal.Parse(dcmTotalGravado);
                decimal dcmTotalExentoAux = decimal.Parse(dcmTotalExento);
                if (_objCompNomina.ObjNegDetNomina != null && strRetorno == "")
                {
                    _objCompNomina.ObjNegCompNomDeducciones = new ClsNegCompNominaDeducciones();
                    strRetorno = _objCompNomina.ObjNegCompNomDeducciones.Cargar(dcmTotalGravadoAux, dcmTotalExentoAux);
                    if (strRetorno != "")
                        _objCompNomina.ObjNegCompNomDeducciones = null;
                }
                else
                {
                    strRetorno = "Debe de existir un encabezado de nomina para agregar Deducciones";
                }
            }
            catch (Exception ex)
            {
                strRetorno = ex.Message;
            }
            return strRetorno;
        }
        /// <summary>
        /// Metodo para cargar las deducciones en la lista
        /// </summary>
        public string CargarListaDeduccion(string strTipoDeduccion, string strClave, string strConcepto, string dcmImporteGravado, string dcmImporteExento)
        {
            string strRetorno = "";
            try
            {
                decimal dcmImporteGravadoAux = decimal.Parse(dcmImporteGravado);
                decimal dcmImporteExentoAux = decimal.Parse(dcmImporteExento);
                if (_objCompNomina.ObjNegCompNomDeducciones != null)
                {
                    strRetorno = _objCompNomina.ObjNegCompNomDeducciones.AgregarDeduccion(strTipoDeduccion, strClave, strConcepto, dcmImporteGravadoAux, dcmImporteExentoAux);
                    // A failure discards the deductions header and every deduction already added.
                    if (strRetorno != "")
                        _objCompNomina.ObjNegCompNomDeducciones = null;
                }
                else
                {
                    strRetorno = "No se cuenta con encabezado de Deducciones";
                }
            }
            catch (Exception ex)
            {
                strRetorno = ex.Message;
            }
            return strRetorno;
        }

        /// <summary>
        /// Metodo para incapacidades
        /// </summary>
        public string AgregarIncapacidades(string dcmDiasIncapacidad, string intTipoIncapacidad, string dcmDescuento)
        {
            string strRetorno = "";
            decimal dcmDiasIncapacidadAux = decimal.Parse(dcmDiasIncapacidad);
            int intTipoIncapacidadAux = int.Parse(intTipoIncapacidad);
            decimal dcmDescuentoAux = decimal.Parse(dcmDescuento);
            if (_objCompNomina.ObjNegDetNomina != null)
            {
                if (_objCompNomina.ObjNegCompNomIncapacidad == null)
                    _objCompNomina.ObjNegCompNomIncapacidad = new ClsNegCompNominaIncapacidades();
                strRetorno = _objCompNomina.ObjNegCompNomIncapacidad.AgregarIncapacidad(dcmDiasIncapacidadAux, intTipoIncapacidadAux, dcmDescuentoAux);
                if (strRetorno != "")
                    _objCompNomina.ObjNegCompNomIncapacidad = null;
            }
            else
            {
                strRetorno = "Debe de existir un encabezado de nomina para agregar Deducciones";
            }
            return strRetorno;
        }

        /// <summary>
        /// Metodo para las horas extra
        /// </summary>
        public string AgregarHorasExtra(string intDias, string enumTipoHoras, string intHorasExtra, string dcmImportePagado)
        {
            string strRetorno = "";
            try
            {
                int intDiasAux = int.Parse(intDias);
                int intHorasExtraAux = int.Parse(intHorasExtra);

                decimal dcmImportePagadoAux = decimal.Parse(dcmImportePagado);
                // Anything other than "Triples", in any case, is treated as Dobles.
                TipoHoras tipohoras = TipoHoras.Dobles;

                if (enumTipoHoras.ToUpper() == "Triples".ToUpper())
                {
                    tipohoras = TipoHoras.Triples;
                }
                if (_objCompNomina.ObjNegDetNomina != null)
                {
                    // Created on first use so that repeated calls add to the same container.
                    if (_objCompNomina.ObjNegCompNomHorasExtras == null)
                        _objCompNomina.ObjNegCompNomHorasExtras = new ClsNegCompNominaHorasExtras();
                    strRetorno = _objCompNomina.ObjNegCompNomHorasExtras.AgregarHoraExtra(intDiasAux, tipohoras, intHorasExtraAux, dcmImportePagadoAux);
                    if (strRetorno != "")
                    {
                        _objCompNomina.ObjNegCompNomHorasExtras = null;
                    }
                }
                else
                {
                    strRetorno = "Debe de existir un encabezado de nomina para agregar Deducciones";
                }
            }
            catch (Exception ex)
            {
                strRetorno = ex.Message;
            }
            return strRetorno;
        }
        #endregion

        #region Metodos Implocal
        /// <summary>
        /// Metodo para crear una lista de retenciones implocal
        /// </summary>
        /// <param name="StrImpLocRetenido"></param>
        /// <param name="DcmTasadeRetencion"></param>
        /// <param name="DcmImporte"></param>
        public string RetencionesLocales(string StrImpLocRetenido,string DcmTasadeRetencion, string DcmImporte)
        {           
            try
            {
                // The container is created even when an earlier error skips the add, so it can
                // exist with empty lists.
                if (_objImpLocal.ObjNegCompImplocalImpuestosLocales == null)
                    _objImpLocal.ObjNegCompImplocalImpuestosLocales = new
        ClsNegCompImplocalImpuestosLocales();
                if (_MsgError == "")
                {
                    decimal dclTasadeRetencion = decimal.Parse(DcmTasadeRetencion);
                    decimal dclImporte = decimal.Parse(DcmImporte);
                    if (_objImpLocal.ObjNegCompImplocalImpuestosLocales.LstNegCompImplocalRetencionesLocales == null)
                        _objImpLocal.ObjNegCompImplocalImpuestosLocales.LstNegCompImplocalRetencionesLocales = new List<ClsNegCompImplocalRetencionesLocales>();

                    ClsNegCompImplocalRetencionesLocales objNegCompLocalRetenciones = new ClsNegCompImplocalRetencionesLocales();
                    objNegCompLocalRetenciones.ImpLocRetenido = StrImpLocRetenido;
                    objNegCompLocalRetenciones.TasadeRetencion = dclTasadeRetencion;
                    objNegCompLocalRetenciones.Importe = dclImporte;
                    _objImpLocal.ObjNegCompImplocalImpuestosLocales.LstNegCompImplocalRetencionesLocales.Add(objNegCompLocalRetenciones);
                }
            }
            catch (Exception ex)
            {
                _MsgError = ex.Message;
            }
            return _MsgError;
    }
     /// <summary>
     /// Metodo para crear una lista de Traslados locales
     /// </summary>
     /// <param name="StrImpLocTrasladado"></param>
     /// <param name="DcmTasadeTraslado"></param>
     /// <param name="DcmImporte"></param>

        public string TrasladosLocales(string StrImpLocTrasladado, string DcmTasadeTraslado, string DcmImporte)
        {
            if (_objImpLocal.ObjNegCompImplocalImpuestosLocales == null)
                _objImpLocal.ObjNegCompImplocalImpuestosLocales = new
   ClsNegCompImplocalImpuestosLocales();
            if (_MsgError == "")
            {
                decimal dclTasadeTraslado = decimal.Parse(DcmTasadeTraslado);
                decimal dclImporte = decimal.Parse(DcmImporte);
                if (_objImpLocal.ObjNegCompImplocalImpuestosLocales.LstNegCompImplocalTrasladosLocales == null)
                    _objImpLocal.ObjNegCompImplocalImpuestosLocales.LstNegCompImplocalTrasladosLocales = new List<ClsNegCompImplocalTrasladosLocales>();

                ClsNegCompImplocalTrasladosLocales objNegCompLocalTraslado = new ClsNegCompImplocalTrasladosLocales();
                objNegCompLocalTraslado.ImpLocTrasladado = StrImpLocTrasladado;
                objNegCompLocalTraslado.TasadeTraslado = dclTasadeTraslado;
                objNegCompLocalTraslado.Importe = dclImporte;
                _objImpLocal.ObjNegCompImplocalImpuestosLocales.LstNegCompImplocalTrasladosLocales.Add(objNegCompLocalTraslado);
            }
            return _MsgError;
        }
        #endregion

        #region Metodos para el timbrado
        /// <summary>
        /// Este método permitirá generar el timbrado y antes de eso valida los datos.
        /// </summary>
        ///     <param name="strRutaPFX">Ruta en donde se ubica el certificado digital en formato PFX</param>
        ///     <param name="strLlave">Password del certificado digital</param>
        ///     <param name="strRutaCerPEM">Ruta en donde se ubica el certificado en formato PEM</param>
        ///     <param name="strRutaXMLLocal">Ruta en donde se almacenará el XML generado</param>
        ///     <param name="strRutaXSLT">Ruta en donde se ubica la plantilla XSLT para generar la cadena original</param>
        ///     <param name="strUsuario">Usuario asignado por el proveedor de timbrado</param>
        ///     <param name="strPassword">Password asignado por el proveedor de timbrado</param>
        /// <returns>Mensaje de error en dado caso de haber presentado uno</returns>
        public string Generar(string strRutaPFX, string strLlave, string strRutaCerPEM, string strRutaXMLLocal, string strRutaXSLT, string strUsuario, string strPassword, string strServidorRemoto, string strRutaImagen)
        {
            // Copies the built parts into a ClsNegEDI, which does the actual signing and stamping.
            // The entries of LstCompNomina go first, then the payroll built here when it has a header.
            if (_MsgError == "")
            {
                ClsNegEDI objBraraNor = new ClsNegEDI();
                objBraraNor.Comprobante = this.Comprobante;
                objBraraNor.Conceptos = this.Conceptos;
                objBraraNor.Emisor = this.Emisor;
                objBraraNor.Impuestos = this.Impuestos;
                objBraraNor.Receptor = this.Receptor;
                objBraraNor.LstCompNomina.AddRange(this.LstCompNomina);
                if (this.ObjCompNomina != null && this.ObjCompNomina.ObjNegDetNomina != null)
                    objBraraNor.ComplementoNomina(this.ObjCompNomina);
                objBraraNor.CompImplocal = this.ObjImpLocal;
                objBraraNor.Generar(strRutaPFX, strLlave, strRutaCerPEM, strRutaXMLLocal, strRutaXSLT, strUsuario, strPassword,strServidorRemoto,true);

                _MsgError = objBraraNor.MsgError;
                _Timbrado = objBraraNor.Timbrado;

                // The QR image is best effort. Any failure here, including a missing emisor or
                // receptor, is swallowed, and the stamping result is still returned as a success.
                try
                {
                    if (_MsgError == "")
                    {
                        ClsNegCBBGenerar objQrCode = new ClsNegCBBGenerar();

                        // Uses the UUDI value from the stamping response to build the image saved
                        // at strRutaImagen.
                        objQrCode.GenerarCBBAccess(_Emisor.RFC, _Receptor.RFC, _Comprobante.total, _Timbrado.UUDI, strRutaImagen);
                    }
                }
                catch
                {
                }
            }
            
            return _MsgError;
        }
        #endregion

    }
}

/*
 * Collects the parts of one electronic invoice step by step, then builds its XML, seals it and
 * optionally sends it out for stamping; it can also cancel an invoice that was already stamped.
 * Callers first load the comprobante, emisor, receptor, concepts and taxes, attach any complements
 * or addenda, and then call Generar or one of the GenerarStream overloads. Every step shares a
 * single error string, _MsgError. Each loader and each generation stage does its work only while
 * that string is empty, so after a failure the later steps are skipped and the failing step's
 * message is left for the caller to read. Generation runs validation, XML creation, sealing and
 * stamping in that order, and each stage passes its stream to the next.
 */
using System;
using System.IO;
using System.Web;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Diagnostics;

namespace JalveNo
{
    /// <summary>
    /// An instance holds the state of a single invoice. The loaded parts, the seal values and the
    /// error string all persist across calls. Loading a second invoice on the same instance
    /// therefore keeps what the first one left behind, such as concepts already added to the list.
    /// </summary>
    public class ClsNegEDI
    {
         #region Miembros

        /// <summary>
        /// Created up front so ComplementoNomina can append without a null check. Each successful
        /// call adds one entry.
        /// </summary>
        List<ClsNegCompNomina> _lstCompNomina = new List<ClsNegCompNomina>();
        /// <summary>
        /// Assigned only when ClsNegComprobante.Carga returns an empty message, and set to null
        /// when a load fails. While it is null, every complement and addenda method refuses with an
        /// error.
        /// </summary>
        private ClsNegComprobante _Comprobante;
        /// <summary>
        /// Built by EmisorCfd. The fiscal address, expedition address and regime methods extend
        /// this same object and set it to null if they fail, so a failure in any one of them loses
        /// the whole emisor.
        /// </summary>
        private ClsNegEmisor _Emisor;
        private ClsNegReceptor _Receptor;
        /// <summary>
        /// Null until the first concept is accepted. One rejected concept replaces the list with
        /// null, which discards every concept added before it.
        /// </summary>
        private List<ClsNegConceptos> _Conceptos;
        /// <summary>
        /// Created by whichever tax method runs first. Totals, retentions and transfers can
        /// therefore be loaded in any order into the same object.
        /// </summary>
        private ClsNegImpuestos _Impuestos;
        private ClsNegEDICompDet _CompDetallista;
        private ClsNegEDICompImplocal _CompImplocal;
        private ClsNegCompNomina _objCompNomina;
        /// <summary>
        /// Holds the most recently attached payroll 1.2 complement, while _LstCompNomina12 keeps
        /// every one that was attached.
        /// </summary>
        ClsNegComplementoNomina12 _ObjCompNomina12;
        private ClsNegAddTalvatec _AddTalvatec;
        private ClsNegRespuesta _Timbrado;
        /// <summary>
        /// Unlike most complement fields, this one and _CompINE start as new objects. Their
        /// properties return a non-null object even when the complement was never attached.
        /// </summary>
        private ClsNegComercioExterior _CompComercioExterior = new ClsNegComercioExterior();
        clsNegComplementoINE _CompINE = new clsNegComplementoINE();
        /// <summary>
        /// Empty means no step has failed yet. The loaders and generation stages check it first and
        /// do nothing once it holds text.
        /// </summary>
        private string _MsgError = "";
        List<ClsNegComplementoNomina12> _LstCompNomina12 = new List<ClsNegComplementoNomina12>();
        private string _Respuesta = "";
        /// <summary>
        /// Filled by Sellado from the sealer's output. After generation it remains readable through
        /// the CadenaOriginal property.
        /// </summary>
        private string _CadenaOriginal = "";
        /// <summary>
        /// These three fields hold the certificate, the certificate number and the seal from the
        /// last sealing. They are copied into the stamp response once stamping succeeds.
        /// </summary>
        private string _Certificado;
        private string _NoCertificado;
        private string _Sello;

        #endregion

        #region Constructor

        #endregion

        #region Métodos

        public ClsNegComplementoNomina12 ObjCompNomina12
        {
            get { return _ObjCompNomina12; }
            set { _ObjCompNomina12 = value; }
        }
        public List<ClsNegComplementoNomina12> LstCompNomina12
        {
            get { return this._LstCompNomina12; }
            set { _LstCompNomina12 = value; }
        }
        /// <summary>
        /// Exposes the live list, so entries added or removed through it bypass the comprobante
        /// check that ComplementoNomina applies.
        /// </summary>
        public List<ClsNegCompNomina> LstCompNomina
        {
            get { return this._lstCompNomina; }
            set { _lstCompNomina = value; }
        }
        public clsNegComplementoINE CompINE
        {
            get { return _CompINE; }
            set { _CompINE = value; }
        }
        public ClsNegComercioExterior CompComercioExterior
        {
            get { return _CompComercioExterior; }
            set { _CompComercioExterior = value; }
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
        internal ClsNegEDICompDet CompDetallista
        {
            get { return _CompDetallista; }
            set { _CompDetallista = value; }
        }
        public ClsNegEDICompImplocal CompImplocal
        {
            get { return _CompImplocal; }
            set { _CompImplocal = value; }
        }
        internal ClsNegAddTalvatec AddTalvatec
        {
            get { return _AddTalvatec; }
            set { _AddTalvatec = value; }
        }
        internal ClsNegComprobante Comprobante
        {
            get { return _Comprobante; }
            set { _Comprobante = value; }
        }
        /// <summary>
        /// Read-only. Only Timbrar assigns it, and it clears the value before each stamping
        /// attempt. If generation stops before that stage, the value from an earlier run stays.
        /// </summary>
        public ClsNegRespuesta Timbrado
        {
            get { return _Timbrado; }
        }
        /// <summary>
        /// This is the same text the loader methods return. Read it after Generar, which returns
        /// nothing, and after GenerarStream, whose stream can be non-null even when a step failed.
        /// </summary>
        public string MsgError
        {
            get
            {
                return _MsgError;
            }
        }
        public string Respuesta
        {
            get { return _Respuesta; }
        }
        /// <summary>
        /// Overwritten by each sealing, so a value set here before generation does not survive it.
        /// </summary>
        public string CadenaOriginal
        {
            get { return _CadenaOriginal; }
            set { _CadenaOriginal = value; }
        }


        /// <summary>
        /// Carga los valores del comprobante -Obligatorio
        /// </summary>
        /// <param name="strSerie">Serie del comprobante</param>
        /// <param name="strFolio">Folio del comprobante</param>
        /// <param name="dtpFecha">Fecha de expedicón del comprobante</param>
        /// <param name="strFormaDePago">Forma de pago del comprobante en texto</param>
        /// <param name="strCondicionesDePago">Condiciones de pago, texto libre</param>
        /// <param name="dcmSubTotal">SubTotal del comprobante</param>
        /// <param name="dcmDescuento">Descuento aplicado sobre el subtotal</param>
        /// <param name="strMotivoDescuento">Movito del descuento</param>
        /// <param name="strTipoCambio">Tipo de cambio</param>
        /// <param name="strMoneda">Tipo de moneda</param>
        /// <param name="dcmTotal">Total del comprobante</param>
        /// <param name="strMetodoDePago">Método de pago del comprobante en texto</param>
        /// <param name="enumTipoDeComprobante">Tipo de comprobante</param>
        /// <param name="LugarExpedicion">Lugar donde fueron expedidos los productos del comprobante en codigo postal</param>
        /// <param name="NumCtaPago">Número de la cuenta desde de donde se hizo el pago</param>
        public string comprobantecfd(long lngNoAprobacion, int intAnoAprobacion, string strSerie, string strFolio, DateTime dtpFecha, string strFormaDePago, string strCondicionesDePago, decimal dcmSubTotal, decimal dcmDescuento, string strMotivoDescuento, string strTipoCambio, string strMoneda, decimal dcmTotal, string strMetodoDePago, TipoDeComprobante enumTipoDeComprobante, string LugarExpedicion, string NumCtaPago, string FolioFiscalOrig, string SerieFolioFiscalOrig, DateTime FechaFolioFiscalOrig, decimal MontoFolioFiscalOrig)
        {
            // A new comprobante object is built on every call. A successful reload replaces the
            // earlier comprobante, while a failed reload leaves _Comprobante null and sets the
            // message.
            if (this._MsgError == "")
            {
                ClsNegComprobante objComprobante = new ClsNegComprobante();
                // Carga validates the values and reports a problem as a non-empty message instead
                // of throwing. That message becomes this instance's error.
                _MsgError = objComprobante.Carga(strSerie,strFolio, dtpFecha, strFormaDePago, strCondicionesDePago, dcmSubTotal, dcmDescuento, strMotivoDescuento, strTipoCambio, strMoneda, dcmTotal, strMetodoDePago, enumTipoDeComprobante, LugarExpedicion, NumCtaPago, FolioFiscalOrig, SerieFolioFiscalOrig, FechaFolioFiscalOrig, MontoFolioFiscalOrig);
                if (_MsgError == "")
                    _Comprobante = objComprobante;
                else
                    _Comprobante = null;
            }
            return MsgError;
        }
        /// <summary>
        /// Carga los valores del emisor -Obligatorio
        /// </summary>
        /// <param name="strRfc">RFC del emisor</param>
        /// <param name="strNombre">Razon Social del emisor</param>
        public string EmisorCfd(string strRfc, string strNombre)
        {
                _Emisor = new ClsNegEmisor();
                if (_MsgError == "")
                {
                    // The emisor must be loaded before its addresses or regime, because those
                    // methods require a non-null _Emisor.
                    _MsgError = _Emisor.Carga(strRfc, strNombre);
                    if (_MsgError != "")
                        _Emisor = null;
                }
            return MsgError;
        }
        /// <summary>
        /// Carga los valores del domicilio fiscal del emisor
        /// </summary>
        /// <param name="strCalle">Calle de la ubicación del Emisor</param>
        /// <param name="strNoExterior">No exterior</param>
        /// <param name="strNoInterior">No interior</param>
        /// <param name="strColonia">Colonia</param>
        /// <param name="strLocalidad">Localidad</param>
        /// <param name="strReferencia">Referencia</param>
        /// <param name="strMunicipio">Municipio</param>
        /// <param name="strEstado">Estado</param>
        /// <param name="strPais">Pais</param>
        /// <param name="strCodigoPostal">Código postal</param>
        public string EmisorDomicilioFiscalCfd(string strCalle, string strNoExterior, string strNoInterior, string strColonia, string strLocalidad, string strReferencia, string strMunicipio, string strEstado, string strPais, string strCodigoPostal)
        {
            if (_MsgError == "")
            {
                // Requires that EmisorCfd succeeded. Without it, this method sets an error instead
                // of creating the emisor, and that error also blocks every later step.
                if(_Emisor!=null)
                {
                    _MsgError = _Emisor.CargaDomicilioFiscal(strCalle, strNoExterior, strNoInterior, strColonia, strLocalidad, strReferencia, strMunicipio, strEstado, strPais, strCodigoPostal);
                    // A rejected address discards the whole emisor object, including its name and
                    // RFC, not just the address.
                    if (_MsgError != "")
                        _Emisor = null;
                }
                else
                    _MsgError = "El objeto Emisor no existe";
            }
            return MsgError;
        }
        /// <summary>
        /// Carga los valores del Domicilio donde se expide el Comprobante
        /// </summary>
        public string EmisorDomicilioExpedidoEn(string strCalle, string strNoExterior, string strNoInterior, string strColonia, string strLocalidad, string strReferencia, string strMunicipio, string strEstado, string strPais, string strCodigoPostal)
        {
            if (_MsgError == "")
            {
                if (_Emisor != null)
                {
                    // Follows the same rules as the fiscal address: it needs an existing emisor
                    // and drops it on failure.
                    _MsgError = _Emisor.CargaDomicilioExpedidoEn(strCalle, strNoExterior, strNoInterior, strColonia, strLocalidad, strReferencia, strMunicipio, strEstado, strPais, strCodigoPostal);
                    if (_MsgError != "")
                        _Emisor = null;
                }
                else
                    _MsgError = "El objeto Emisor no existe";
            }
            return MsgError;
        }
        /// <summary>
        /// Carga el regimen fiscal del emisor.
        /// </summary>
        public string EmisorRegimen(string _strRegimen)
        {
            if (_MsgError == "")
            {
                if (_Emisor != null)
                {
                    // A rejected regime also drops the emisor loaded so far.
                    _MsgError = _Emisor.CargaRegimen(_strRegimen);
                    if (_MsgError != "") _Emisor = null;
                }
                else _MsgError = "El objeto Emisor no existe";
            }
            return MsgError;
        }

        /// <summary>
        /// Carga los valores del Receptor
        /// </summary>
        public string ReceptorCfd(string strRFC, string strNombre)
        {
            if (_MsgError == "")
            {
                // Each call replaces the receptor with a new object, which drops any address
                // loaded on the previous one. The address therefore has to be loaded after this
                // call.
                this._Receptor = new ClsNegReceptor();
                _MsgError = _Receptor.Cargar(strRFC, strNombre);
                if (_MsgError != "")
                    _Receptor = null;
            }
            return MsgError;
        }
        /// <summary>
        /// Carga los datos de el domicilio del receptor
        /// </summary>
        /// <param name="strCalle">Calle del domicilios</param>
        /// <param name="strNoExterior">No exterior</param>
        /// <param name="strNoInterior">No Interior</param>
        /// <param name="strColonia">Colonia</param>
        /// <param name="strLocalidad">Localidad</param>
        /// <param name="strReferencia">Referencia</param>
        /// <param name="strMunicipio">Municipio</param>
        /// <param name="strEstado">Estado</param>
        /// <param name="strPais">Pais</param>
        /// <param name="strCodigoPostal">Código Postal</param>
        public string ReceptorDomicilioFiscalCfd(string strCalle, string strNoExterior, string strNoInterior, string strColonia, string strLocalidad, string strReferencia, string strMunicipio, string strEstado, string strPais, string strCodigoPostal)
        {
            if (_MsgError == "")
            {
                // Requires that ReceptorCfd succeeded first.
                if (_Receptor != null)
                {
                    _MsgError = _Receptor.CargaDomicilioFiscal(strCalle, strNoExterior, strNoInterior, strColonia, strLocalidad, strReferencia, strMunicipio, strEstado, strPais, strCodigoPostal);
                    if (_MsgError != "")
                        _Receptor = null;
                }
                else
                    _MsgError = "El Objeto receptor no existe";
            }

            return MsgError;
        }
        /// <summary>
        /// Carga los datos de los conceptos.
        /// </summary>
        /// <param name="dcmCantidad">Cantidad</param>
        /// <param name="strUnidad">Unidad</param>
        /// <param name="strNoIdentificacion">N° Identificación</param>
        /// <param name="strDescripcion">Descripción</param>
        /// <param name="dcmValorUnitario">Valor Unitario</param>
        /// <param name="dcmImporte">Importe</param>
        public string ConceptosCfd(decimal dcmCantidad, string strUnidad, string strNoIdentificacion, string strDescripcion, decimal dcmValorUnitario, decimal dcmImporte)
        {
            // When no property-account number is given, the concept is loaded with null in its
            // place.
            return ConceptosCfdInterno(dcmCantidad, strUnidad, strNoIdentificacion, strDescripcion, dcmValorUnitario, dcmImporte, null);
        }
        public string ConceptosCfd(decimal dcmCantidad, string strUnidad, string strNoIdentificacion, string strDescripcion, decimal dcmValorUnitario, decimal dcmImporte, string strNumCuentaPredial)
        {
            // Both public overloads funnel into the same private loader, so validation and list
            // handling are identical.
            return ConceptosCfdInterno(dcmCantidad, strUnidad, strNoIdentificacion, strDescripcion, dcmValorUnitario, dcmImporte, strNumCuentaPredial);                
        }
        private string ConceptosCfdInterno(decimal dcmCantidad, string strUnidad, string strNoIdentificacion, string strDescripcion, decimal dcmValorUnitario, decimal dcmImporte, string strNumCuentaPredial)
        {
            if (_MsgError == "")
            {
                ClsNegConceptos objConceptos = new ClsNegConceptos();
                _MsgError = objConceptos.Cargar(dcmCantidad, strUnidad, strNoIdentificacion, strDescripcion, dcmValorUnitario, dcmImporte,strNumCuentaPredial);
                // Accepted concepts accumulate in call order. For example, three successful calls
                // leave three entries, and a failing fourth call leaves the list null.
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
        /// Carga la configuración del impuesto.
        /// </summary>
        /// <param name="dcmTotalImpuestosRetenidos">Total de los impuestoso retenidos</param>
        /// <param name="dcmTotalImpuerstosTrasladados">Total de losm impuestos trasladados</param>
        public string ImpuestosCfd(decimal dcmTotalImpuestosRetenidos, decimal dcmTotalImpuerstosTrasladados)
        {
            // Tests the MsgError property, which returns the same field that the other loaders
            // test directly.
            if (MsgError == "")
            {
                if (_Impuestos == null)
                    _Impuestos = new ClsNegImpuestos();
                _MsgError = _Impuestos.Cargar(dcmTotalImpuestosRetenidos, dcmTotalImpuerstosTrasladados);
                // On failure the whole tax object is dropped, including any retentions and
                // transfers that were added earlier.
                if (_MsgError != "")
                    _Impuestos = null;
            }
            return MsgError;
        }
        /// <summary>
        /// Agrega los parametros de configuración de los impuestos retenidos
        /// </summary>
        /// <param name="dcmImporte">Importe de los impuestos retenidos</param>
        /// <param name="enumTipoImpuestoRetenciones">Tipo de impuesto rentenido</param>
        public string ImpuestosRetencionesCfd(decimal dcmImporte, TipoImpuestoRetenciones enumTipoImpuestoRetenciones)
        {
            if (_MsgError == "")
            {
                if (_Impuestos == null)
                    _Impuestos = new ClsNegImpuestos();
                // Each retention is added to the shared tax object. A rejection drops that object
                // together with the totals and transfers already loaded.
                _MsgError = _Impuestos.AgregarRetenciones(dcmImporte, enumTipoImpuestoRetenciones);
                if (_MsgError != "")
                    _Impuestos = null;
            }
            return MsgError;
        }
        /// <summary>
        /// Agrega los parámetros de configuración de los traslados.
        /// </summary>
        /// <param name="dcmImporte">Importe del traslado</param>
        /// <param name="dcmTasa">Tasa</param>
        /// <param name="enumTipoImpuestoTraslado">Tipo de impuesto</param>
        public string ImpuestosTrasladoCfd(decimal dcmImporte, decimal dcmTasa, TipoImpuestoTraslado enumTipoImpuestoTraslado)
        {
            if (_MsgError == "")
            {
                if (_Impuestos == null)
                    _Impuestos = new ClsNegImpuestos();
                // Transfers follow the same rule as retentions: a rejected one discards the entire
                // tax object.
                _MsgError = _Impuestos.AgregarTraslado(dcmImporte, dcmTasa, enumTipoImpuestoTraslado);
                if (_MsgError != "")
                    _Impuestos = null;
            }
            return MsgError;
        }
        /// <summary>
        /// Asocia el complemento detallista
        /// </summary>
        public string ClomplementoDetallistaCfd(ClsNegEDICompDet compDetallista)
        {
            if (_MsgError == "")
            {
                // Attaching only checks that a comprobante was loaded. The complement itself is
                // stored without validation, and a later call replaces it.
                if (_Comprobante != null)
                {
                    _CompDetallista = compDetallista;
                }
                else
                    _MsgError = "El objeto padre comprobante no existe";
            }

            return MsgError;
        }

        /// <summary>
        /// This overload shares the name but attaches the local-taxes complement. The argument type
        /// selects which overload runs.
        /// </summary>
        public string ClomplementoDetallistaCfd(ClsNegEDICompImplocal objCompImplocal)
        {
            if (_MsgError == "")
            {
                if (_Comprobante != null)
                {
                    _CompImplocal = objCompImplocal;
                }
                else
                    _MsgError = "El objeto padre comprobante no existe";
            }

            return MsgError;
        }

        public string ComplementoNomina(ClsNegCompNomina objCompNom)
        {
            if (_MsgError == "")
            {
                // Both the single field and the list are updated. After two calls, ObjCompNomina
                // is the second complement and LstCompNomina holds both.
                if (_Comprobante != null)
                {
                    _objCompNomina = objCompNom;
                    _lstCompNomina.Add(objCompNom);
                }
                else
                    _MsgError = "El objeto padre comprobante no existe";
            }

            return MsgError;
        }
        public string ComplementoNomina12(ClsNegComplementoNomina12 objCompNom12)
        {
            if (_MsgError == "")
            {
                if (_Comprobante != null)
                {
                    // Same pattern for payroll 1.2: the field keeps the latest complement and the
                    // list keeps all of them in call order.
                    _ObjCompNomina12 = objCompNom12;
                    _LstCompNomina12.Add(objCompNom12);
                }
                else
                    _MsgError = "El objeto padre comprobante no existe";
            }

            return MsgError;
        }
        public string ComplementoComercioExterior(ClsNegComercioExterior objComercioExterior)
        {
            if (_MsgError == "")
            {
                if (_Comprobante != null)
                {
                    // Replaces the instance created when the field was initialized.
                    _CompComercioExterior = objComercioExterior;
                }
                else
                    _MsgError = "El objeto padre comprobante no existe";
            }

            return MsgError;
        }
        public string ComplementoINE(clsNegComplementoINE objINE)
        {
            if (_MsgError == "")
            {
                // Like the other complements, this one needs a loaded comprobante. Otherwise the
                // INE-specific message is set.
                if (_Comprobante != null)                
                    _CompINE = objINE;                
                else
                    _MsgError = "El objeto Padre del comlemento INE no existe";
            }
            return MsgError;
        }
        /// <summary>
        /// Asocia addenda de Talvatec
        /// </summary>
        public string AddendaTalvatec(ClsNegAddTalvatec objAddTalvatec)
        {
            if (_MsgError == "")
            {
                if (_Comprobante != null)
                {
                    // The addenda is only handed to the XML generator during stamping, in Timbrar.
                    _AddTalvatec = objAddTalvatec;
                }
                else
                    _MsgError = "El objeto padre comprobante no existe";
            }

            return MsgError;
        }
        /// <summary>
        /// Generar el XML.
        /// </summary>
        /// <param name="strRutaPFX">Ruta donde se encuentra el archivo .pfx (path)</param>
        /// <param name="strLlave">Llave del archivo .pfx</param>
        /// <param name="strRutaCerPEM">Ruta del archivo .cer (path)</param>
        /// <param name="strRutaXMLLocal">Ruta donde quieres guardar el archivo XML generado (path)</param>
        /// <param name="strRutaXSLT">Ruta del archivo .XSLT (path)</param>
        /// <param name="strUsuario">Usuario del PAC</param>
        /// <param name="strPassword">Password del PAC</param>
        /// <param name="strServidorRemoto">Servidor remoto</param>
        /// <param name="blTimbrar">Indica si se va timbrar o no</param>
        public void Generar(string strRutaPFX, string strLlave, string strRutaCerPEM, string strRutaXMLLocal, string strRutaXSLT, string strUsuario, string strPassword, string strServidorRemoto, bool blTimbrar)
        {
            // Each stage checks _MsgError itself, so the calls below run unconditionally. A
            // failure in one stage turns the later ones into pass-throughs, and nothing is written
            // to disk.
            if (_MsgError == "")
            {
                ClsGenerarXML clsGener = new ClsGenerarXML();
                // Validation returns nothing and reports only through _MsgError, which CrearXML
                // checks before building anything.
                ValidarObjeto();
                Stream stmResultado = CrearXML();
                // Sealing rebuilds the XML from this instance and replaces the stream with the
                // sealed version.
                stmResultado = Sellado(stmResultado, strRutaPFX, strLlave, strRutaCerPEM, strRutaXSLT);
                stmResultado = Timbrar(blTimbrar, strUsuario, strPassword, stmResultado, strServidorRemoto);
                if (_MsgError == "")
                {
                    // _Timbrado is null when blTimbrar is false, so in that case the sealed but
                    // unstamped XML is saved.
                    if (_Timbrado != null)
                    {
                        _Timbrado.CadenaOriginal = _CadenaOriginal;
                        _Timbrado.Certificado = _Certificado;
                        _Timbrado.NoCertificado = _NoCertificado;
                        _Timbrado.Sello = _Sello;
                        // The stamp's chain is built from pipe-delimited fields,
                        // ||1.0|uuid|dateTtime|seal|certificate number||, with the time in 24-hour
                        // form. For example, a stamp at 3:05:09 PM contributes 15:05:09. The
                        // invoice's own chain stays in this class's CadenaOriginal property.
                        _Timbrado.CadenaOriginal = "||1.0|" + _Timbrado.UUDI + "|" + _Timbrado.FechaTimbrado.ToString("yyyy-MM-dd") + "T" + _Timbrado.FechaTimbrado.ToString("HH:mm:ss") + "|" + _Timbrado.SelloCFD + "|" + _Timbrado.NoCertificadoSAT + "||";
                    }
                    // Writes the final stream to the given path and adopts the writer's message.
                    // Because Generar returns nothing, that message is the only report of a failed
                    // write.
                    clsGener.CrearXML(strRutaXMLLocal, stmResultado);
                    _MsgError = clsGener.MsgError;
                }
            }
        }
        /// <summary>
        /// Genera el XML y devuelve el stream si se desea hacer por programación.
        /// </summary>
        /// <param name="strRutaPFX">Ruta del archivo PFX del emisor</param>
        /// <param name="strLlave">Llave de desencriptacion</param>
        /// <param name="strRutaCerPEM">Ruta del certificado</param>
        /// <param name="strRutaXMLLocal">Ruta donde se guardara el XML</param>
        /// <param name="strRutaXSLT">Ruta del XSLT</param>
        /// <param name="strUsuario">Usuario del PAC</param>
        /// <param name="strPassword">Contraseña del PAC</param>
        /// <param name="strServidorRemoto">Servidor remoto</param>
        /// <param name="blTimbrar">Indica si el XML se va a timbrar o no.</param>
        public Stream GenerarStream(string strRutaPFX, string strLlave, string strRutaCerPEM, string strRutaXMLLocal, string strRutaXSLT, string strUsuario, string strPassword, string strServidorRemoto, bool blTimbrar)
        {
            // Stays null when generation stops at or before XML creation. If a later stage fails,
            // the method returns the last stream produced, so callers must check MsgError.
            Stream stmResultado = null;
            if (_MsgError == "")
            {                
                ClsGenerarXML clsGener = new ClsGenerarXML();
                ValidarObjeto();
                stmResultado = CrearXML();
                // If sealing fails, the unsealed stream from CrearXML is what moves on. Timbrar
                // then skips it and it is returned.
                stmResultado = Sellado(stmResultado, strRutaPFX, strLlave, strRutaCerPEM, strRutaXSLT);                
                stmResultado = Timbrar(blTimbrar, strUsuario, strPassword, stmResultado, strServidorRemoto);
                if (_MsgError == "")
                {
                    if (_Timbrado != null)
                    {
                        _Timbrado.CadenaOriginal = _CadenaOriginal;
                        _Timbrado.Certificado = _Certificado;
                        _Timbrado.NoCertificado = _NoCertificado;
                        _Timbrado.Sello = _Sello;
                        // The stamp's chain uses the same layout as in Generar, with the date and
                        // 24-hour time joined by T.
                        _Timbrado.CadenaOriginal = "||1.0|" + _Timbrado.UUDI + "|" + _Timbrado.FechaTimbrado.ToString("yyyy-MM-dd") + "T" + _Timbrado.FechaTimbrado.ToString("HH:mm:ss") + "|" + _Timbrado.SelloCFD + "|" + _Timbrado.NoCertificadoSAT + "||";
                    }                    
                    _MsgError = clsGener.MsgError;
                }
            }
            return stmResultado;
        }
        /// <summary>
        /// Genera el XML a partir del PFX y del certificado en bytes y devuelve el stream.
        /// </summary>
        public Stream GenerarStream(byte[] bytPFX, string strLlave, byte[] bytCerPEM, string strRutaXMLLocal, string strRutaXSLT, string strUsuario, string strPassword, string strServidorRemoto, bool blTimbrar)
        {
            Stream stmResultado = null;
            if (_MsgError == "")
            {                
                ClsGenerarXML clsGener = new ClsGenerarXML();
                ValidarObjeto();
                stmResultado = CrearXML();
                // Only the source of the key and certificate differs from the path overload: byte
                // arrays are used instead of file paths.
                stmResultado = Sellado(stmResultado, bytPFX, strLlave, bytCerPEM, strRutaXSLT);                
                stmResultado = Timbrar(blTimbrar, strUsuario, strPassword, stmResultado, strServidorRemoto);
                if (_MsgError == "")
                {
                    if (_Timbrado != null)
                    {
                        _Timbrado.CadenaOriginal = _CadenaOriginal;
                        _Timbrado.Certificado = _Certificado;
                        _Timbrado.NoCertificado = _NoCertificado;
                        _Timbrado.Sello = _Sello;
                        _Timbrado.CadenaOriginal = "||1.0|" + _Timbrado.UUDI + "|" + _Timbrado.FechaTimbrado.ToString("yyyy-MM-dd") + "T" + _Timbrado.FechaTimbrado.ToString("HH:mm:ss") + "|" + _Timbrado.SelloCFD + "|" + _Timbrado.NoCertificadoSAT + "||";
                    }                    
                    _MsgError = clsGener.MsgError;
                }
            }
            return stmResultado;
        }
        /// <summary>
        /// Verifica que los objetos Obligatorios esten correctamente llenados
        /// </summary>
        private void ValidarObjeto()
        {
            // The checks run in a fixed order, and only the first missing part sets the message.
            // For example, with both emisor and receptor missing, the message names the emisor.
            if (_Comprobante == null)
            {
                _MsgError = "El Objeto comprobante no existe";
            }

            if (_Emisor == null && _MsgError == "")
            {
                _MsgError = "El Objeto Emisor no existe";
            }

            if (_Receptor == null && _MsgError == "")
            {
                _MsgError = "El Objeto Receptor no existe";
            }

            // Taxes are mandatory, so at least one of the three tax methods must have succeeded
            // before generation.
            if (_Impuestos == null && _MsgError == "")
            {
                _MsgError = "El objeto Impuestos no existe";
            }

            if (_Conceptos == null && _MsgError == "")
            {
                _MsgError = "El objeto Concepto no existe";
            }
            else
            {
                // An empty list, which can only arrive through the internal Conceptos property,
                // also counts as missing.
                if (_Conceptos != null)
                {
                    if (_Conceptos.Count == 0)
                        _MsgError = "El objeto Concepto no existe";
                }
            }
        }
        /// <summary>
        /// Crear la estructura del XML
        /// </summary>
        private Stream CrearXML()
        {
            Stream stmResultado = null;
            if (_MsgError == "")
            {
                ClsGenerarXML clsGener = new ClsGenerarXML();
                // Passes this instance itself, so everything loaded so far becomes the generator's
                // input.
                stmResultado = clsGener.Generar(this);
                if (clsGener.MsgError != "")
                {
                    _MsgError = clsGener.MsgError;
                    // When the generator reports an error, this returns null rather than a partial
                    // stream.
                    return null;
                }
            }
            return stmResultado;
        }
        /// <summary>
        /// realiza el sellado del stream por parámetros
        /// </summary>
        /// <param name="stmResultado">El XML en Stream</param>
        /// <returns>XML sellado</returns>
        private Stream Sellado(Stream stmResultado, string strRutaPFX, string strLlave, string strRutaCerPEM, string strRutaXSLT)
        {
            if (_MsgError == "")
            {
                ClsNegSelloCFDi clsSellar = new ClsNegSelloCFDi();
                // First pass: the sealer reads the unsealed XML and the XSLT. Its CadenaOriginal,
                // Certificado, NoCertificado and Sello properties are then read back.
                clsSellar.Sellar(stmResultado, strRutaPFX, strLlave, strRutaCerPEM, strRutaXSLT);
                // These values are copied before the error check, so they are replaced even when
                // sealing fails.
                _CadenaOriginal = clsSellar.CadenaOriginal;
                _Certificado = clsSellar.Certificado;
                _NoCertificado = clsSellar.NoCertificado;
                _Sello = clsSellar.Sello;

                if (clsSellar.MsgError != "")
                    _MsgError = clsSellar.MsgError;
                else
                {
                    ClsGenerarXML clsGener = new ClsGenerarXML();
                    stmResultado = null;
                    // The sealed document is rebuilt from this instance instead of reusing the
                    // input stream. The seal, certificate number and certificate are then applied
                    // to that new stream.
                    stmResultado = clsGener.Generar(this);
                    stmResultado = clsGener.Sellado(stmResultado, clsSellar.Sello, clsSellar.NoCertificado, clsSellar.Certificado);
                    // Adopting the generator's message here is what stops Timbrar if applying the
                    // seal failed.
                    _MsgError = clsGener.MsgError;
                }
            }
            return stmResultado;
        }
        /// <summary>
        /// realiza el sellado del stream por bytes
        /// </summary>
        /// <param name="stmResultado">XML en Stream</param>
        /// <returns>XML sellado</returns>
        private Stream Sellado(Stream stmResultado, byte[] bytPFX, string strLlave, byte[] bytCerPEM, string strRutaXSLT)
        {
            if (_MsgError == "")
            {
                ClsNegSelloCFDi clsSellar = new ClsNegSelloCFDi();
                // Same two-pass sealing as the path overload, with the key and certificate
                // supplied as byte arrays.
                clsSellar.Sellar(stmResultado, bytPFX, strLlave, bytCerPEM, strRutaXSLT);
                _CadenaOriginal = clsSellar.CadenaOriginal;
                _Certificado = clsSellar.Certificado;
                _NoCertificado = clsSellar.NoCertificado;
                _Sello = clsSellar.Sello;
                if (clsSellar.MsgError != "")
                    _MsgError = clsSellar.MsgError;
                else
                {
                    ClsGenerarXML clsGener = new ClsGenerarXML();
                    stmResultado = null;
                    stmResultado = clsGener.Generar(this);
                    // The rebuilt XML receives the seal values from the byte-based sealing.
                    stmResultado = clsGener.Sellado(stmResultado, clsSellar.Sello, clsSellar.NoCertificado, clsSellar.Certificado);
                    _MsgError = clsGener.MsgError;
                }
            }
            return stmResultado;
        }
        /// <summary>
        /// Realiza el timbrado del CFDi
        /// </summary>
        /// <param name="blTimbrar">Indica si se va a timbrar o no.</param>
        /// <param name="strUsuario">Usuario del PAC</param>
        /// <param name="strPassword">Password del PAC</param>
        /// <param name="stmResultado">XML en Stream</param>
        /// <param name="strServidorRemoto">Servidor remoto</param>
        /// <returns>XML timbrado</returns>
        private Stream Timbrar(bool blTimbrar, string strUsuario, string strPassword, Stream stmResultado, string strServidorRemoto)
        {
            // Skipped when blTimbrar is false; the input stream is then returned as is and
            // _Timbrado is cleared, so no earlier stamp is reported for this invoice.
            if (_MsgError == "")
            {
                _Timbrado = null;
                if (blTimbrar)
                {
                    ClsGenerarXML clsGener = new ClsGenerarXML();
                    ClsTimbrado clsTimbrado = new ClsTimbrado();

                    // Dereferencing the emisor, receptor and comprobante relies on the earlier
                    // validation. If any of them were null, _MsgError would already be set and
                    // this block would be skipped.
                    _Timbrado = clsTimbrado.Timbrar(strUsuario, strPassword, _Emisor.RFC, _Receptor.RFC, _Comprobante.folio, stmResultado, strServidorRemoto);
                    // The stamping message is adopted even when empty. The stamp is written into
                    // the XML only when that message is empty and a response came back.
                    _MsgError = clsTimbrado.MsgError;

                    if (_MsgError == "" && _Timbrado != null)
                    {
                        //Modificación para que se pueda agregar información a la adenda de Talvatec
                        if (_AddTalvatec != null)
                            clsGener.AddTalvatec = _AddTalvatec;

                        // Adds the stamp to the sealed stream. On failure the message is kept, and
                        // the returned stream is whatever the generator gave back.
                        stmResultado = clsGener.Timbrado(_Timbrado, stmResultado);
                        _MsgError = clsGener.MsgError;
                    }
                }
            }
            return stmResultado;
        }

        private void SelloJava(string strRutaKey, string strLlave, string strRutaCer, string strRutaXML, string strRutaCFD)
        {
            Process prc;
            string strHTML;
            string strResultado;
            string strMensaje;

            if (MsgError == "")
            {
                prc = new Process();
                strHTML = String.Empty;
                strResultado= String.Empty;
                strMensaje = String.Empty;

                try
                {
                    ClbUtiTorreNia.ClsUtiFolders objUtilerias = new ClbUtiTorreNia.ClsUtiFolders();
                    String ubica = strRutaCFD;

                    if (objUtilerias.Existe(ubica))
                    {
                        ubica += "\\cfdiws.jar";
                        if (objUtilerias.ExisteArchivo(ubica))
                        {
                            prc.StartInfo = new System.Diagnostics.ProcessStartInfo();
                            prc.StartInfo.FileName = "java";

                            String argumento = (strRutaXML + "|" + strRutaKey + "|" + strLlave + "|" + strRutaCer + "|" + strRutaXML).Replace("\"", "\\\"");
                            String comando = "-jar \"" + ubica + "\" \"" + argumento + "\"";
                            prc.StartInfo.Arguments = comando;
                            prc.StartInfo.Verb = "runas";
                            prc.StartInfo.CreateNoWindow = true;
                            prc.StartInfo.UseShellExecute = false;
                            prc.StartInfo.RedirectStandardOutput = true;
                            prc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                            prc.Start();
                            string retorno = prc.StandardOutput.ReadToEnd();
                            prc.WaitForExit();
                            int estatus = prc.ExitCode;
                            _Respuesta = retorno;
                        }
                        else
                            _MsgError = "|2|No Existe el archivo jar";
                    }
                    else
                        _MsgError = "|2|No Existe la ruta para el archivo jar";
                }
                catch (Exception ex)
                {
                    _MsgError = ex.Message;
                }
            }
        }

        #region Métodos Cancelación

        /// <summary>
        /// Cancellation does not depend on any invoice loaded into this instance and does not check
        /// MsgError first. It returns null when the provider refused it or an exception was
        /// thrown, and the provider's MsgError is copied back, which replaces any earlier message.
        /// </summary>
        public ClsNegRespuesta CancelaCFdi(string strUsuario, string strPassword, Stream stmPfx, string strPfxPasword, string strRFCEmisor, string strUUID, string strServidorRemoto)
        {
            ClsNegRespuesta resultado = null;
            try
            {
                ClsTimbrado clsTimbrado = new ClsTimbrado();
                resultado = clsTimbrado.CancelaCFdi(strUsuario, strPassword, stmPfx, strPfxPasword, strRFCEmisor, strUUID, strServidorRemoto);    
                // The message is copied even when empty. A successful cancellation therefore
                // clears a message left by an earlier failed step, which lets the loaders on this
                // instance run again.
                _MsgError = clsTimbrado.MsgError;
            }
            catch (Exception ex)
            {
                _MsgError = ex.Message;
            }
            return resultado;
        }
        /// <summary>
        /// Same as the stream overload, except the certificate is read from a path.
        /// </summary>
        public ClsNegRespuesta CancelaCFdi(string strUsuario, string strPassword, string strRuta, string strPfxPasword, string strRFCEmisor, string strUUID, string strServidorRemoto)
        {
            ClsNegRespuesta resultado = null;
            try
            {
                ClsTimbrado clsTimbrado = new ClsTimbrado();
                resultado = clsTimbrado.CancelaCFdi(strUsuario, strPassword, strRuta, strPfxPasword, strRFCEmisor, strUUID, strServidorRemoto);
                // Message handling is identical to the stream overload, including clearing an
                // earlier message on success.
                _MsgError = clsTimbrado.MsgError;
            }
            catch (Exception ex)
            {
                _MsgError = ex.Message;
            }
            return resultado;
        }
        #endregion
        #endregion

    }
}

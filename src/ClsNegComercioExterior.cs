using System.Data.SqlClient;

namespace JalveNo
{
    /// <summary>
    /// Groups the parts of the foreign trade complement. Each part stays null until its loader
    /// succeeds, and a failed load sets it back to null, so a non-null part has passed validation.
    /// </summary>
    public class ClsNegComercioExterior
    {
        /// <summary>
        /// None of these are created by the constructor, so a caller must check for null before
        /// reading them.
        /// </summary>
        private ClsNegCompCExt _objNegCompCExt;
        private ClsNegCompCExtEmisor _objNegCompCExtEmisor;
        private ClsNegCompCExtReceptor _objNegCompCExtReceptor;
        private ClsNegCompCExtDestinatario _objNegCompCExtDestinatario;
        private ClsNegCompCExtMercancias _objNegCompCExtMercancias;
        
        /// <summary>
        /// Shared by all loaders. Several of them return it without resetting it, so it can still
        /// carry an earlier call's message.
        /// </summary>
        public string Msg = "";

        //Características complementario comercio exterior
        public ClsNegCompCExt ObjNegCompCExt
        {
            get { return _objNegCompCExt; }
            set { _objNegCompCExt = value; }
        }//_objNegCompCExt
        //Características del comercio extero del emisor
        public ClsNegCompCExtEmisor ObjNegCompCExtEmisor
        {
            get { return _objNegCompCExtEmisor; }
            set { _objNegCompCExtEmisor = value; }
        }//ObjNegCompCExtEmisor

        /// <summary>
        /// Null until CargarReceptor succeeds.
        /// </summary>
        public ClsNegCompCExtReceptor ObjNegCompCExtReceptor
        {
            get { return _objNegCompCExtReceptor; }
            set { _objNegCompCExtReceptor = value; }
        }//_objNegCompCExtReceptor
        //Características de los destinatarios del CFD
        public ClsNegCompCExtDestinatario ObjNegCompCExtDestinatario
        {
            get { return _objNegCompCExtDestinatario; }
            set { _objNegCompCExtDestinatario = value; }
        }//ObjNegCompCExtDestinatario

        //Mercancias del comercio exterior
        public ClsNegCompCExtMercancias ObjNegCompCExtMercancias
        {
            get { return _objNegCompCExtMercancias; }
            set { _objNegCompCExtMercancias = value; }
        }//_objClsNegCompCExtMercancia



        /// <summary>
        /// Asignación de las características del complemento de comercio exterior
        /// </summary>
        /// <param name="strTipoOperacion">"Requerido
        /// Atributo requerido para precisar el tipo de operación al amparo del comercio exterior
        /// realizado con el comprobante de tipo ingreso (por ejempo una exportación temporal, una 
        /// maquila, etc.).</param>
        /// <param name="strClaveDePedimento">"Requerido
        /// Atributo requerido para expresar la clave que identifica el destino aduanal de la
        /// mercancía objeto de comercio exterior"</param>
        /// <param name="strCertificadoOrigen">"Requerido
        /// Atributo requerido para expresar la mercancía de la factura es elegible para recibir un 
        /// tratado Atributo requerido para expresar la mercancía de la factura es elegible para recibir un 
        /// tratado" preferencial.</param>
        /// <param name="strNumCertificadoOrigen">
        /// "Opcional
        /// Atributo opcional para expresar el número de certificado de origen para efecto de 
        /// acreditar a la mercancía como elegible para obtener trato preferencial aplicable 
        /// conforme a lo pactado en los acuerdos comerciales suscritos por el país."</param>
        /// <param name="strNumeroExportadorConfiable">
        /// "Opcional
        /// Atributo opcional para expresar el NumeroExportadorConfiable al amparo del
        /// cual se expide la factura (principalmente, cuando el destino sea la ALADI)"</param>
        /// <param name="strIncoterm">
        /// "Requerido 
        /// Atributo requerido para expresar el termino de comercio internacional (International
        /// Commercial Term) en idioma ingles, el cual establece las condiciones de la 
        /// operación."</param>
        /// <param name="strSubdivision">
        /// "Opcional 
        /// Atributo opcional para incluir la segmentación de la  mercancía según se requiera para 
        /// efecto de cumplir con las regulaciones del comercio exterior."</param>
        /// <param name="strObservaciones">
        /// "Opcional 
        /// Atributo opcional para expresar información operativa aplicable al amparo de las
        /// regulaciones aduanales del país."</param>
        /// <param name="dcmTipoCambioUSD">
        /// "Opcional 
        /// Atributo opcional para expresar la cantidad de pesos entre la cantidad de dólares" 
        /// </param>
        /// <param name="dcmTotalUSD">
        /// "Opcional 
        /// Atributo opcional para expresar el TotalUSD entre el IVA (considere únicamente los
        /// complementos que sean aplicables para la expedición del comprobante fiscal digital, por 
        /// ejemplo el de los CDNs o leyendas de relevancia fiscal)" 
        /// </param>
        /// <returns></returns>
        public string Cargar(
            string strTipoOperacion,
            string strClaveDePedimento,
            string strCertificadoOrigen,
            string strNumCertificadoOrigen,
            string strNumeroExportadorConfiable,
            string strIncoterm,
            string strSubdivision,
            string strObservaciones,
            decimal dcmTipoCambioUSD,
            decimal dcmTotalUSD
            )
        {
            // A fresh instance on every call, so a retry never mixes values with a previous
            // attempt. On failure the earlier complement is lost as well, not restored.
            _objNegCompCExt = new ClsNegCompCExt();
            Msg = _objNegCompCExt.Cargar(
                strTipoOperacion,
                strClaveDePedimento,
                strCertificadoOrigen,
                strNumCertificadoOrigen,
                strNumeroExportadorConfiable,
                strIncoterm,
                strSubdivision,
                strObservaciones,
                dcmTipoCambioUSD,
                dcmTotalUSD
                );

            if (Msg != "") _objNegCompCExt = null;
            return Msg;

        }//Cargar



        //Características del emisor del comercio exterior
        public string  CargarEmisor(string strCurp)
        {
            Msg = "";
            // An empty CURP loads nothing and returns empty, leaving any emisor from an earlier
            // call in place.
            if (strCurp != "")
            {
                _objNegCompCExtEmisor = new ClsNegCompCExtEmisor();
                Msg = _objNegCompCExtEmisor.Cargar(strCurp);

                if (Msg != "") _objNegCompCExtEmisor = null;
            }//if
            return Msg;
        }//CargarEmisor


        //Datos del receptor para exportación
        public string CargarReceptor(string strCurp, string strNumRegIdTrib)
        {

            // Always replaces the receptor, even when both values are empty; validation is left to
            // ClsNegCompCExtReceptor.
            _objNegCompCExtReceptor = new ClsNegCompCExtReceptor();
            Msg = _objNegCompCExtReceptor.Cargar(strCurp, strNumRegIdTrib);

            if (Msg != "") _objNegCompCExtReceptor = null;

            return Msg;
        }//CargarReceptor


        //Carga los datos del destinatario 
        public string CargarDestinatario(string strNumRegIdTrib, string strRFC, string strCurp, string strNombre)
        {
           
            // Runs only when at least one of the four values is given. With all four empty nothing
            // is loaded and Msg is returned as it stood.
            if (strNumRegIdTrib != "" || strRFC != "" || strCurp != "" || strNombre != "")
            {
                _objNegCompCExtDestinatario = new ClsNegCompCExtDestinatario();
                Msg = _objNegCompCExtDestinatario.Cargar(strNumRegIdTrib, strRFC, strCurp, strNombre);

                if (Msg != "") _objNegCompCExtDestinatario = null;

            }//if
            return Msg;

        }//CargarDestinatario


        /// <summary>
        /// Carga el domicilio del destinatario
        /// </summary>
        /// <param name="strCalle">"Requerido
        /// Atributo requerido para expresar la avenida, calle, camino o carretera donde se
        /// de la localización del inmueble (domicilio)"</param>
        /// <param name="strNumeroExterior">"Requerido
        /// Atributo requerido para expresar el número particular de la casa en el
        /// domicilio donde se da la localización  o ubicación del inmueble"</param>
        /// <param name="strNumeroInterior">"Opcional
        /// Atributo opcional para expresar información adicional para especificar la ubicación exacta del inmueble
        /// cuando calle y número exterior no sean indicadores  suficientes"</param>
        /// <param name="strColonia">"
        /// Opcional
        /// Atributo opcional para expresar la colonia en donde se ubica el inmueble.
        /// El dato registrado debe de corresponder al catalogo del SAT"</param>
        /// <param name="strLocalidad">"Opcional
        /// Atributo opcional para expresar la Clave de la Localidadd en donde se ubica el domicilio .
        /// El dato registrado debe de corresponder al catalogo SAT"</param>
        /// <param name="strReferencia">"
        /// Opcional
        /// Atributo opcional para expresar la Referencia en donde se
        /// ubica el domicilio. El dato registrado debe de
        /// corresponder al catalogo del SAT"</param>
        /// <param name="strMunicipio">"Requerido
        /// Atributo requerido para expresar el Municipio en donde se ubica el emisor"</param>
        /// <param name="strEstado">"Requerido
        /// Atributo requerido para expresar el Estado en donde se ubica el emisor"</param>
        /// <param name="strPais">"Requerido
        /// Atributo requerido para expresar el País en donde se ubica el emisor"</param>
        /// <param name="strCodigoPostal">"Requerido
        /// Atributo requerido para expresar el Código Postal en donde se ubica el emisor"</param>
        /// <returns></returns>
        public string CargarDomicilio(string strCalle, string strNumeroExterior, string strNumeroInterior, string strColonia,
            string strLocalidad, string strReferencia, string strMunicipio, string strEstado, string strPais, string strCodigoPostal)
        {

            // The address belongs to the destinatario, so CargarDestinatario must succeed first;
            // without one, nothing is loaded and Msg is returned unchanged. A failed address
            // discards the whole destinatario, not just its address.
            if(_objNegCompCExtDestinatario != null)
            {
                Msg = _objNegCompCExtDestinatario.CargarDomicilio(strCalle, strNumeroExterior,strNumeroInterior,strColonia, 
                    strLocalidad, strReferencia, strMunicipio, strEstado, strPais, strCodigoPostal);

                if (Msg != "") _objNegCompCExtDestinatario = null;

            }//if
            return Msg;

        }//CargarDomicilio



        //Carga las mercancias que se están exportando
        public string AgregarMercancia(string strNoIdentificacion, string strFraccionArancelaria, decimal dcmCantidadAduana,
            string strUnidadAduana, decimal dcmValorUnitarioAduana, decimal dcmValorDolares)
        {

            // Created on first use and kept across calls, so goods accumulate. A failed item does
            // not discard the items already added.
            if(_objNegCompCExtMercancias == null) _objNegCompCExtMercancias = new ClsNegCompCExtMercancias();
            Msg = _objNegCompCExtMercancias.CargarListaMercancia(strNoIdentificacion, strFraccionArancelaria, dcmCantidadAduana,
                strUnidadAduana, dcmValorUnitarioAduana, dcmValorDolares);
            
            return Msg;

        }//AgregarMercancia



        //Carga las descripciones específicas de la mercancia que se exporta
        public string AgregarDescEspecificas( string strMarca, string strModelo, string strSubModelo, string strNumeroSerie)
        {
            
            // Needs at least one prior AgregarMercancia. Before that, nothing is loaded and Msg is
            // returned unchanged.
            if (_objNegCompCExtMercancias != null)
            {
                Msg = _objNegCompCExtMercancias.CargarListaDescEspecificas( strMarca, strModelo, strSubModelo, strNumeroSerie);
            }//if
            return Msg;

        }//AgregarDescEspecificas
    }//ClsNegComercioExterior
}//namespace

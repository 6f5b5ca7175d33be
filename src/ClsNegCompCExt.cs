using System;
using System.Data.SqlClient;

namespace JalveNo
{
    /// <summary>
    /// Validated values of the foreign trade complement. Cargar checks fields in a fixed order and
    /// stops at the first error. Fields assigned before that error keep their new values, so after
    /// a failure the object mixes new and old data.
    /// </summary>
    public class ClsNegCompCExt
    {
        #region variables Miembro
        /// <summary>
        /// Stays "1.0" unless a caller sets Version; Cargar never changes it.
        /// </summary>
        private string _Version = "1.0";
        /// <summary>
        /// No default, so this stays null until Cargar accepts a value.
        /// </summary>
        private string _TipoOperacion;
        /// <summary>
        /// These start as empty strings rather than null. Cargar leaves CertificadoOrigen and
        /// Subdivision untouched when given empty, so they keep this default or an earlier value.
        /// </summary>
        private string _ClaveDePedimento = "";
        private string _CertificadoOrigen = "";
        private string _NumCertificadoOrigen = "";
        private string _NumeroExportadorConfiable = "";
        private string _Incoterm = "";
        private string _Subdivision = "";
        private string _Observaciones = "";
        private decimal _TipoCambioUSD;
        private decimal _TotalUSD;

        #endregion

        #region Propiedades

        /// <summary>
        /// Propiedad para establecer la Versión del complemento
        /// </summary>
        public string Version
        {
            get { return _Version; }
            set { _Version = value; }
        }//Version

        /// <summary>
        /// Propiedad para establecer el tipo de operacación, opciones A- Factura de exportación y 2- Factura de maquila
        /// </summary>
        public string TipoOperacion
        {
            get { return _TipoOperacion; }
            set { _TipoOperacion = value; }
        }//_TipoOperacion

        /// <summary>
        /// Propiedad para establecer la Clave de pedimento que identifica el destino aduanal de la
        /// mercancía objeto de comercio exterior
        /// Actualmente solo se permite la clave de A1 exportación definitiva.
        /// </summary>
        public string ClaveDePedimento
        {
            get { return _ClaveDePedimento; }
            set { _ClaveDePedimento = value; }
        }//_ClaveDePedimento

        /// <summary>
        /// Propiedad para indicar si la mercancía de la factura es elegible para recibir un tratado preferencial.
        /// <para>Opciones:</para>
        ///<para>0 - No</para>
        ///<para>1 - Si</para>
        /// </summary>
        public string CertificadoOrigen
        {
            get { return _CertificadoOrigen; }
            set { _CertificadoOrigen = value; }
        }//_CertificadoOrigen

        /// <summary>
        /// Número de certificado de origen para efecto de acreditar a la mercancía
        /// como elegible para obtener trato preferencial.
        /// </summary>
        public string NumCertificadoOrigen
        {
            get { return _NumCertificadoOrigen; }
            set { _NumCertificadoOrigen = value; }
        }//NumCertificadoOrigen

        /// <summary>
        /// Atributo opcional para expresar el NumeroExportadorConfiable  
        /// al amparo del cual se expide la factura (principalmente, cuando 
        /// el destino sea la ALADI)
        /// </summary>
        public string NumeroExportadorConfiable
        {
            get { return _NumeroExportadorConfiable; }
            set { _NumeroExportadorConfiable = value; }
        }//NumeroExportadorConfiable

        /// <summary>
        /// Atributo requerido para expresar el termino de comercio internacional
        /// (International Commercial Term), en idioma inglés, el cual establece las condiciones de la operación.
        /// </summary>
        public string Incoterm
        {
            get { return _Incoterm; }
            set { _Incoterm = value; }
        }//_Incoterm

        /// <summary>
        /// Atributo opcional para incluir la segmentación de la  mercancía según se requiera para 
        /// efecto de cumplir con las regulaciones del comercio exterior.
        /// Nota: Este aplica solo si se requiere desagregar las operaciones en varias facturas
        /// </summary>
        public string Subdivision
        {
            get { return _Subdivision; }
            set { _Subdivision = value; }
        }//_Subdivision

        /// <summary>
        /// Atributo opcional para expresar información operativa aplicable 
        /// al amparo de las regulaciones aduanales del país.
        /// </summary>
        public string Observaciones
        {
            get { return _Observaciones; }
            set { _Observaciones = value; }
        }//_Observaciones

        /// <summary>
        /// Atributo opcional para expresar la cantidad de pesos entre la cantidad de dólares 
        /// </summary>
        public decimal TipoCambioUSD
        {
            get { return _TipoCambioUSD; }
            set { _TipoCambioUSD = value; }
        }//TipoCambioUSD
        /// <summary>
        /// Atributo opcional para expresar el TotalUSD entre el IVA (considere únicamente los
        /// complementos que sean aplicables para la expedición del comprobante fiscal digital, por 
        /// ejemplo el de los CDNs o leyendas de relevancia fiscal)
        /// </summary>
        public decimal TotalUSD
        {
            get { return _TotalUSD; }
            set { _TotalUSD = value; }
        }//TotalUSD
        #endregion
        #region Métodos

        /// <summary>
        /// Proceso para validar los valores del complemento Comercio Exterior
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
        /// <returns>Retorna mensaje de error 0 "" cadena vacía si es exitoso</returns>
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
            // Empty means success, and each later block runs only while it is still empty.
            string strMsg = "";
            
            //Auxiliar para utilizar la validación de campos
            ClsNegValString objNegValString = new ClsNegValString();
            ClsNegValEntero objNegValEntero = new ClsNegValEntero();

            //Validación del campo TipoOperacion
            if(strMsg == "") { 
                // Clear is called before every Carga because the same validator instance is reused
                // for every field.
                objNegValString.Clear();
                objNegValString.Carga("TipoOperacion",strTipoOperacion,true,false,0,false,0);

                if (objNegValString.MsgError == "")
                {
                    // Only "A" or "2" are accepted, and the comparison is case-sensitive, so "a"
                    // fails. The check is made on the validator's Cadena, not on the raw argument.
                    if (objNegValString.Cadena.Equals("A") || objNegValString.Cadena.Equals("2"))
                    _TipoOperacion = objNegValString.Cadena;
                    else strMsg = "Conv: TipoOperacion: Parametro no válido";
                }//if
                else
                    strMsg = objNegValString.MsgError;

            }//if
            //Validación del campo ClaveDePedimento, 
            if (strMsg == "")
            {
                if (strClaveDePedimento != "")
                {
                    // Convert.ToString on the enum gives its member name, so this accepts exactly
                    // the text "A1". An empty value clears the field instead of failing.
                    if (strClaveDePedimento.Equals(Convert.ToString(ClaveDePedimentoCompCE.A1)))//Solo permite exportación definitiva.
                        _ClaveDePedimento = strClaveDePedimento;
                    else
                        strMsg = "Conv: ClaveDePedimento: Parametro no válido" ;
                    
                }//if
                else
                    _ClaveDePedimento = "" ;


            }//if
            //Valida el atributo CertificadoOrigen, 
            if (strMsg == "")
            {
                if (strCertificadoOrigen != "")
                {
                    objNegValString.Clear();
                    objNegValString.Carga("CertificadoOrigen", strCertificadoOrigen, false, false, 0, false, 0);
                    if (objNegValString.MsgError == "")
                    {
                        // Only "0" or "1" are accepted. The error message begins with the rejected
                        // value with no separator, e.g. "5Conv: CertificadoOrigen: Parametro no
                        // válido".
                        if (objNegValString.Cadena == "0" || objNegValString.Cadena == "1")
                            _CertificadoOrigen = objNegValString.Cadena;
                        else
                            strMsg = objNegValString.Cadena + "Conv: CertificadoOrigen: Parametro no válido";

                    }//if
                    else
                        strMsg = objNegValString.MsgError;
                }//if
            }//if

            //Valida NumCertificadoOrigen
            if (strMsg == "")
            {
                objNegValString.Clear();
                // Validated even when empty, unlike CertificadoOrigen. The pair 6, 40 is the same
                // one ClsNegCompCExtDestinatario passes for NumRegIdTrib, whose range is
                // documented as 6-40.
                objNegValString.Carga("NumCertificadoOrigen", strNumCertificadoOrigen, false, true, 6, true, 40);
                if (objNegValString.MsgError == "")
                    _NumCertificadoOrigen = objNegValString.Cadena;
                else
                    strMsg = objNegValString.MsgError;
            }//if

            //Valida NumeroExportadorConfiable
            if (strMsg == "")
            {
                objNegValString.Clear();
                objNegValString.Carga("NumeroExportadorConfiable", strNumeroExportadorConfiable, false, true, 1, true, 50);
                if (objNegValString.MsgError == "")
                    _NumeroExportadorConfiable = objNegValString.Cadena;
                else
                    strMsg = objNegValString.MsgError;
            }//if

            //Valida Incoterm
            if (strMsg == "")
            {
                objNegValString.Clear();
                // Only run through the validator. No list of terms is checked here, so any text it
                // accepts is stored.
                objNegValString.Carga("Incoterm", strIncoterm, false, false, 0, false, 0);
                if (objNegValString.MsgError == "")
                    _Incoterm = objNegValString.Cadena;
                else
                    strMsg = objNegValString.MsgError;
            }//if

            
            //Valida Subdivision  
            if (strMsg == "")
            {
                // Same rules as CertificadoOrigen: empty is skipped, otherwise only "0" or "1" is
                // accepted, with the rejected value prefixed to the message.
                if (strSubdivision != "")
                {
                    objNegValString.Clear();
                    objNegValString.Carga("Subdivision", strSubdivision, false, false, 0, false, 0);
                    if (objNegValString.MsgError == "")
                    {
                        if (objNegValString.Cadena == "0" || objNegValString.Cadena == "1")
                            _Subdivision = objNegValString.Cadena;
                        else
                            strMsg = objNegValString.Cadena + "Conv: Subdivision: Parametro no válido";

                    }//if
                    else
                        strMsg = objNegValString.MsgError;
                }//if
            }//if
            
            //Validar Observaciones
            if (strMsg == "")
            {
                objNegValString.Clear();
                // Observaciones passes 1 and 300, while the other free-text fields here pass 50 or
                // less. The value kept is the validator's Cadena, not strObservaciones.
                objNegValString.Carga("Observaciones", strObservaciones, false, true, 1, true, 300);
                if (objNegValString.MsgError == "")
                    _Observaciones = objNegValString.Cadena;
                else
                    strMsg = objNegValString.MsgError;
            }//if
             
            //Asigna TipoCambioUSD
            if (strMsg == "")
            {
                // Both amounts are stored as given, with no range or sign check, and zero is
                // accepted. They are still skipped if any earlier field failed.
                _TipoCambioUSD = dcmTipoCambioUSD;
            }//if
            //Asigna TotalUSD
            if (strMsg == "")
            {
                _TotalUSD = dcmTotalUSD;
            }//if
            return strMsg;
        }//Cargar()
        #endregion
    }//ClsNegCompCExt
}//namespace

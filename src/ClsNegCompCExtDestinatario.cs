using System.Data.SqlClient;
using JalveNo;

namespace JalveNo
{
    /// <summary>
    /// Destinatario data together with its address. Cargar and CargarDomicilio each validate only
    /// their own part, so one can fail while the other keeps earlier values.
    /// </summary>
    public class ClsNegCompCExtDestinatario
    {
        #region variables Miembro
        
        /// <summary>
        /// Starts as an empty address object, so it is not null after construction. A failed
        /// CargarDomicilio sets it to null, so readers of ObjNegCompCExtDomicilio must still check
        /// for null.
        /// </summary>
        private ClsNegCompCExtDomicilio _objNegCompCExtDomicilio = new ClsNegCompCExtDomicilio();
        private string _NumRegIdTrib;
        private string _RFC;
        private string _Curp;
        private string _Nombre;

        #endregion

        #region Propiedades

        /// <summary>
        /// Número de identificación o registro fiscal del país de residencia para efectos fiscales del receptor del
        /// comprobante.
        /// Atributo opcional para expresar la clave del registro tributario del receptor en el país de residencia.
        /// </summary>
        ///Los valores deberán estar en el rango 6-40
        public string NumRegIdTrib
        {
            get { return _NumRegIdTrib; }
            set { _NumRegIdTrib = value; }
        }//NumRegIdTrib
        ///<summary>
        ///Registro federal del contribuyente que expide el comprobante. Atributo requerido para 
        ///expresar la clave del registro federal de contribuyentes correspondiente al contribuyente 
        ///emisor del comprobante.
        ///</summary>
        ///<remarks>Los valores deberán estar en el rango 12-13
        ///<para>Expresión Regular: 
        ///<code>
        ///<![CDATA[[A-Z]|[a-z]|&|Ñ|ñ]{3,4}[0-9]{6}[A-Z|a-z|0-9]{3}]]>
        ///</code>
        ///</para>
        ///</remarks>
        public string RFC
        {
            get { return _RFC; }
            set { _RFC = value; }
        }//_RFC

        /// <summary>
        /// No aplicable - Clave única de registro de población.
        /// </summary>
        ///<remarks>Los valores deberán estar en el rango 18
        ///<para>Expresión Regular: 
        ///<code>
        ///<![CDATA[[A-Z|a-z|0-9]{18}]]>
        ///</code>
        ///</para>
        ///</remarks>
        public string Curp
        {
            get { return _Curp; }
            set { _Curp = value; }
        }//Curp
        /// <summary>
        /// Nombre opcional/obligatorio de la persona moral o persona física emisora.
        /// <para>El campo es obligatorio si es que existe el comprobante fiscal.</para>
        /// </summary>
        public string Nombre
        {
            get { return _Nombre; }
            set { _Nombre = value; }
        }//Nombre

        /// <summary>
        /// Domicilio del receptor del comprobante
        /// </summary>
        public ClsNegCompCExtDomicilio ObjNegCompCExtDomicilio
        {
            get { return _objNegCompCExtDomicilio; }
            set { _objNegCompCExtDomicilio = value; }
        }

        #endregion        

        #region Métodos
        /// <summary>
        /// Procesas los datos del receptor
        /// </summary>
        /// <param name="strNumRegIdTrib">
        /// "Requerido para expresar la clave de registro federal de contribuyentes correspondiente 
        /// al receptor del comprobante (extranjero o internacional), cuando exista."</param>
        /// <param name="strRFC">"Requerido legal
        /// Atributo requerido para expresar la clave del registro federal de contribuyentes de la 
        /// empresa o persona física emisora del comprobante." </param>
        /// <param name="strCurp">"Requerido legal
        /// No aplicable - Clave única de registro de población." </param>
        /// <param name="strNombre">"Opcional/obligatorio
        /// Atributo opcional para precisar el nombre, denominación o razón
        /// social, según corresponda, del contribuyente emisor del 
        /// comprobante.
        /// El campo es opcional sólo si es que no existe el 
        /// comprobante fiscal."</param>
        /// <returns>Retorna cadena vacía si los datos ńo generan error</returns>
        public string Cargar( string strNumRegIdTrib,string strRFC, string strCurp, string strNombre)
        {
            // Checks run in the order NumRegIdTrib, RFC, Curp, Nombre, and the first error stops
            // the rest. Fields already assigned keep their new values.
            string strMsg = "";
            //Auxiliar para utilizar la validación de campos
            ClsNegValString objNegValString = new ClsNegValString();
            
            //Valida NumRegIdTrib
            if (strMsg == "")
            {
                objNegValString.Clear();
                // 6 and 40 match the 6-40 range documented on NumRegIdTrib.
                objNegValString.Carga("NumRegIdTrib", strNumRegIdTrib, false, true, 6, true, 40);
                if (objNegValString.MsgError == "")
                    _NumRegIdTrib = objNegValString.Cadena;
                else
                    strMsg = objNegValString.MsgError;
            }//if

            //Valida RFC
            if (strMsg == "")
            {
                objNegValString.Clear();
                // 12 and 13 match the RFC range in its remarks. The regular expression documented
                // there is not applied in this method.
                objNegValString.Carga("RFC", strRFC, false, true, 12, true, 13);
                if (objNegValString.MsgError == "")
                    _RFC = objNegValString.Cadena;
                else
                    strMsg = objNegValString.MsgError;

            }//if
            //Valida CURP
            if (strMsg == "")
            {
                objNegValString.Clear();
                // Passed 18 for both bounds, matching the fixed length of 18 documented for Curp.
                objNegValString.Carga("Curp", strCurp, false, true, 18, true, 18);
                if (objNegValString.MsgError == "")
                    _Curp = objNegValString.Cadena;
                else
                    strMsg = objNegValString.MsgError;
            }//if
            //Valida Nombre
            if (strMsg == "")
            {
                objNegValString.Clear();
                objNegValString.Carga("Nombre", strNombre, false, true, 1, true, 300);
                if (objNegValString.MsgError == "")
                    _Nombre = objNegValString.Cadena;
                else
                    strMsg = objNegValString.MsgError;
            }//if

            // Empty when all four fields passed.
            return strMsg;
        }//Cargar

        /// <summary>
        /// Metodo para asignar el domicilio del receptor para exportación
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
        /// <returns>Retorna cadena vacía si el comando de carga se ejecuto bien</returns>
        public string CargarDomicilio(string strCalle, string strNumeroExterior, string strNumeroInterior, string strColonia,
            string strLocalidad, string strReferencia, string strMunicipio, string strEstado, string strPais, string strCodigoPostal)
        {
            string strMsg = "";
            if (strMsg == "")
            {
                // A new object is created for each call, so values from an earlier address never
                // survive into this one. On failure it is set to null rather than restored, and
                // ClsNegComercioExterior then drops the whole destinatario.
                _objNegCompCExtDomicilio = new ClsNegCompCExtDomicilio();
                strMsg = _objNegCompCExtDomicilio.Cargar(strCalle, strNumeroExterior, 
                    strNumeroInterior, strColonia,strLocalidad, strReferencia, strMunicipio, 
                    strEstado, strPais, strCodigoPostal);

                if (strMsg != "") _objNegCompCExtDomicilio = null;

            }//if
            return strMsg;
        }//CargarDomicilio
        #endregion
    }//ClsNegCompCExtDestinatario
}//namespace

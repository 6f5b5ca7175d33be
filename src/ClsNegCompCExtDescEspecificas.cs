using System.Data.SqlClient;

namespace JalveNo
{
    /// <summary>
    /// Descriptive data for one exported item. Properties are freely settable; Cargar is the path
    /// that validates.
    /// </summary>
    public class ClsNegCompCExtDescEspecificas
    {
        #region variables Miembro

        private string _Marca;
        private string _Modelo;
        private string _SubModelo;
        private string _NumeroSerie;

        #endregion

        #region Propiedades

        //La marca de los demás artículos que se estén exportando
        public string Marca
        {
            get { return _Marca; }
            set { _Marca = value; }
        }//Marca
        //El nombre del modelo de los demás artículos que se estén exportando
        public string Modelo
        {
            get { return _Modelo; }
            set { _Modelo = value; }
        }//_Modelo
        //Clave del submodelo de los demás artículos que se estén exportando
        public string SubModelo
        {
            get { return _SubModelo; }
            set { _SubModelo = value; }
        }//SubModelo
        //Identificador del artículo específico al cual se le aplican estas descripciones
        public string NumeroSerie
        {
            get { return _NumeroSerie; }
            set { _NumeroSerie = value; }
        }//NumeroSerie
        #endregion        

        #region Métodos

        /// <summary>
        /// Carga la descripcion específica de la mercancía
        /// </summary>
        /// <param name="strMarca">"Opcional
        /// La marca de los demás artículos que se estén exportando."</param>
        /// <param name="strModelo">"Requerido
        /// El nombre del modelo de los demás artículos que se estén exportando"</param>
        /// <param name="strSubModelo">"Requerido
        /// Clave del submodelo de los demás artículos que se estén exportando"</param>
        /// <param name="strNumeroSerie">"Requerido
        /// Identificador del artículo específico al cual se le aplican estas descripciones
        /// (serial VIN número de cuerpo)"</param>
        /// <returns></returns>
        public string Cargar( string strMarca, string strModelo, string strSubModelo, string strNumeroSerie)
        {
            // Fields are validated in the order Marca, Modelo, SubModelo, NumeroSerie, and the
            // first error stops the rest. Fields assigned before it keep their new values.
            string strMsg = "";
            //Auxiliar para utilizar la validación de campos
            ClsNegValString objNegValString = new ClsNegValString();
            
            //Valida Marca
            if (strMsg == "")
            {
                objNegValString.Clear();
                // Marca is the only field here passed true as the first flag. The numeric pairs
                // are 1 and 35 here, 1 and 80 for Modelo, 1 and 50 for SubModelo, and 1 and 40 for
                // NumeroSerie.
                objNegValString.Carga("Marca", strMarca, true, true, 1, true, 35);
                if (objNegValString.MsgError == "")
                    _Marca = objNegValString.Cadena;
                else
                    strMsg = objNegValString.MsgError;
            }//if

            //Valida Modelo
            if (strMsg == "")
            {
                objNegValString.Clear();
                objNegValString.Carga("Modelo", strModelo, false, true, 1, true, 80);
                if (objNegValString.MsgError == "")
                    _Modelo = objNegValString.Cadena;
                else
                    strMsg = objNegValString.MsgError;
            }//if


            //Valida SubModelo
            if (strMsg == "")
            {
                objNegValString.Clear();
                objNegValString.Carga("SubModelo", strSubModelo, false, true, 1, true, 50);
                if (objNegValString.MsgError == "")
                    _SubModelo = objNegValString.Cadena;
                else
                    strMsg = objNegValString.MsgError;
            }//if

            //Valida NumeroSerie
            if (strMsg == "")
            {
                objNegValString.Clear();
                objNegValString.Carga("NumeroSerie", strNumeroSerie, false, true, 1, true, 40);
                if (objNegValString.MsgError == "")
                    _NumeroSerie = objNegValString.Cadena;
                else
                    strMsg = objNegValString.MsgError;
            }//if
           
            // Empty on success; otherwise the validator's message for the first failing field.
            return strMsg;
        }//Cargar
        #endregion
    }//ClsNegCompCExtDescEspecificas
}//namespace

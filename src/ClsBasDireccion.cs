/*
 * Holds the ten parts of an address as protected strings exposed through get-only properties, so
 * values can only be assigned from inside this class or a class derived from it. With no
 * constructor or setter shown, every property returns null until a derived class fills its field.
 */
namespace JalveNo
{
    //Clase base con los datos de una dirección
    public class ClsBasDireccion
    {
        #region variables Miembro

        /// <summary>
        /// These fields are protected so derived classes can write them. Each stays null until it
        /// is set, and code outside the hierarchy can only read it through the matching property.
        /// </summary>
        protected string _Calle;
        protected string _NoExterior;
        protected string _NoInterior;
        protected string _Colonia;
        protected string _Localidad;
        protected string _Referencia;
        protected string _Municipio;
        protected string _Estado;
        protected string _Pais;
        protected string _CodigoPostal;

        #endregion

        #region Propiedades

        public string Calle
        {
            get { return _Calle; }
        }//Calle

        public string NoExterior
        {
            get { return _NoExterior; }
        }//NoExterior

        public string NoInterior
        {
            get { return _NoInterior; }
        }//NoInterior

        public string Colonia
        {
            get { return _Colonia; }
        }//Colonia

        public string Localidad
        {
            get { return _Localidad; }
        }//Localidad

        public string Referencia
        {
            get { return _Referencia; }
        }//Referencia

        public string Municipio
        {
            get { return _Municipio; }
        }//Municipio

        public string Estado
        {
            get { return _Estado; }
        }//Estado

        public string Pais
        {
            get { return _Pais; }
        }//Pais

        public string CodigoPostal
        {
            get { return _CodigoPostal; }
        }//CodigoPostal

        #endregion
    }//ClsBasDireccion
}//namespace

using System;

namespace JalveNo
{
    /// <summary>
    /// Clase para manejar atributos
    /// </summary>
    public class ClsNegDescAtributo
    {
        private string _Valor;
        private string _ValorDefault;
        private bool _Obligatorio;
        private bool _Valido;
        private string _Observaciones;
        private int _NumApariciones;
        
        /// <summary>
        /// Valor del atributo
        /// </summary>
        public string Valor
        {
            get{return _Valor;}
            set 
            {
                
                _Valor = value; 
            }
        }
        /// <summary>
        /// Indica si el campo es obligatorio
        /// </summary>
        public bool  Obligatorio
        {
            get { return _Obligatorio; }
            set 
            { 
                // Setting it to true marks the value invalid with "Campo Obligatorio" until
                // something sets Valido again; setting it to false leaves Valido and Observaciones
                // as they were.
                if(value)
                {
                    _Valido = false;
                    _Observaciones = "Campo Obligatorio";
                }
                _Obligatorio = value; 
            }
        }
        /// <summary>
        /// Indica si el valor es valido
        /// </summary>
        public bool Valido
        {
            get { return _Valido; }
            set { _Valido = value; }
        }
        /// <summary>
        /// Observaciones de la validacion del valor
        /// </summary>
        public string Observaciones
        {
            get { return _Observaciones; }
            set { _Observaciones = value; }
        }
        /// <summary>
        /// Numero de Ocurrencias
        /// </summary>
        public int NumApariciones
        {
            get { return _NumApariciones; }
            set { _NumApariciones = value; }
        }

        /// <summary>
        /// Valor por Default o cadena de valores aceptados
        /// </summary>
        public string ValorDefault
        {
            get { return _ValorDefault; }
            set { _ValorDefault = value; }
        }

      
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="obligatorio">si el campo es obligatorio</param>
        public ClsNegDescAtributo(Boolean obligatorio)
        {
            _Obligatorio = obligatorio;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="obligatorio">si el campo es obligatorio</param>
        /// <param name="valorDefault">Espesificacion del tipo</param>
        public ClsNegDescAtributo(Boolean obligatorio, string valorDefault)
        {
            _Obligatorio = obligatorio;
            _ValorDefault = valorDefault;
        }
    }
}

/*
 * Validates and stores the receptor's RFC and Nombre and, optionally, a fiscal address, all
 * checked through ClsNegValString. Cargar handles the identity and CargaDomicilioFiscal the
 * address, and each returns an empty string on success or the first validation message. The
 * address is built in a fresh ClsNegReceptorDomicilioFiscal, whose internal Carga fills fields
 * inherited from ClsBasDireccion. It is attached to the receptor only after every part has passed.
 */
namespace JalveNo
{
    public class ClsNegReceptor
    {

        private string _RFC;
        private string _Nombre;
        private ClsNegReceptorDomicilioFiscal  _DomicilioFiscal;     

        public string RFC 
        {
          get { return _RFC; }
        }
        
        public string Nombre 
        {
          get { return _Nombre; }
        }

        public ClsNegReceptorDomicilioFiscal DomicilioFiscal
        {
            get { return _DomicilioFiscal; }
        }
        

        /// <summary>
        /// Validates RFC then Nombre, stopping at the first error. A bad RFC leaves both fields
        /// unchanged, and a bad Nombre leaves the new RFC already stored. The stored values are the
        /// validator's Cadena rather than the raw arguments.
        /// </summary>
        public string Cargar(string strRFC, string strNombre)
        {
          string strMensaje = "";

          ClsNegValString clsNegValStringAux = new ClsNegValString();

          if (strMensaje == "")
          {
            clsNegValStringAux.Clear();
            // RFC passes true for all three flags with the numbers 12 and 13. Nombre below passes
            // false first, with 1 and then false, 0.
            clsNegValStringAux.Carga("RFC", strRFC, true, true, 12, true, 13);
            if (clsNegValStringAux.MsgError == "")
              _RFC = clsNegValStringAux.Cadena;
            else
              strMensaje = clsNegValStringAux.MsgError;
          }

          if (strMensaje == "")
          {
            clsNegValStringAux.Clear();
            clsNegValStringAux.Carga("Nombre", strNombre, false, true, 1, false, 0);
            if (clsNegValStringAux.MsgError == "")
              _Nombre = clsNegValStringAux.Cadena;
            else
              strMensaje = clsNegValStringAux.MsgError;
          }

          return strMensaje;
        }

        /// <summary>
        /// Validates all ten parts into a new object and replaces DomicilioFiscal only when the
        /// whole address passes. A failed call therefore keeps any address loaded earlier and never
        /// attaches a half-filled one.
        /// </summary>
        public string CargaDomicilioFiscal(string strCalle, string strNoExterior, string strNoInterior,
          string strColonia, string strLocalidad, string strReferencia, string strMunicipio, string strEstado,
          string strPais, string strCodigoPostal)
        {
          string strMensaje = "";
          ClsNegReceptorDomicilioFiscal  objClsNegReceptorDomicilioFiscalAux;

          if (strMensaje == "")
          {
            objClsNegReceptorDomicilioFiscalAux = new ClsNegReceptorDomicilioFiscal();
            strMensaje = objClsNegReceptorDomicilioFiscalAux.Carga( strCalle, strNoExterior, strNoInterior,
              strColonia, strLocalidad, strReferencia, strMunicipio, strEstado, strPais, strCodigoPostal);
            if (strMensaje == "")
              _DomicilioFiscal = objClsNegReceptorDomicilioFiscalAux;
          }

          return strMensaje;
        }

    }

    /// <summary>
    /// Declares no fields of its own; _Calle, _Pais and the rest come from ClsBasDireccion. Carga
    /// is internal, so code outside the assembly cannot call it directly and goes through
    /// ClsNegReceptor.CargaDomicilioFiscal instead.
    /// </summary>
    public class ClsNegReceptorDomicilioFiscal: ClsBasDireccion
    {
      
        /// <summary>
        /// Checks the ten parts in a fixed order from Calle to CodigoPostal and returns at the
        /// first failure message. Parts before the failing one are already set on this object,
        /// which is why the caller discards it. Unlike ClsNegReceptor.Cargar, each field gets the
        /// argument exactly as passed, not the validator's Cadena.
        /// </summary>
        internal string Carga(string strCalle, string strNoExterior, string strNoInterior,
          string strColonia, string strLocalidad, string strReferencia, string strMunicipio, string strEstado,
          string strPais, string strCodigoPostal)
        {
          string strMensaje = "";

          ClsNegValString clsNegValStringAux = new ClsNegValString();
          if (strMensaje == "")
          {
            clsNegValStringAux.Clear();
            clsNegValStringAux.Carga("Calle", strCalle, false, true, 1, false, 0);
            if (clsNegValStringAux.MsgError == "")
              _Calle = strCalle;
            else
              strMensaje = clsNegValStringAux.MsgError;
          }

          if (strMensaje == "")
          {
            clsNegValStringAux.Clear();
            clsNegValStringAux.Carga("NoExterior", strNoExterior, false, true, 1, false, 0);
            if (clsNegValStringAux.MsgError == "")
              _NoExterior = strNoExterior;
            else
              strMensaje = clsNegValStringAux.MsgError;
          }

          if (strMensaje == "")
          {
            clsNegValStringAux.Clear();
            clsNegValStringAux.Carga("NoInterior", strNoInterior, false, true, 1, false, 0);
            if (clsNegValStringAux.MsgError == "")
              _NoInterior = strNoInterior;
            else
              strMensaje = clsNegValStringAux.MsgError;
          }

          if (strMensaje == "")
          {
            clsNegValStringAux.Clear();
            clsNegValStringAux.Carga("Colonia", strColonia, false, true, 1, false, 0);
            if (clsNegValStringAux.MsgError == "")
              _Colonia = strColonia;
            else
              strMensaje = clsNegValStringAux.MsgError;
          }
    
          if (strMensaje == "")
          {
            clsNegValStringAux.Clear();
            clsNegValStringAux.Carga("Localidad", strLocalidad, false, true, 1, false, 0);
            if (clsNegValStringAux.MsgError == "")
              _Localidad = strLocalidad;
            else
              strMensaje = clsNegValStringAux.MsgError;
          }

          if (strMensaje == "")
          {
            clsNegValStringAux.Clear();
            clsNegValStringAux.Carga("referencia", strReferencia, false, true, 1, false, 0);
            if (clsNegValStringAux.MsgError == "")
              _Referencia = strReferencia;
            else
              strMensaje = clsNegValStringAux.MsgError;
          }

          if (strMensaje == "")
          {
            clsNegValStringAux.Clear();
            clsNegValStringAux.Carga("Municipio", strMunicipio, false, true, 1, false, 0);
            if (clsNegValStringAux.MsgError == "")
              _Municipio = strMunicipio;
            else
              strMensaje = clsNegValStringAux.MsgError;
          }

          if (strMensaje == "")
          {
            clsNegValStringAux.Clear();
            clsNegValStringAux.Carga("estado", strEstado, false, true, 1, false, 0);
            if (clsNegValStringAux.MsgError == "")
              _Estado = strEstado;
            else
              strMensaje = clsNegValStringAux.MsgError;
          }

          if (strMensaje == "")
          {
            clsNegValStringAux.Clear();
            // Pais is the only address part passed true as the first flag; the parts before it
            // pass false, true, 1, false, 0.
            clsNegValStringAux.Carga("Pais", strPais, true, true, 1, false, 0);
            if (clsNegValStringAux.MsgError == "")
              _Pais = strPais;
            else
              strMensaje = clsNegValStringAux.MsgError;
          }

          if (strMensaje == "")
          {
            clsNegValStringAux.Clear();
            // CodigoPostal is the only part passed with false, false, 0, false, 0.
            clsNegValStringAux.Carga("CodigoPostal", strCodigoPostal, false, false, 0, false, 0);
            if (clsNegValStringAux.MsgError == "")
              _CodigoPostal = strCodigoPostal;
            else
              strMensaje = clsNegValStringAux.MsgError;
          }

          return strMensaje;
        }
    }

}

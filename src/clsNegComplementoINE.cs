/*
 * Builds a nested structure of validated values in three levels. The header holds TipoProceso,
 * TipoComite and IdContabilidad, and below it is a list of entidades, each with ClaveEntidad and
 * Ambito. Each entidad in turn holds a list of integer contabilidad ids. Calls go in order: carga
 * for the header, Entidad to append an entidad, then Contabilidad to attach ids to the entidad
 * added last. Each step validates through ClsNegValString or ClsNegValEntero and returns an empty
 * string on success or the first validation message.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalveNo
{
    public class clsNegComplementoINE
    {
        string _Version = "1.1";
        string _TipoProceso;
        string _TipoComite;
        string _IdContabilidad;
        /// <summary>
        /// Points at the entidad most recently passed to Entidad, even one that failed validation
        /// and was not added to _lstEntidad.
        /// </summary>
        ClsNegComlementoINEEntidad _objEntidad;
        /// <summary>
        /// Null until the first entidad is accepted. The public setter lets callers replace the
        /// whole list.
        /// </summary>
        List<ClsNegComlementoINEEntidad> _lstEntidad;

        public string Version
        {
            get { return _Version; }
            set { _Version = value; }
        }

        public string TipoProceso
        {
            get { return _TipoProceso; }
            set { _TipoProceso = value; }
        }

        public string TipoComite
        {
            get { return _TipoComite; }
            set { _TipoComite = value; }
        }

        public string  IdContabilidad
        {
            get { return _IdContabilidad; }
            set { _IdContabilidad = value; }
        }

        public ClsNegComlementoINEEntidad ObjEntidad
        {
            get { return _objEntidad; }
            set { _objEntidad = value; }
        }

        public List<ClsNegComlementoINEEntidad> LstEntidad
        {
            get { return _lstEntidad; }
            set { _lstEntidad = value; }
        }

        /// <summary>
        /// Validates the three header values in order and stops at the first failure, leaving the
        /// values checked before it already stored. IdContabilidad is passed false, true, 6, true,
        /// 6, the same arguments the integer check in ClsNegComlementoINEEntidadContabilidad uses.
        /// </summary>
        public string carga(string strTipoProceso,string strTipoComite, string strIdContabilidad)
        {
            string strMensaje = "";
            ClsNegValString clsNegValStringAux = new ClsNegValString();
            ClsNegValEntero ClsNegValEnteroAux = new ClsNegValEntero();
            


            if (strMensaje == "")
            {
                clsNegValStringAux.Clear();
                clsNegValStringAux.Carga("TipoProceso", strTipoProceso, true, false, 0, false, 0);
                if (clsNegValStringAux.MsgError == "")
                    _TipoProceso = clsNegValStringAux.Cadena;
                else
                    strMensaje = clsNegValStringAux.MsgError;
            }

            if (strMensaje == "")
            {
                clsNegValStringAux.Clear();
                clsNegValStringAux.Carga("TipoComite", strTipoComite, false, false, 0, false, 0);
                if (clsNegValStringAux.MsgError == "")
                    _TipoComite = clsNegValStringAux.Cadena;
                else
                    strMensaje = clsNegValStringAux.MsgError;
            }


            if (strMensaje == "")
            {
                clsNegValStringAux.Clear();
                clsNegValStringAux.Carga("IdContabilidad", strIdContabilidad, false, true, 6, true, 6);
                if (clsNegValStringAux.MsgError == "")
                    _IdContabilidad = clsNegValStringAux.Cadena;
                else
                    strMensaje = clsNegValStringAux.MsgError;
            }


            return strMensaje;
        }

        /// <summary>
        /// Always replaces _objEntidad with a new entidad, then appends it to _lstEntidad only if
        /// Carga returned empty. A rejected entidad can still be reached through ObjEntidad but not
        /// through LstEntidad.
        /// </summary>
        public string Entidad(string strClaveEntidad, string strAmbito)
        {
            string strMensaje = "";
            _objEntidad = new ClsNegComlementoINEEntidad();
            strMensaje = ObjEntidad.Carga(strClaveEntidad,strAmbito);
            if (strMensaje == "")
            {
                if (_lstEntidad == null)
                    _lstEntidad = new List<ClsNegComlementoINEEntidad>();
                _lstEntidad.Add(ObjEntidad);
            }
            return strMensaje;
        }

        /// <summary>
        /// Validates the id, then attaches it to the last entidad in _lstEntidad, so ids go to
        /// whichever Entidad call last succeeded. At least one entidad is required. With
        /// _lstEntidad null, Count() throws ArgumentNullException, and with an empty list set
        /// through LstEntidad, index -1 throws ArgumentOutOfRangeException. A failed validation
        /// attaches nothing.
        /// </summary>
        public string Contabilidad(int IntIdContabilidad)
        {
            string strMensaje = "";
            ClsNegComlementoINEEntidad objEntidad = new ClsNegComlementoINEEntidad();

            ClsNegComlementoINEEntidadContabilidad objComlementoINEEntidadContabilidad = new ClsNegComlementoINEEntidadContabilidad();
          
            strMensaje = objComlementoINEEntidadContabilidad.carga(IntIdContabilidad);
            if (strMensaje == "")
            {
                // IntUtimo - 1 is the index of the newest entidad; three entidades give index 2.
                int IntUtimo = _lstEntidad.Count();
                if (_lstEntidad[IntUtimo - 1].LstCotabilidad == null)
                    _lstEntidad[IntUtimo - 1].LstCotabilidad = new List<ClsNegComlementoINEEntidadContabilidad>();
                _lstEntidad[IntUtimo - 1].LstCotabilidad.Add(objComlementoINEEntidadContabilidad);
            } 

            return strMensaje;
        }
    }

    public class ClsNegComlementoINEEntidad
    {

        string _ClaveEntidad;
        string _Ambito;
        List<ClsNegComlementoINEEntidadContabilidad> _lstCotabilidad;


        public string ClaveEntidad
        {
            get { return _ClaveEntidad; }
            set { _ClaveEntidad = value; }
        }

        public string Ambito
        {
            get { return _Ambito; }
            set { _Ambito = value; }
        }

        public List<ClsNegComlementoINEEntidadContabilidad> LstCotabilidad
        {
            get { return _lstCotabilidad; }
            set { _lstCotabilidad = value; }
        }
        

        /// <summary>
        /// Stops at the first error. ClaveEntidad is passed true as the first flag and Ambito
        /// false, both with zero numbers.
        /// </summary>
        public string Carga(string strClaveEntidad, string strAmbito)
        {
            string strMensaje = "";
            ClsNegValString clsNegValStringAux = new ClsNegValString();


            if (strMensaje == "")
            {
                clsNegValStringAux.Clear();
                clsNegValStringAux.Carga("ClaveEntidad", strClaveEntidad, true, false, 0, false, 0);
                if (clsNegValStringAux.MsgError == "")
                    _ClaveEntidad = clsNegValStringAux.Cadena;
                else
                    strMensaje = clsNegValStringAux.MsgError;
            }

            if (strMensaje == "")
            {
                clsNegValStringAux.Clear();
                clsNegValStringAux.Carga("Ambito", strAmbito, false, false, 0, false, 0);
                if (clsNegValStringAux.MsgError == "")
                    _Ambito = clsNegValStringAux.Cadena;
                else
                    strMensaje = clsNegValStringAux.MsgError;
            }

            return strMensaje;
        }

        /// <summary>
        /// Builds a contabilidad entry without attaching it to LstCotabilidad;
        /// clsNegComplementoINE.Contabilidad is the method that attaches entries.
        /// </summary>
        public ClsNegComlementoINEEntidadContabilidad Contabilidad(int intIdContabilidad)
        {
            ClsNegComlementoINEEntidadContabilidad ClsObjnegComlementoINEEntidadContabilidadAux = new ClsNegComlementoINEEntidadContabilidad();

            ClsObjnegComlementoINEEntidadContabilidadAux.carga(intIdContabilidad);

            return ClsObjnegComlementoINEEntidadContabilidadAux;
        }
            
    }

    public class ClsNegComlementoINEEntidadContabilidad
    {
        private int _IdContabilidad;

        public int IdContabilidad
        {
            get { return _IdContabilidad; }
            set { _IdContabilidad = value; }
        }
        
        /// <summary>
        /// Validates an integer id with ClsNegValEntero and stores its Entero result only when
        /// MsgError is empty; otherwise IdContabilidad keeps its previous value.
        /// </summary>
        public string carga(int intIdContabilidad)
        {
            string strMensaje = "";
            ClsNegValEntero ClsNegValEnteroAux = new ClsNegValEntero();


            if (strMensaje == "")
            {
                ClsNegValEnteroAux.Clear();
                ClsNegValEnteroAux.Carga("IdContabilidad", intIdContabilidad, false, true, 6, true, 6);
                if (ClsNegValEnteroAux.MsgError == "")
                    _IdContabilidad = ClsNegValEnteroAux.Entero;
                else
                    strMensaje = ClsNegValEnteroAux.MsgError;
            }

            return strMensaje;
        }
    }
}

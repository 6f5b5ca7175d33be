/*
 * Collects disability entries for the complement. AgregarIncapacidad builds a ClsNegIncapacidad,
 * validates it through its Cargar, and appends it only on an empty message, returning that message
 * either way.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using ClbUtiTorreNia;
using JalveNo.ComplementoPagoNomina;
namespace JalveNo
{
    public class ClsNegCompNominaIncapacidades
    {
        /// <summary>
        /// Created on the first accepted entry, so it is null when none was added. Duplicates are
        /// not detected and are appended again.
        /// </summary>
        List<ClsNegIncapacidad> _lstNegIncapacidad;

        public List<ClsNegIncapacidad> LstNegIncapacidad
        {
            get { return _lstNegIncapacidad; }
            set { _lstNegIncapacidad = value; }
        }
        
        public string AgregarIncapacidad(decimal dcmDiasIncapacidad, int intTipoIncapacidad, decimal dcmDescuento)
        {
            string Msg = "";
            ClsNegIncapacidad objNegIncapacidad = new ClsNegIncapacidad();
            Msg = objNegIncapacidad.Cargar(dcmDiasIncapacidad, intTipoIncapacidad, dcmDescuento);
            if (Msg == "")
            {
                if (_lstNegIncapacidad == null) _lstNegIncapacidad = new List<ClsNegIncapacidad>();
                _lstNegIncapacidad.Add(objNegIncapacidad);
            }
            return Msg;
        }  
    }
}

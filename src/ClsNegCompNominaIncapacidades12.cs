/*
 * Keeps the list of disability entries. CargarListaIncapacidad validates each entry through a
 * fresh ClsNegCompNominaIncapacidad and appends it only on an empty message, creating the list on
 * the first success, so the list is null until then.
 */
using System.Collections.Generic;

namespace JalveNo
{
    public class ClsNegCompNominaIncapacidades12
    {
        #region Declaraciones
        private List<ClsNegCompNominaIncapacidad> _lstNegIncapacidad;
        public List<ClsNegCompNominaIncapacidad> LstNegIncapacidad { get { return _lstNegIncapacidad; } set { _lstNegIncapacidad = value; } }
        #endregion

        #region Instancias

        public string CargarListaIncapacidad(int intDiasIncapacidad, string strTipoIncapacidad, decimal dcmImporteMonetario)
        {
            string strMsg = "";
            ClsNegCompNominaIncapacidad ObjIncapacidad = new ClsNegCompNominaIncapacidad();
            // A rejected entry is discarded and its message returned, and entries added earlier
            // stay in place.
            strMsg = ObjIncapacidad.Cargar(intDiasIncapacidad, strTipoIncapacidad, dcmImporteMonetario);
            if (strMsg == "")
            {
                if (_lstNegIncapacidad == null)
                    _lstNegIncapacidad = new List<ClsNegCompNominaIncapacidad>();
                _lstNegIncapacidad.Add(ObjIncapacidad);
            }
            return strMsg;
        }
        #endregion
    }
}

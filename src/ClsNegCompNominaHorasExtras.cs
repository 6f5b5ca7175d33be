/*
 * Collects overtime entries. Each call builds a ClsNegHoraExtra, lets its Cargar validate the
 * values, and appends it only when that call returns an empty message, which is then passed back
 * to the caller.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using ClbUtiTorreNia;
using JalveNo.ComplementoPagoNomina;

namespace JalveNo
{
    public class ClsNegCompNominaHorasExtras
    {
        /// <summary>
        /// Null until the first entry is accepted; a rejected entry leaves the list as it was.
        /// </summary>
        private List<ClsNegHoraExtra> _lstNegHorasExtra;

        public List<ClsNegHoraExtra> LstNegHorasExtra
        {
            get { return _lstNegHorasExtra; }
            set { _lstNegHorasExtra = value; }
        }

        public string AgregarHoraExtra(int intDias, TipoHoras enumTipoHoras, int intHorasExtra, decimal dcmImportePagado)
        {
            string Msg = "";
            ClsNegHoraExtra objNegHoraExtra = new ClsNegHoraExtra();
            Msg = objNegHoraExtra.Cargar( intDias, enumTipoHoras,intHorasExtra,dcmImportePagado);
            if (Msg == "")
            {
                if (_lstNegHorasExtra == null) _lstNegHorasExtra = new List<ClsNegHoraExtra>();
                _lstNegHorasExtra.Add(objNegHoraExtra);
            }
            return Msg;
        }
    }
}

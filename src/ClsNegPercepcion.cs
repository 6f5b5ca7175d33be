/*
 * Holds one perception line of a payroll. Cargar checks the type, key and concept with
 * ClsNegValString, then copies the two amounts. The checks run in order and stop at the first
 * failure, whose message is returned. Fields checked before the failure are already overwritten,
 * and later ones keep their old values. The public setters bypass all checks.
 */
namespace JalveNo
{
    public class ClsNegPercepcion
    {
        private string _TipoPercepcion, _Clave, _Concepto;      
        private decimal _ImporteGravado, _ImporteExento;

        public decimal ImporteGravado
        {
            get { return _ImporteGravado; }
            set { _ImporteGravado = value; }
        }

        public decimal ImporteExento
        {
            get { return _ImporteExento; }
            set { _ImporteExento = value; }
        }

        public string Concepto
        {
            get { return _Concepto; }
            set { _Concepto = value; }
        }

        public string Clave
        {
            get { return _Clave; }
            set { _Clave = value; }
        }

        public string TipoPercepcion
        {
            get { return _TipoPercepcion; }
            set { _TipoPercepcion = value; }
        }
      
        public string Cargar(string strTipoPercepcion, string strClave, string strConcepto, decimal dcmImporteGravado, decimal dcmImporteExento)
        {           
            string strMsgError="";            
            ClsNegValString objValString= new ClsNegValString();
            ClsNegValEntero objValEntero = new ClsNegValEntero();

            if (strMsgError == "")
            {
                objValString.Clear();
                // Required, with exactly 3 characters: "001" passes while "01" and "0012" fail.
                objValString.Carga("TipoPercepcion", strTipoPercepcion, true, true, 3, true, 3);
                if (objValString.MsgError == "")
                    _TipoPercepcion = objValString.Cadena;
                else
                    strMsgError = objValString.MsgError;
            }  
            
            if (strMsgError == "")
            {
                objValString.Clear();
                // Required, 3 to 15 characters after trimming: "AB" fails the minimum, while "ABC"
                // passes.
                objValString.Carga("Clave", strClave, true, true, 3, true, 15);
                if (objValString.MsgError == "")
                    _Clave = objValString.Cadena;
                else
                    strMsgError = objValString.MsgError;
            }
                      
            if (strMsgError == "")
            {
                objValString.Clear();
                // Required, 1 to 100 characters.
                objValString.Carga("Concepto", strConcepto, true, true, 1, true, 100);
                if (objValString.MsgError == "")
                    _Concepto = objValString.Cadena;
                else
                    strMsgError = objValString.MsgError;
            }

            if (strMsgError == "")
            {
                // Both amounts are copied unchecked, so zero or negative values are stored.
                _ImporteGravado = dcmImporteGravado;
            }

            if (strMsgError == "")
            {
                _ImporteExento = dcmImporteExento;
            }

            // "" on success, otherwise the first validator message; a null string argument throws
            // from Trim instead.
            return strMsgError;
        }
    }
}

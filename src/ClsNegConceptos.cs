/*
 * Holds one line item of the voucher: quantity, unit, identifier, description, unit value, amount
 * and a property-account number. All values are read-only from outside, so Cargar is the only way
 * to set them. Cargar validates each argument in turn with a string or amount validator, stores
 * the accepted value and stops at the first error. It returns that error's message, or an empty
 * string on success. A failed call leaves fields set by earlier steps in place.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace JalveNo
{
    public class ClsNegConceptos
    {
        private decimal _Cantidad;
        private string _Unidad;
        private string _NoIdentificacion;
        private string _Descripcion;
        private decimal _ValorUnitario;
        private decimal _Importe;
        
        

        public decimal Cantidad
        {
            get { return _Cantidad; } 
        }

        public string Unidad
        {
            get { return _Unidad; }            
        }
        public string NoIdentificacion 
        {
            get { return _NoIdentificacion; }       
        }
        public string Descripcion 
        { 
            get { return _Descripcion; }  
        }
        public decimal ValorUnitario  
        {
            get { return _ValorUnitario; }
        }
        
         public decimal Importe  
        {
            get { return _Importe; }
            
        }
        /// <summary>
        /// Starts null and stays null unless Cargar receives a non-null number, so null means the
        /// number was never supplied.
        /// </summary>
        private string _NumCuentaPredial = null;
        public string NumCuentaPredial
        {
            get { return _NumCuentaPredial; }
        }

        /// <summary>
        /// Each amount is validated alone; Cargar does not check that Importe equals Cantidad times
        /// ValorUnitario. Quantity 2 at 50 with an Importe of 90 is stored as given if each value
        /// passes its own check.
        /// </summary>
        public string Cargar(decimal dcmCantidad,
                          string strUnidad,
                          string strNoIdentificacion,
                          string strDescripcion,
                          decimal dcmValorUnitario,
                          decimal dcmImporte,
                          string strNumCuentaPredial
            )
        {
            string strError="";
            ClsNegValString oValString = new ClsNegValString();
            // Both validators are reused for every field, with Clear called before each check.
            ClsNegValImporte oValImporte = new ClsNegValImporte();

            if (strError == "")
            {
                oValImporte.Clear();
                oValImporte.Carga("Cantidad", dcmCantidad, true, false, 0, false, 0);
                if (oValImporte.MsgError == "")
                    _Cantidad = oValImporte.Importe;
                else strError = oValImporte.MsgError;
            }



            if (strError == "")
            {
                oValString.Clear();
                oValString.Carga("unidad", strUnidad, true, true, 1, false, 0);
                if (oValString.MsgError == "")
                    _Unidad = oValString.Cadena;
                else strError = oValString.MsgError;
            }

            

            if (strError == "")
            {
                oValString.Clear();
                oValString.Carga("NoIdentificacion", strNoIdentificacion, false, true, 1, false, 0);
                if (oValString.MsgError == "")
                    _NoIdentificacion = oValString.Cadena;
                else strError = oValString.MsgError;
            }

            if (strError == "")
            {
                oValString.Clear();
                oValString.Carga("Descripcion", strDescripcion, true, true, 1, false, 0);
                if (oValString.MsgError == "")
                    _Descripcion = oValString.Cadena;
                else strError = oValString.MsgError;
            }
           

            if (strError == "")
            {
                oValImporte.Clear();
                oValImporte.Carga("ValorUnitario", dcmValorUnitario, true, false, 0, false, 0);
                if (oValImporte.MsgError == "")
                    _ValorUnitario = oValImporte.Importe;
                else strError = oValImporte.MsgError;
            }
                
            
            
            if (strError == "")
            {
                oValImporte.Clear();
                oValImporte.Carga("Importe", dcmImporte, true, false, 0, false, 0);
                if (oValImporte.MsgError == "")
                    _Importe = oValImporte.Importe;
                else strError = oValImporte.MsgError;
            }


            if (strError == "")
            {
                // A null predial number skips the check and keeps the previous value. Any non-null
                // string, including an empty one, goes through the validator and can produce an
                // error.
                if (strNumCuentaPredial != null)
                {
                    oValString.Clear();
                    oValString.Carga("NumCuentaPredial", strNumCuentaPredial, false, true, 1, false, 0);
                    if (oValString.MsgError == "")
                        _NumCuentaPredial = oValString.Cadena;
                    else strError = oValString.MsgError;
                }
            }

            // Empty on success; otherwise the first validator message. A bad Cantidad, for
            // instance, is reported before Unidad is ever looked at.
            return strError;
        }
    }
}

/*
 * Holds the fifteen fields of a customer addenda. They can be set one at a time through the
 * properties or all at once through Carga. Carga copies each argument into its field. It returns
 * an empty string on success or the exception message otherwise, the same convention the other
 * Cargar methods use. No value is validated, so null or empty strings and zero or negative numbers
 * are stored exactly as given.
 */
using System;

namespace JalveNo
{
    //Datos de la addenda del cliente
    public class ClsNegAddTalvatec
    {
        #region variables Miembro

        /// <summary>
        /// Numeric fields default to zero and string fields default to null until Carga or a setter
        /// assigns them.
        /// </summary>
        private int _NumerodeVersionAdenda;
        private int _ClasedeDocumento;
        private string _NumerodeSociedad;
        private string _NumerodeProveedor;
        /// <summary>
        /// The order number is stored as a long so values beyond the int range, such as 3000000000,
        /// fit without overflow.
        /// </summary>
        private long _NumerodePedido;
        private string _Moneda;
        private string _NumerodeEntrada;
        private string _NumerodeRemision;
        private string _NumerodeSocio;
        private string _CentrodeCosto;
        /// <summary>
        /// The start and end of the settlement period are plain strings. No date format is checked,
        /// and nothing checks that the start comes before the end.
        /// </summary>
        private string _InicioPeriodoLiquidacion;
        private string _FinPeriodoLiquidacion;
        /// <summary>
        /// The two retention codes are stored independently. Nothing checks that they differ or
        /// that the second is set only when the first one is.
        /// </summary>
        private string _CodigoRetencion1;
        private string _CodigoRetencion2;
        private string _CorreoElectronico;

        #endregion

        #region Propiedades

        /// <summary>
        /// Each property reads and writes its backing field directly. Setting a property after
        /// Carga overwrites the value Carga stored, so the last write wins.
        /// </summary>
        public int NumerodeVersionAdenda
        {
            get { return _NumerodeVersionAdenda; }
            set { _NumerodeVersionAdenda = value; }
        }//NumerodeVersionAdenda

        public int ClasedeDocumento
        {
            get { return _ClasedeDocumento; }
            set { _ClasedeDocumento = value; }
        }//ClasedeDocumento

        public string NumerodeSociedad
        {
            get { return _NumerodeSociedad; }
            set { _NumerodeSociedad = value; }
        }//NumerodeSociedad

        public string NumerodeProveedor
        {
            get { return _NumerodeProveedor; }
            set { _NumerodeProveedor = value; }
        }//NumerodeProveedor

        public long NumerodePedido
        {
            get { return _NumerodePedido; }
            set { _NumerodePedido = value; }
        }//NumerodePedido

        public string Moneda
        {
            get { return _Moneda; }
            set { _Moneda = value; }
        }//Moneda

        public string NumerodeEntrada
        {
            get { return _NumerodeEntrada; }
            set { _NumerodeEntrada = value; }
        }//NumerodeEntrada

        public string NumerodeRemision
        {
            get { return _NumerodeRemision; }
            set { _NumerodeRemision = value; }
        }//NumerodeRemision

        public string NumerodeSocio
        {
            get { return _NumerodeSocio; }
            set { _NumerodeSocio = value; }
        }//NumerodeSocio

        public string CentrodeCosto
        {
            get { return _CentrodeCosto; }
            set { _CentrodeCosto = value; }
        }//CentrodeCosto

        public string InicioPeriodoLiquidacion
        {
            get { return _InicioPeriodoLiquidacion; }
            set { _InicioPeriodoLiquidacion = value; }
        }//InicioPeriodoLiquidacion

        public string FinPeriodoLiquidacion
        {
            get { return _FinPeriodoLiquidacion; }
            set { _FinPeriodoLiquidacion = value; }
        }//FinPeriodoLiquidacion

        public string CodigoRetencion1
        {
            get { return _CodigoRetencion1; }
            set { _CodigoRetencion1 = value; }
        }//CodigoRetencion1

        public string CodigoRetencion2
        {
            get { return _CodigoRetencion2; }
            set { _CodigoRetencion2 = value; }
        }//CodigoRetencion2

        public string CorreoElectronico
        {
            get { return _CorreoElectronico; }
            set { _CorreoElectronico = value; }
        }//CorreoElectronico

        #endregion

        #region Métodos

        /// <summary>
        /// Asigna los datos de la addenda
        /// </summary>
        /// <returns>Retorna cadena vacía si es exitoso, de lo contrario el mensaje de error</returns>
        public string Carga(int intNumerodeVersionAdenda, int intClasedeDocumento, string strNumerodeSociedad,
            string strNumerodeProveedor, long intNumerodePedido, string strMoneda, string strNumerodeEntrada,
            string strNumerodeRemision, string strNumerodeSocio, string strCentrodeCosto,
            string strInicioPeriodoLiquidacion, string strFinPeriodoLiquidacion, string strCodigoRetencion1,
            string strCodigoRetencion2, string strCorreoElectronico)
        {
            // The message starts empty, and it stays empty when every assignment completes, which
            // tells the caller the call succeeded.
            string strMsg = "";
            try
            {
                // Calling Carga again replaces all fifteen values, including with null or empty
                // arguments, so earlier data is not kept.
                _NumerodeVersionAdenda = intNumerodeVersionAdenda;
                _ClasedeDocumento = intClasedeDocumento;
                _NumerodeSociedad = strNumerodeSociedad;
                _NumerodeProveedor = strNumerodeProveedor;
                // The long argument is copied as is, so an order number of zero or a negative
                // order number is accepted.
                _NumerodePedido = intNumerodePedido;
                _Moneda = strMoneda;
                _NumerodeEntrada = strNumerodeEntrada;
                _NumerodeRemision = strNumerodeRemision;
                _NumerodeSocio = strNumerodeSocio;
                _CentrodeCosto = strCentrodeCosto;
                _InicioPeriodoLiquidacion = strInicioPeriodoLiquidacion;
                _FinPeriodoLiquidacion = strFinPeriodoLiquidacion;
                _CodigoRetencion1 = strCodigoRetencion1;
                _CodigoRetencion2 = strCodigoRetencion2;
                _CorreoElectronico = strCorreoElectronico;
            }//try
            catch (Exception ex)
            {
                // Only the message text reaches the caller, not the exception type or stack trace.
                strMsg = ex.Message;
            }//catch
            // Callers test for an empty string to know that the addenda data was assigned.
            return strMsg;
        }//Carga

        #endregion
    }//ClsNegAddTalvatec
}//namespace

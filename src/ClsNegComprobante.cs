/*
 * Holds the header data of a fiscal voucher and fills most of it through one validating Carga
 * call. Carga checks the arguments one at a time in a fixed order with string and amount
 * validators. It stores each accepted value and stops at the first error, whose message it
 * returns; an empty string means every field was stored. Because fields are written as they pass,
 * a failed call leaves earlier fields updated and later ones unchanged. The schema and namespace
 * fields, the seal and the certificate data are set only through their properties, and property
 * setters bypass all checks.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace JalveNo
{
    public class ClsNegComprobante
    {
             
        private string _xsi_schemaLocation;
        private string _xmlns_xsi;
        private string _xmlns_cfdi;
        private string _version;
        private string _serie;
        private string _folio;
        private DateTime _fecha;        
        private string _sello;        
        private string _formaDePago;
        private string _noCertificado;
        private string _Certificado;
        private string _condicionesDePago;
        private decimal _subTotal;
        private decimal _descuento;
        private string _motivoDescuento;
        private string _tipocambio;
        private string _moneda;
        private decimal _total;
        private string _metodoDePago;
        private TipoDeComprobante _tipoComprobante;
        private string _lugarExpedicion;
        private string _numCtaPago;
        private string _folioFiscalOrig;
        private string _serieFolioFiscalOrig;
        private decimal  _montoFolioFiscalOrig;

        /// <summary>
        /// 1900-01-01 marks the original-folio date as not given. Carga replaces it only when the
        /// caller passes a different date.
        /// </summary>
        private DateTime _fechaFolioFiscalOrig = DateTime.Parse("1900-01-01");

        /// <summary>
        /// Every new instance starts with Version "3.2"; Carga never changes it, only the Version
        /// setter does.
        /// </summary>
        public ClsNegComprobante()
        {
            _version = "3.2";
        }
        /// <summary>
        /// The properties are plain get/set pairs over the fields above. A value assigned through
        /// them never passes the validators in Carga, and FechaFolioFiscalOrig will also accept the
        /// 1900-01-01 marker directly.
        /// </summary>
        public string Xsi_schemaLocation {
            get { return _xsi_schemaLocation; }
            set { _xsi_schemaLocation = value; }
        }

        public string Xmlns_xsi {
            get { return _xmlns_xsi; }
            set { _xmlns_xsi = value; }
        }

        public string Xmlns_cfdi {
            get { return _xmlns_cfdi; }
            set { _xmlns_cfdi = value; }
        }

        public string Version  {
            get { return _version; }
            set { _version = value; }
        }
        public string serie
        {
            get { return _serie; }
            set { _serie = value; }
        }
        public string folio {
            get { return _folio; }
            set { _folio = value; }
        }
        public DateTime fecha
        {
            get { return _fecha; }
            set { _fecha = value; }
        }
        public string sello 
        {
            get { return _sello; }
            set { _sello = value; }
        }
        public string formaDePago {
            get { return _formaDePago; }
            set { _formaDePago = value; }
        }
        public string noCertificado {
            get { return _noCertificado; }
            set { _noCertificado = value; }
        }
        public string Certificado  {
            get { return _Certificado; }
            set { _Certificado = value; }
        }
        public string condicionesDePago {
            get { return _condicionesDePago; }
            set { _condicionesDePago = value; }
        }
        public decimal subTotal  {
            get { return _subTotal; }
            set { _subTotal = value; }
        }
        public decimal descuento  {
            get { return _descuento; }
            set { _descuento = value; }
        }
        public string motivoDescuento  {
            get { return _motivoDescuento; }
            set { _motivoDescuento = value; }
        }
        public string Tipocambio  {
            get { return _tipocambio; }
            set { _tipocambio = value; }
        }
        public string Moneda  {
            get { return _moneda; }
            set { _moneda = value; }
        }
        public decimal total  {
            get { return _total; }
            set { _total = value; }
        }
        public string metodoDePago  {
            get { return _metodoDePago; }
            set { _metodoDePago = value; }
        }
        public TipoDeComprobante tipoComprobante  {
            get { return _tipoComprobante; }
            set { _tipoComprobante = value; }
        }
        public string LugarExpedicion
        {
            get { return _lugarExpedicion; }
            set { _lugarExpedicion = value; }
        }
        public string NumCtaPago
        {
            get { return _numCtaPago; }
            set { _numCtaPago = value; }
        }
        public string FolioFiscalOrig
        {
            get { return _folioFiscalOrig; }
            set { _folioFiscalOrig = value; }   
        }
         public string SerieFolioFiscalOrig
        {
            get { return _serieFolioFiscalOrig; }
            set { _serieFolioFiscalOrig = value; }   
        }
        public DateTime FechaFolioFiscalOrig
        {
            get { return _fechaFolioFiscalOrig; }
            set { _fechaFolioFiscalOrig = value; }   
        }
        public decimal MontoFolioFiscalOrig
        {
             get { return _montoFolioFiscalOrig; }
             set { _montoFolioFiscalOrig = value; }   
        }
        /// <summary>
        /// Validates and stores the header in the order of the blocks below. Each block runs only
        /// while strError is still empty, so the first failing field decides the returned message.
        /// Accepted values are taken from the validators' Cadena or Importe rather than the raw
        /// arguments.
        /// </summary>
        public string Carga(string strSerie,
                            string strFolio,
                            DateTime dtpFecha,
                            string strFormaDePago,
                            string strCondicionesDePago,
                            decimal dcmSubTotal,
                            decimal dcmDescuento,
                            string strMotivoDescuento,
                            string strTipocambio,
                            string strMoneda,
                            decimal dcmTotal,
                            string strMetodoDePago,
                            TipoDeComprobante enumTipoDeComprobante,
                            string strLugarExpedicion,
                            string strNumCtaPago,
                            string strFolioFiscalOrig,
                            string strSerieFolioFiscalOrig,
                            DateTime dtpFechaFolioFiscalOrig,
                            decimal dcmMontoFolioFiscalOrig
                            )
        {
            string strError = "";
            ClsNegValEntero oValEntero = new ClsNegValEntero();
            ClsNegValBigEntero oValBigEntero = new ClsNegValBigEntero();
            // One string validator and one amount validator are reused for every field, and each
            // block calls Clear on them before Carga, so each check starts from a cleared
            // validator.
            ClsNegValString oValString = new ClsNegValString();
            ClsNegValImporte oValImporte = new ClsNegValImporte();

            // This first guard always passes because strError was just set to "". The same guard
            // on later blocks makes them skip once any earlier block has failed.
            if (strError == "")
            {
                oValString.Clear();
                // Serie and Folio are the only string checks here that pass a nonzero last
                // argument, 10 and 20.
                oValString.Carga("Serie", strSerie, false, true, 1, true, 10);
                if (oValString.MsgError == "")
                    _serie = oValString.Cadena;
                else strError = oValString.MsgError;
            }



            if (strError == "")
            {
                oValString.Clear();
                oValString.Carga("Folio", strFolio, false, true, 1, true, 20);
                if (oValString.MsgError == "")
                {

                        int intValue=0;
                        // After the generic check, every character of the raw strFolio must parse
                        // as an int on its own, which only the digits 0 to 9 do. "00123" passes,
                        // while "12A" fails at index 2; signs, spaces and decimal points fail too.
                        for( int index = 0; index < strFolio.Length; index++){
                           
                            if(!int.TryParse(strFolio[index].ToString(), out intValue))
                            {
                                strError = "Folio: Formato Invalido";
                                // On a bad character _folio is cleared rather than left holding a
                                // value from an earlier call.
                                _folio = "";
                                break;
                            }
                        }
                        if (strError == "")
                            _folio = oValString.Cadena;
                }
                else strError = oValString.MsgError;
            }
            

            if (strError == "")
            {
                oValString.Clear();
                oValString.Carga("Forma de pago", strFormaDePago, true, false, 0, false, 0);
                if (oValString.MsgError == "")
                    _formaDePago = oValString.Cadena;
                else strError = oValString.MsgError;
            }
           
           
            if (strError == "")
            {
                oValString.Clear();
                oValString.Carga("Condiciones de pago", strCondicionesDePago, false, true, 1, false, 0);
                if (oValString.MsgError == "")
                    _condicionesDePago = oValString.Cadena;
                else strError = oValString.MsgError;
            }
           
            // Amounts go through ClsNegValImporte and are stored from its Importe property.
            if (strError == "")
            {
                oValImporte.Clear();
                oValImporte.Carga("Sub Total", dcmSubTotal, true, false, 0, false, 0);
                if (oValImporte.MsgError == "")
                    _subTotal = oValImporte.Importe;
                else strError = oValImporte.MsgError;
            }
            if (strError == "")
            {
                oValImporte.Clear();
                oValImporte.Carga("Descuento", dcmDescuento, false, false, 0, false, 0);
                if (oValImporte.MsgError == "")
                    _descuento = oValImporte.Importe;
                else strError = oValImporte.MsgError;
            }


            if (strError == "")
            {
                oValString.Clear();
                // Motivo Descuento is checked on its own, whatever Descuento holds; the two
                // arguments are not tied together here.
                oValString.Carga("Motivo Descuento", strMotivoDescuento, false, true, 1, false, 0);
                if (oValString.MsgError == "")
                    _motivoDescuento = oValString.Cadena;
                else strError = oValString.MsgError;
            }
            if (strError == "")
            {
                oValString.Clear();
                // TipoCambio, Moneda, FolioFiscalOrig and SerieFolioFiscalOrig all pass the same
                // false, false, 0, false, 0 arguments, so they get identical checks.
                oValString.Carga("TipoCambio", strTipocambio, false, false, 0, false, 0);
                if (oValString.MsgError == "")
                    _tipocambio = oValString.Cadena;
                else strError = oValString.MsgError;
            }
            if (strError == "")
            {
                oValString.Clear();
                oValString.Carga("Moneda", strMoneda, false, false, 0, false, 0);
                if (oValString.MsgError == "")
                    _moneda = oValString.Cadena;
                else strError = oValString.MsgError;
            }
          
          
            // Sub Total, Descuento and Total are each checked alone. Carga does not compare Total
            // with Sub Total minus Descuento.
            if (strError == "")
            {
                oValImporte.Clear();
                oValImporte.Carga("Total", dcmTotal, true, false, 0, false, 0);
                if (oValImporte.MsgError == "")
                    _total = oValImporte.Importe;
                else strError = oValImporte.MsgError;
            }



            if (strError == "")
            {
                oValString.Clear();
                oValString.Carga("Metodo de pago", strMetodoDePago, true, true, 1, false, 0);                
                if (oValString.MsgError == "")
                    _metodoDePago = oValString.Cadena;
                else strError = oValString.MsgError;
            }



            // The voucher type and the date are stored as given, with no validator, but only if
            // every earlier check passed.
            if (strError == "")
                _tipoComprobante = enumTipoDeComprobante;


            if (strError == "")
            {
                _fecha = dtpFecha;

            }
          


            if (strError == "")
            {
                oValString.Clear();
                oValString.Carga("LugarExpedicion", strLugarExpedicion, true, true, 1, false, 0);
                if (oValString.MsgError == "")
                    _lugarExpedicion = oValString.Cadena;
                else strError = oValString.MsgError;
            }

            if (strError == "")
            {
                oValString.Clear();
                // NumCtaPago passes 4 in the fifth argument, where the other string checks pass 0
                // or 1.
                oValString.Carga("NumCtaPago", strNumCtaPago, false, true, 4, false, 0);
                if (oValString.MsgError == "")
                    _numCtaPago = oValString.Cadena;
                else strError = oValString.MsgError;
            }

            if (strError == "")
            {
                oValString.Clear();
                oValString.Carga("FolioFiscalOrig", strFolioFiscalOrig, false, false, 0, false, 0);
                if (oValString.MsgError == "")
                    _folioFiscalOrig = oValString.Cadena;
                else strError = oValString.MsgError;
            }
            if (strError == "")
            {
                oValString.Clear();
                oValString.Carga("SerieFolioFiscalOrig", strSerieFolioFiscalOrig, false, false, 0, false, 0);
                if (oValString.MsgError == "")
                    _serieFolioFiscalOrig = oValString.Cadena;
                else strError = oValString.MsgError;
            }

            if (strError == "")
            {
                // Passing the 1900-01-01 marker leaves _fechaFolioFiscalOrig as it was. A reused
                // object therefore keeps the date from an earlier call instead of resetting to the
                // marker.
                if(dtpFechaFolioFiscalOrig!=DateTime.Parse("1900-01-01"))
                    _fechaFolioFiscalOrig = dtpFechaFolioFiscalOrig;
            }

            if (strError == "")
            {
                oValImporte.Clear();
                oValImporte.Carga("MontoFolioFiscalOrig", dcmMontoFolioFiscalOrig, false, false, 0, false, 0);
                if (oValImporte.MsgError == "")
                    _montoFolioFiscalOrig = oValImporte.Importe;
                else strError = oValImporte.MsgError;
            }


            // Empty when every block passed; otherwise the message of the first failing field, for
            // example "Folio: Formato Invalido" when the folio holds a non-digit.
            return strError;
        }


    }
}

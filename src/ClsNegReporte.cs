/*
 * Collects ClsReporte rows in memory and appends them as pipe-delimited lines to a text file named
 * after the report. Rows are added with AddRenglon, then GenerarReporte formats each one through
 * CrearCadena and writes them. A failure while writing is caught and its message is exposed
 * through MsgError.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace JalveNo
{
    public class ClsNegReporte
    {

        List<ClsReporte> _lstReporte = null;
        string _NombreReporte;
        string _MsgError = "";

        public ClsNegReporte(string strNombreReporte)
        {
            _lstReporte = new List<ClsReporte>();
            _NombreReporte = strNombreReporte;
        }

        /// <summary>
        /// Builds the file name from the scheme number, the RFC and the month and year of dtFecha.
        /// For example, 2, "ABC" and a date in March give "2ABC03" followed by the four-digit year.
        /// </summary>
        public ClsNegReporte(int intNumeroEsquema, DateTime dtFecha, string strRFCEmisor)
        {
            _lstReporte = new List<ClsReporte>();
            _NombreReporte = intNumeroEsquema + strRFCEmisor + dtFecha.ToString("MMyyyy");
            
        }

        /// <summary>
        /// Same naming rule, using the current local month and year.
        /// </summary>
        public ClsNegReporte(int intNumeroEsquema, string strRFCEmisor)
        {
            _lstReporte = new List<ClsReporte>();
            _NombreReporte = intNumeroEsquema + strRFCEmisor + DateTime.Now.ToString("MMyyyy");
        }

        public void AddRenglon(ClsReporte objReporte)
        {
            _lstReporte.Add(objReporte);
        }

        /// <summary>
        /// Returns false without touching the disk when no rows were added. The file is opened in
        /// append mode, so generating twice under the same name writes the rows again after the
        /// earlier ones. An exception while opening the file happens outside the try, so it reaches
        /// the caller instead of MsgError.
        /// </summary>
        public bool GenerarReporte(string strRuta)
        {
            bool bolListo = false;
            StreamWriter objStreamWriter;

            if (_lstReporte.Count > 0)
            {
                strRuta = Path.Combine(strRuta, _NombreReporte + ".txt");
                objStreamWriter = new StreamWriter(strRuta, true);
                try
                {
                    foreach (var objReporte in _lstReporte)
                    {
                        objStreamWriter.WriteLine(CrearCadena(objReporte));
                    }
                    objStreamWriter.Close();
                    objStreamWriter.Dispose();
                    bolListo = true;
                }
                catch (Exception ex)
                {
                    _MsgError = ex.Message;
                    bolListo = false;
                }
            }

            return bolListo;
        }

        public string MsgError
        {
            get { return _MsgError; }
        }

        /// <summary>
        /// The line starts with a pipe and every field is followed by one, so twelve fields give
        /// thirteen pipes. Amounts use two decimals, so 1234.5 becomes 1234.50, with the decimal
        /// separator taken from the current culture.
        /// </summary>
        private string CrearCadena(ClsReporte objReporte)
        {
            string strCadena = "|";
            strCadena += objReporte.RFC + "|";
            strCadena += objReporte.Serie.Trim() + "|";
            strCadena += objReporte.NoComFiscal + "|";
            strCadena += objReporte.NoAprobacion + "|";
            strCadena += objReporte.FechaExpedicion.ToString("dd/MM/yyyy HH:mm:ss") + "|";
            strCadena += objReporte.MontoOperacion.ToString("0.00") + "|";
            // An exempt row leaves the tax column empty as two adjacent pipes, which keeps the
            // column count the same.
            strCadena += objReporte.ExentoIva ? ("|") : (objReporte.MontoImpuesto.ToString("0.00") + "|");
            strCadena += objReporte.EstadoComprobante + "|";
            strCadena += objReporte.EfectoComprobante.ToString() + "|";
            strCadena += objReporte.Pedimento.Trim() + "|";
            strCadena += objReporte.FechaPedimento.Trim() + "|";
            strCadena += objReporte.Aduana.Trim() + "|";
            return strCadena;
        }

    }
}

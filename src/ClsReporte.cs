/*
 * Holds the data of one fiscal document for a report as plain properties with no checks. The
 * constructor sets every string field to "" and ExentoIva to false, so the strings read as ""
 * until assigned. The date, amounts, state and effect keep their type defaults.
 */
using System;

namespace JalveNo
{
    public class ClsReporte
    {
        private string _RFC;
        private string _Serie;
        private string _NoComFiscal;
        private string _NoAprobacion;
        /// <summary>
        /// Reads as DateTime.MinValue until set.
        /// </summary>
        private DateTime _FechaExpedicion;
        private decimal _MontoOperacion;
        private decimal _MontoImpuesto;
        private int _EstadoComprobante;
        /// <summary>
        /// Reads as '\0' until set, since the constructor leaves it alone.
        /// </summary>
        private char _EfectoComprobante;
        private string _Pedimento;
        /// <summary>
        /// Kept as text, not a DateTime, so no date format is checked or applied.
        /// </summary>
        private string _FechaPedimento;
        private string _Aduana;
        private bool _ExentoIva;
        
        public ClsReporte()
        {
            _Aduana = "";
            _FechaPedimento = "";
            _NoComFiscal = "";
            _Pedimento = "";
            _Serie = "";
            _RFC = "";
            _NoAprobacion = "";
            _ExentoIva = false;
        }

        public string Aduana
        {
            get { return _Aduana; }
            set { _Aduana = value; }
        }

        public string FechaPedimento
        {
            get { return _FechaPedimento; }
            set { _FechaPedimento = value; }
        }

        public string Pedimento
        {
            get { return _Pedimento; }
            set { _Pedimento = value; }
        }

        public char EfectoComprobante
        {
            get { return _EfectoComprobante; }
            set { _EfectoComprobante = value; }
        }

        public int EstadoComprobante
        {
            get { return _EstadoComprobante; }
            set { _EstadoComprobante = value; }
        }

        public decimal MontoImpuesto
        {
            get { return _MontoImpuesto; }
            set { _MontoImpuesto = value; }
        }

        public decimal MontoOperacion
        {
            get { return _MontoOperacion; }
            set { _MontoOperacion = value; }
        }

        public DateTime FechaExpedicion
        {
            get { return _FechaExpedicion; }
            set { _FechaExpedicion = value; }
        }

        public string NoAprobacion
        {
            get { return _NoAprobacion; }
            set { _NoAprobacion = value; }
        }

        public string NoComFiscal
        {
            get { return _NoComFiscal; }
            set { _NoComFiscal = value; }
        }

        public string Serie
        {
            get { return _Serie; }
            set { _Serie = value; }
        }

        public string RFC
        {
            get { return _RFC; }
            set { _RFC = value; }
        }

        public bool ExentoIva
        {
            get { return _ExentoIva; }
            set { _ExentoIva = value; }
        }
    }
}

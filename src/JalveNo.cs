/*
 * Holds data for two groups of invoice records and validates their text fields. The CExt classes
 * cover an address, issuer and receiver identifiers, and a list of goods with customs quantities
 * and values. The Det classes cover buyer, seller, line items, reference identifications,
 * allowances and payment terms. Most Cargar/Carga methods run each string through a
 * ClsNegValString in the same order (Clear, then Carga with a field name, the value and fixed
 * flags and limits, then read MsgError and Cadena); an empty returned string means every field was
 * accepted. Goods must be added to ClsNegCompCExtMercancias before their descriptions, because
 * each description attaches to the most recently added goods entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalveNo;

namespace JalveNo
{
    /// <summary>
    /// Address record whose ten string fields can be set directly through the properties, bypassing
    /// validation, or all at once through Cargar, which validates them in a fixed order.
    /// </summary>
    public class ClsNegCompCExtDomicilio
    {
        private string _Calle;
        private string _NumeroExterior;
        private string _NumeroInterior;
        private string _Colonia;
        private string _Localidad;
        private string _Referencia;
        private string _Municipio;
        private string _Estado;
        private string _Pais;
        private string _CodigoPostal;

        public string Calle
        {
            get { return _Calle; }
            set { _Calle = value; }
        }
        public string NumeroExterior
        {
            get { return _NumeroExterior; }
            set { _NumeroExterior = value; }
        }
        public string NumeroInterior
        {
            get { return _NumeroInterior; }
            set { _NumeroInterior = value; }
        }
        public string Colonia
        {
            get { return _Colonia; }
            set { _Colonia = value; }
        }
        public string Localidad
        {
            get { return _Localidad; }
            set { _Localidad = value; }
        }
        public string Referencia
        {
            get { return _Referencia; }
            set { _Referencia = value; }
        }
        public string Municipio
        {
            get { return _Municipio; }
            set { _Municipio = value; }
        }
        public string Estado
        {
            get { return _Estado; }
            set { _Estado = value; }
        }
        public string Pais
        {
            get { return _Pais; }
            set { _Pais = value; }
        }
        public string CodigoPostal
        {
            get { return _CodigoPostal; }
            set { _CodigoPostal = value; }
        }

        /// <summary>
        /// Validates the ten address parts in parameter order and stops at the first rejection.
        /// Example: if Colonia fails, Calle, NumeroExterior and NumeroInterior have already been
        /// overwritten, while Localidad through CodigoPostal keep whatever they held before. The
        /// returned text is the validator's message for the failing field, or empty when all ten
        /// passed.
        /// </summary>
        public string Cargar(string strCalle, string strNumeroExterior, string strNumeroInterior,
        string strColonia, string strLocalidad, string strReferencia, string strMunicipio,
        string strEstado, string strPais, string strCodigoPostal)
        {
            // Acts as the gate for every later block: once it holds a message, no further field is
            // checked or assigned.
            string strMsgError = "";
            // One validator instance serves all ten fields, which is why each block calls Clear
            // before its own Carga.
            ClsNegValString ObjValString = new ClsNegValString();
            // This first check is always true because strMsgError was just set to empty; it keeps
            // every block in the same shape.
            if (strMsgError == "")
            {
                ObjValString.Clear();
                ObjValString.Carga("Calle", strCalle, true, true, 1, true, 100);
                // The stored value is the validator's Cadena rather than the raw argument, so the
                // property may not equal what the caller passed. On rejection the backing field is
                // left unchanged.
                if (ObjValString.MsgError == "") _Calle = ObjValString.Cadena; else strMsgError = ObjValString.MsgError;
            }
            if (strMsgError == "")
            {
                ObjValString.Clear();
                ObjValString.Carga("NumeroExterior", strNumeroExterior, false, true, 1, true, 55);
                if (ObjValString.MsgError == "") _NumeroExterior = ObjValString.Cadena; else strMsgError = ObjValString.MsgError;
            }
            if (strMsgError == "")
            {
                ObjValString.Clear();
                ObjValString.Carga("NumeroInterior", strNumeroInterior, false, true, 1, true, 55);
                if (ObjValString.MsgError == "") _NumeroInterior = ObjValString.Cadena; else strMsgError = ObjValString.MsgError;
            }
            if (strMsgError == "")
            {
                ObjValString.Clear();
                ObjValString.Carga("Colonia", strColonia, false, true, 1, true, 120);
                if (ObjValString.MsgError == "") _Colonia = ObjValString.Cadena; else strMsgError = ObjValString.MsgError;
            }
            if (strMsgError == "")
            {
                ObjValString.Clear();
                ObjValString.Carga("Localidad", strLocalidad, false, true, 1, true, 120);
                if (ObjValString.MsgError == "") _Localidad = ObjValString.Cadena; else strMsgError = ObjValString.MsgError;
            }
            if (strMsgError == "")
            {
                ObjValString.Clear();
                ObjValString.Carga("Referencia", strReferencia, false, true, 1, true, 250);
                if (ObjValString.MsgError == "") _Referencia = ObjValString.Cadena; else strMsgError = ObjValString.MsgError;
            }
            if (strMsgError == "")
            {
                ObjValString.Clear();
                ObjValString.Carga("Municipio", strMunicipio, false, true, 1, true, 120);
                if (ObjValString.MsgError == "") _Municipio = ObjValString.Cadena; else strMsgError = ObjValString.MsgError;
            }
            if (strMsgError == "")
            {
                ObjValString.Clear();
                ObjValString.Carga("Estado", strEstado, true, true, 1, true, 30);
                if (ObjValString.MsgError == "") _Estado = ObjValString.Cadena; else strMsgError = ObjValString.MsgError;
            }
            if (strMsgError == "")
            {
                ObjValString.Clear();
                // Pais is the only address field called with false, 0, false, 0 for the last four
                // arguments, unlike the 1/true/limit pattern the other fields use.
                ObjValString.Carga("Pais", strPais, true, false, 0, false, 0);
                if (ObjValString.MsgError == "") _Pais = ObjValString.Cadena; else strMsgError = ObjValString.MsgError;
            }
            if (strMsgError == "")
            {
                ObjValString.Clear();
                ObjValString.Carga("CodigoPostal", strCodigoPostal, true, true, 1, true, 12);
                if (ObjValString.MsgError == "") _CodigoPostal = ObjValString.Cadena; else strMsgError = ObjValString.MsgError;
            }
            
            // On a non-empty result, the object holds a mix of new values (fields before the
            // failure) and old values (the failing field and all after it).
            return strMsgError;
        }
    }
    /// <summary>
    /// Issuer record with a single validated identifier.
    /// </summary>
    public class ClsNegCompCExtEmisor
    {
        private string _Curp;

        public string Curp
        {
            get { return _Curp; }
            set { _Curp = value; }
        }

        public string Cargar(string strCurp)
        {
            string strMsgError = "";
            ClsNegValString ObjValString= new ClsNegValString();
            if (strMsgError == "")
            {
                ObjValString.Clear();
                // Both integer arguments are 18, the same call that ClsNegCompCExtReceptor uses
                // for its own Curp.
                ObjValString.Carga("Curp", strCurp, false, true, 18, true, 18);
                if (ObjValString.MsgError == "") _Curp = ObjValString.Cadena; else strMsgError = ObjValString.MsgError;
            }
            
            return strMsgError;
        }
    }
    /// <summary>
    /// One goods entry: three validated strings, three unvalidated decimals, and an optional list
    /// of detailed descriptions that ClsNegCompCExtMercancias creates on first use.
    /// </summary>
    public class ClsNegCompCExtMercancia
    {
        private string _NoIdentificacion;
        private string _FraccionArancelaria;
        private decimal _CantidadAduana;
        private string _UnidadAduana;
        private decimal _ValorUnitarioAduana;
        private decimal _ValorDolares;
        private List<ClsNegCompCExtDescEspecificas> _lstNegDescEspecificas;

        public string NoIdentificacion
        {
            get { return _NoIdentificacion; }
            set { _NoIdentificacion = value; }
        }
        public string FraccionArancelaria
        {
            get { return _FraccionArancelaria; }
            set { _FraccionArancelaria = value; }
        }
        public decimal CantidadAduana
        {
            get { return _CantidadAduana; }
            set { _CantidadAduana = value; }
        }
        public string UnidadAduana
        {
            get { return _UnidadAduana; }
            set { _UnidadAduana = value; }
        }
        public decimal ValorUnitarioAduana
        {
            get { return _ValorUnitarioAduana; }
            set { _ValorUnitarioAduana = value; }
        }
        public decimal ValorDolares
        {
            get { return _ValorDolares; }
            set { _ValorDolares = value; }
        }
        public List<ClsNegCompCExtDescEspecificas> LstDescEspecificas
        {
            get { return _lstNegDescEspecificas; }
            set { _lstNegDescEspecificas = value; }
        }

        /// <summary>
        /// Validates the three strings in order, with the decimals copied in between; the first
        /// rejected string stops all later steps and becomes the returned message.
        /// </summary>
        public string Cargar(string strNoIdentificacion, string strFraccionArancelaria, decimal dcmCantidadAduana,
        string strUnidadAduana, decimal dcmValorUnitarioAduana, decimal dcmValorDolares)
        {
            string strMsgError = "";
            ClsNegValString ObjValString = new ClsNegValString();
            if (strMsgError == "")
            {
                ObjValString.Clear();
                ObjValString.Carga("NoIdentificacion", strNoIdentificacion, true, true, 1, true, 100);
                if (ObjValString.MsgError == "") _NoIdentificacion = ObjValString.Cadena; else strMsgError = ObjValString.MsgError;
            }
            if (strMsgError == "")
            {
                ObjValString.Clear();
                // FraccionArancelaria and UnidadAduana are both passed with false, false, 0,
                // false, 0, unlike NoIdentificacion.
                ObjValString.Carga("FraccionArancelaria", strFraccionArancelaria, false, false, 0, false, 0);
                if (ObjValString.MsgError == "") _FraccionArancelaria = ObjValString.Cadena; else strMsgError = ObjValString.MsgError;
            }
            if (strMsgError == "")
            {
                // Decimals are not range-checked, so zero or negative amounts are stored as given;
                // they are copied only while no earlier string has failed.
                _CantidadAduana = dcmCantidadAduana;
            }
            if (strMsgError == "")
            {
                ObjValString.Clear();
                ObjValString.Carga("UnidadAduana", strUnidadAduana, false, false, 0, false, 0);
                if (ObjValString.MsgError == "") _UnidadAduana = ObjValString.Cadena; else strMsgError = ObjValString.MsgError;
            }
            if (strMsgError == "")
            {
                _ValorUnitarioAduana = dcmValorUnitarioAduana;
            }
            if (strMsgError == "")
            {
                _ValorDolares = dcmValorDolares;
            }
            
            return strMsgError;
        }

        /// <summary>
        /// Builds and validates a description, but does not add it to this entry's
        /// LstDescEspecificas; attaching it is left to the caller.
        /// </summary>
        public ClsNegCompCExtDescEspecificas AgregarDescEspecificas(out string strMsg, string strMarca, string strModelo, string strSubModelo,
        string strNumeroSerie)
        {
            strMsg = "";
            ClsNegCompCExtDescEspecificas ObjDescEspecificas = new ClsNegCompCExtDescEspecificas();
            // The returned object is handed back even when strMsg is non-empty, so callers must
            // check strMsg before using it.
            strMsg = ObjDescEspecificas.Cargar(strMarca, strModelo, strSubModelo, strNumeroSerie);
            return ObjDescEspecificas;
        }
    }
    /// <summary>
    /// Collects goods entries in the order they are added; descriptions attach to whichever entry
    /// is currently last.
    /// </summary>
    public class ClsNegCompCExtMercancias
    {
        private ClsNegCompCExtMercancia _objNegCompCExtMercancia;
        private List<ClsNegCompCExtMercancia> _lstNegMercancia;

        protected ClsNegCompCExtMercancia ObjNegCompCExtMercancia
        {
            get { return _objNegCompCExtMercancia; }
            set { _objNegCompCExtMercancia = value; }
        }
        public List<ClsNegCompCExtMercancia> LstNegMercancia
        {
            get { return _lstNegMercancia; }
            set { _lstNegMercancia = value; }
        }

        /// <summary>
        /// Builds a fresh goods entry from the arguments and appends it only when every field
        /// passed, so a rejected entry never reaches the list.
        /// </summary>
        public string CargarListaMercancia(string strNoIdentificacion, string strFraccionArancelaria,
        decimal dcmCantidadAduana, string strUnidadAduana, decimal dcmValorUnitarioAduana,
        decimal dcmValorDolares)
        {
            string strMsgError = "";
            ClsNegCompCExtMercancia ObjMercancias = new ClsNegCompCExtMercancia();
            strMsgError = ObjMercancias.Cargar(strNoIdentificacion, strFraccionArancelaria, dcmCantidadAduana,
            strUnidadAduana, dcmValorUnitarioAduana, dcmValorDolares);
            if (strMsgError == "")
            {
                // The list is created lazily on the first accepted entry, so it stays null until
                // then.
                if (_lstNegMercancia == null) _lstNegMercancia = new List<ClsNegCompCExtMercancia>();

                _lstNegMercancia.Add(ObjMercancias);
            }
            return strMsgError;
        }

        /// <summary>
        /// Attaches a detailed description to the last goods entry in the list. This requires at
        /// least one earlier successful CargarListaMercancia; with a null list the missing goods
        /// entry is reported, and with an empty list the index is -1 and throws an
        /// ArgumentOutOfRangeException.
        /// </summary>
        public string CargarListaDescEspecificas(string strMarca, string strModelo, string strSubModelo,
        string strNumeroSerie)
        {
            string strMsgError = "";
            // This temporary goods entry is used only to call AgregarDescEspecificas; it is never
            // stored, and the description ends up on the list's last entry instead.
            ClsNegCompCExtMercancia ObjMercancias = new ClsNegCompCExtMercancia();
            ClsNegCompCExtDescEspecificas ObjDescEspecificas;

            ObjDescEspecificas = ObjMercancias.AgregarDescEspecificas(out strMsgError, strMarca, strModelo,
            strSubModelo, strNumeroSerie);
            // This check runs only after the description itself passed validation, so a validation
            // message takes precedence over the missing-entry message.
            if (strMsgError == "" && _lstNegMercancia == null)
                strMsgError = "No se cuenta con encabezado de Mercancia";

            if (strMsgError == "")
            {
                // With three goods entries the count is 3, so index 2 addresses the newest one;
                // each call appends to that same entry until another goods entry is added.
                int intCount = _lstNegMercancia.Count();
                // The last entry's description list is created on first use, matching how the
                // goods list itself is created lazily.
                if (_lstNegMercancia[intCount - 1].LstDescEspecificas == null) _lstNegMercancia[intCount - 1].LstDescEspecificas = new List<ClsNegCompCExtDescEspecificas>();
                _lstNegMercancia[intCount - 1].LstDescEspecificas.Add(ObjDescEspecificas);
            }
            return strMsgError;
        }
    }

    /// <summary>
    /// Receiver record with two validated identifiers checked in order.
    /// </summary>
    public class ClsNegCompCExtReceptor
    {
        private string _Curp;
        private string _NumRegIdTrib;

        public string Curp
        {
            get { return _Curp; }
            set { _Curp = value; }
        }
        public string NumRegIdTrib
        {
            get { return _NumRegIdTrib; }
            set { _NumRegIdTrib = value; }
        }

        public string Cargar(string strCurp, string strNumRegIdTrib)
        {
            string strMsgError = "";
            ClsNegValString ObjValString = new ClsNegValString();
            if (strMsgError == "")
            {
                ObjValString.Clear();
                ObjValString.Carga("Curp", strCurp, false, true, 18, true, 18);
                if (ObjValString.MsgError == "") _Curp = ObjValString.Cadena; else strMsgError = ObjValString.MsgError;
            }
            if (strMsgError == "")
            {
                ObjValString.Clear();
                // Checked only after Curp is accepted; if Curp fails, NumRegIdTrib keeps its
                // previous value and Curp's message is returned.
                ObjValString.Carga("NumRegIdTrib", strNumRegIdTrib, true, true, 6, true, 40);
                if (ObjValString.MsgError == "") _NumRegIdTrib = ObjValString.Cadena; else strMsgError = ObjValString.MsgError;
            }
            
            return strMsgError;
        }
    }


    /// <summary>
    /// Holds reference identifications, with the list exposed only as internal.
    /// </summary>
    class ClsNegCompDetAdditionalInformation
    {
        private List<ClsNegCompDetReferenceIdentification> _lstreferenceIdentification;
        internal List<ClsNegCompDetReferenceIdentification> lstReferenceIdentification
        {
            get { return _lstreferenceIdentification; }
            set { _lstreferenceIdentification = value; }
        }

        /// <summary>
        /// Builds a reference identification through the two-argument Carga, which performs no
        /// validation, and returns it without adding it to lstReferenceIdentification.
        /// </summary>
        public ClsNegCompDetReferenceIdentification Carga(string strAtributeType, string strElementValue)
        {
            ClsNegCompDetReferenceIdentification Obj;
            Obj = new ClsNegCompDetReferenceIdentification();
            Obj.Carga(strAtributeType, strElementValue);
            return Obj;
        }
    }

        /// <summary>
        /// Allowance or charge entry whose values are set through three separate Carga methods.
        /// </summary>
        class ClsNegCompDetAllowanceCharge
        {
            private CompDetNetAllowanceChargeType _allowanceChargeType;
            public CompDetNetAllowanceChargeType AllowanceChargeType
            {
                get { return _allowanceChargeType; }
                set { _allowanceChargeType = value; }
            }
            private CompDetNetSettlementType _settlementType;
            public CompDetNetSettlementType SettlementType
            {
                get { return _settlementType; }
                set { _settlementType = value; }
            }
            private string _sequenceNumber;
            public string SequenceNumber
            {
                get { return _sequenceNumber; }
                set { _sequenceNumber = value; }
            }
            /// <summary>
            /// Stores both enums, then validates the sequence number. The returned message reports
            /// only the sequence number, because the enums are not checked.
            /// </summary>
            public string CargaAtributos(CompDetNetAllowanceChargeType enumAllowanceChargeType, CompDetNetSettlementType enumSettlementType, string strSequenceNumber)
            {
                string strMsgError = "";
                // The enums are assigned before validation, so they are updated even when the
                // sequence number is rejected and the method returns a message.
                _allowanceChargeType = enumAllowanceChargeType;
                _settlementType = enumSettlementType;
                ClsNegValString ObjValString = new ClsNegValString();
                ObjValString.Clear();
                ObjValString.Carga("SequenceNumber", strSequenceNumber, false, true, 1, true, 15);
                // On rejection _sequenceNumber keeps its earlier value while the enums above
                // already hold the new ones.
                if (ObjValString.MsgError == "") _sequenceNumber = ObjValString.Cadena; else strMsgError = ObjValString.MsgError;
                return strMsgError;
            }

                private CompDetNetSpecialServicesType _specialServicesType;
                public CompDetNetSpecialServicesType SpecialServicesType
                {
                    get { return _specialServicesType; }
                    set { _specialServicesType = value; }
                }
                /// <summary>
                /// Only stores the enum; the result is always empty.
                /// </summary>
                public string CargaSpecialServicesType(CompDetNetSpecialServicesType enumSpecialServicesType)
                {
                    string strMsgError = "";
                    _specialServicesType = enumSpecialServicesType;
                    return strMsgError;
                }
                private CompDetNetMonetaryAmountOrPercentageBase _base;
                public CompDetNetMonetaryAmountOrPercentageBase Base
                {
                    get { return _base; }
                    set { _base = value; }
                }
                private decimal _percentage;
                public decimal Percentage
                {
                    get { return _percentage; }
                    set { _percentage = value; }
                }
                /// <summary>
                /// Copies the base and percentage without range checks, so any decimal is accepted;
                /// the result is always empty.
                /// </summary>
                public string CargaMonetaryAmountOrPercentage(CompDetNetMonetaryAmountOrPercentageBase enumMonetaryAmountOrPercentageBase, decimal dcmPorcentage)
                {
                    string strMsgError = "";
                    _base = enumMonetaryAmountOrPercentageBase;

                    _percentage = dcmPorcentage;

                    return strMsgError;
                }
        }

        /// <summary>
        /// Buyer identification whose Gln is validated and stored through the shared GlnCarga
        /// helper.
        /// </summary>
        class ClsNegCompDetBuyer
        {
            private string _gln;
            public string Gln
            {
                get { return _gln; }
                set { _gln = value; }
            }
            private string _personOrDepartmentName;
            public string PersonOrDepartmentName
            {
                get { return _personOrDepartmentName; }
                set { _personOrDepartmentName = value; }
            }

            /// <summary>
            /// Validates the Gln first; the person or department name is checked only if the Gln
            /// was accepted, so a bad Gln leaves the name unchanged.
            /// </summary>
            public string Carga(string strGln, string strPersonOrDepartmentName)
            {
                string strMsgError = "";
                strMsgError = GlnCarga(strGln);

                ClsNegValString ObjValString = new ClsNegValString();
                if (strMsgError == "")
                {
                    // Repeats the outer condition, so it is always true here.
                    if (strMsgError == "")
                    {
                        ObjValString.Clear();
                        // The validator receives the field name "Text" instead of the property
                        // name, so any message it builds may refer to that name.
                        ObjValString.Carga("Text", strPersonOrDepartmentName, false, true, 1, true, 13);
                        if (ObjValString.MsgError == "") _personOrDepartmentName = ObjValString.Cadena; else strMsgError = ObjValString.MsgError;
                    }
                }
                    return strMsgError;
            }

            /// <summary>
            /// Sets only the Gln and leaves PersonOrDepartmentName untouched.
            /// </summary>
            public string Carga(string strGln)
            {
                string strMsgError = "";
                strMsgError = GlnCarga(strGln);
                return strMsgError;
            }

            /// <summary>
            /// Shared by both Carga overloads; both integer arguments are 13, the same call that
            /// ClsNegCompDetSeller uses for its Gln.
            /// </summary>
            private string GlnCarga(string strGln)
            {
                string strMsgError = "";
                ClsNegValString ObjValString = new ClsNegValString();
                ObjValString.Clear();
                ObjValString.Carga("Gln", strGln, true, true, 13, true, 13);
                // _gln changes only on success; a rejected value leaves the earlier Gln in place.
                if (ObjValString.MsgError == "") _gln = ObjValString.Cadena; else strMsgError = ObjValString.MsgError;
                return strMsgError;
            }
        }

        /// <summary>
        /// Currency data with no loading method; CurrencyFunction is a list, so one currency can
        /// carry several function values, and the list starts null.
        /// </summary>
        class ClsNegCompDetCurrency
        {
            private CompDetCurrencyISOCode _currencyISOCode;
            public CompDetCurrencyISOCode CurrencyISOCode
            {
                get { return _currencyISOCode; }
                set { _currencyISOCode = value; }
            }
            private List<CompDetCurrencyFunction> _currencyFunction;
            public List<CompDetCurrencyFunction> CurrencyFunction
            {
                get { return _currencyFunction; }
                set { _currencyFunction = value; }
            }
            private decimal _rateOfChange;
            public decimal RateOfChange
            {
                get { return _rateOfChange; }
                set { _rateOfChange = value; }
            }
        }

        /// <summary>
        /// Holds a list of Gln strings that are not validated here, unlike the Gln of buyer and
        /// seller.
        /// </summary>
        class ClsNegCompDetCustoms
        {
            private List<string> _gln;
            public List<string> Gln
            {
                get { return _gln; }
                set { _gln = value; }
            }
            
        }

        /// <summary>
        /// Delivery note reference data: a list of references and one date.
        /// </summary>
        class ClsNegCompDetDeliveryNote
        {
            private List<ClsNegCompDetReferenceIdentification> _lstReferenceIdentification;
            public List<ClsNegCompDetReferenceIdentification> LstReferenceIdentification
            {
                get { return _lstReferenceIdentification; }
                set { _lstReferenceIdentification = value; }
            }
            private DateTime _ReferenceDate;
            public DateTime ReferenceDate
            {
                get { return _ReferenceDate; }
                set { _ReferenceDate = value; }
            }

            /// <summary>
            /// Uses the one-argument Carga, which validates the value. A rejected value is reported
            /// only through the returned object's MsgError, and the object is not added to
            /// LstReferenceIdentification.
            /// </summary>
            public ClsNegCompDetReferenceIdentification CargaReferenceIdentification(string strElementValue)
            {
                ClsNegCompDetReferenceIdentification Obj;
                Obj = new ClsNegCompDetReferenceIdentification();
                Obj.Carga(strElementValue);
                return Obj;
            }
            /// <summary>
            /// The date is not checked, and the result is always empty.
            /// </summary>
            public string CargaReferenceDate(DateTime dtpReferenceDate)
            {
                string strMsgError = "";
                _ReferenceDate = dtpReferenceDate;
                return strMsgError;
            }
        }

    /// <summary>
    /// Header record whose constructor presets three fixed strings.
    /// </summary>
    public class ClsNegCompDetDetallista
    {
        private string _type;
        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }
        private string _contentVersion;
        public string ContentVersion
        {
            get { return _contentVersion; }
            set { _contentVersion = value; }
        }
        private string _documentStructureVersion;
        public string DocumentStructureVersion
        {
            get { return _documentStructureVersion; }
            set { _documentStructureVersion = value; }
        }
        private CompDetDocumentStatus _documentStatus;
        public CompDetDocumentStatus DocumentStatus
        {
            get { return _documentStatus; }
            set { _documentStatus = value; }
        }

        /// <summary>
        /// DocumentStatus is not set here, so it starts at the enum's default value until a caller
        /// assigns it.
        /// </summary>
        public ClsNegCompDetDetallista()
        {
            _type = "SimpleInvoiceType";
            _contentVersion = "1.3.1";
            _documentStructureVersion = "AMC8.1";
        }
    }

        /// <summary>
        /// Invoice creator data with no loading method; all three members start null.
        /// </summary>
        class ClsNegCompDetInvoiceCreator
        {
            private string _gln;
            public string Gln
            {
                get { return _gln; }
                set { _gln = value; }
            }
            private ClsNegCompDetReferenceIdentification _alternatePartyIdentification;
            public ClsNegCompDetReferenceIdentification AlternatePartyIdentification
            {
                get { return _alternatePartyIdentification; }
                set { _alternatePartyIdentification = value; }
            }
            private ClsNegCompDetNameAndAddress _nameAndAddress;
            public ClsNegCompDetNameAndAddress NameAndAddress
            {
                get { return _nameAndAddress; }
                set { _nameAndAddress = value; }
            }
        }

        /// <summary>
        /// One invoice line whose Carga fills identity, description, quantity and amount fields in
        /// one call.
        /// </summary>
        class ClsNegCompDetLineItem
        {
            private string _type;

            public string Type
            {
                get { return _type; }
                set { _type = value; }
            }
            private int _number;
            public int Number
            {
                get { return _number; }
                set { _number = value; }
            }
            private string _tradeItemIdentificationGtin;
            public string TradeItemIdentificationGtin
            {
                get { return _tradeItemIdentificationGtin; }
                set { _tradeItemIdentificationGtin = value; }
            }
            private ClsNegCompDetReferenceIdentification _alternateTradeItemIdentification;
            public ClsNegCompDetReferenceIdentification AlternateTradeItemIdentification
            {
                get { return _alternateTradeItemIdentification; }
                set { _alternateTradeItemIdentification = value; }
            }
            private ClsNegCompDetTradeItemDescriptionInformation _tradeItemDescriptionInformation;
            public ClsNegCompDetTradeItemDescriptionInformation TradeItemDescriptionInformation
            {
                get { return _tradeItemDescriptionInformation; }
                set { _tradeItemDescriptionInformation = value; }
            }
            private string _invoicedQuantityAtribute;
            public string InvoicedQuantityAtribute
            {
                get { return _invoicedQuantityAtribute; }
                set { _invoicedQuantityAtribute = value; }
            }
            private string _invoicedQuantityElementValue;
            public string InvoicedQuantityElementValue
            {
                get { return _invoicedQuantityElementValue; }
                set { _invoicedQuantityElementValue = value; }
            }
            private string _aditionalQuantity;
            public string AditionalQuantity
            {
                get { return _aditionalQuantity; }
                set { _aditionalQuantity = value; }
            }
            private decimal _grossPrice;
            public decimal GrossPrice
            {
                get { return _grossPrice; }
                set { _grossPrice = value; }
            }
            private decimal _netPrice;
            public decimal NetPrice
            {
                get { return _netPrice; }
                set { _netPrice = value; }
            }
            private decimal _grossPriceAmount;
            public decimal GrossPriceAmount
            {
                get { return _grossPriceAmount; }
                set { _grossPriceAmount = value; }
            }
            private decimal _netPriceAmount;
            public decimal NetPriceAmount
            {
                get { return _netPriceAmount; }
                set { _netPriceAmount = value; }
            }
            private decimal _TotalLineAmountGrossAmount;
            public decimal TotalLineAmountGrossAmount
            {
                get { return _TotalLineAmountGrossAmount; }
                set { _TotalLineAmountGrossAmount = value; }
            }
            private decimal _TotalLineAmountNetAmount;
            public decimal TotalLineAmountNetAmount
            {
                get { return _TotalLineAmountNetAmount; }
                set { _TotalLineAmountNetAmount = value; }
            }

            /// <summary>
            /// Validates Type and the GTIN, builds the alternate identification and the description
            /// only if both passed, and copies quantities and amounts regardless. The returned
            /// message is the last validation failure.
            /// </summary>
            public string Carga(string strType, int intNumber, string strTradeItemIdentificationGtin, 
            CompDetAlternateTradeItemIdentification strAlternateTradeItemIdentificationAtributeType, 
            string strAlternateTradeItemIdentificationElementValue, 
            CompDetNetLanguage strtradeItemDescriptionInformationLenguage, 
            string strtradeItemDescriptionInformationlongText, string strInvoicedQuantityAtribute, 
            string strInvoicedQuantityElementValue, decimal dcmGrossPrice, decimal dcmNetPrice, 
            decimal dcmTotalLineAmountGrossAmount, decimal dcmTotalLineAmountNetAmount)
            {
                string strMsgError = "";
                ClsNegValString ObjValString = new ClsNegValString();

                // Assigned before any check, so the line number is updated even when Carga returns
                // a message.
                _number = intNumber;

                ObjValString.Clear();
                ObjValString.Carga("Type", strType, true, true, 1, true, 32);
                if (ObjValString.MsgError == "") _type = ObjValString.Cadena; else strMsgError = ObjValString.MsgError;

                // The GTIN is validated even when Type already failed, and its own message then
                // replaces Type's. Example: if both fail, only the GTIN message is returned. Its
                // last two arguments are false and 0, unlike Type's true and 32.
                ObjValString.Clear();
                ObjValString.Carga("tradeItemIdentificationGtin", strTradeItemIdentificationGtin, true, true, 1, false, 0);
                if (ObjValString.MsgError == "") _tradeItemIdentificationGtin = ObjValString.Cadena; else strMsgError = ObjValString.MsgError;

                // If either check failed, _alternateTradeItemIdentification and
                // _tradeItemDescriptionInformation keep their previous objects, which may be null.
                if (strMsgError == "")
                {
                    _alternateTradeItemIdentification = new ClsNegCompDetReferenceIdentification();
                    // The enum's ToString supplies its member name as the attribute type; the
                    // two-argument Carga stores it and the value without validation.
                    _alternateTradeItemIdentification.Carga(strAlternateTradeItemIdentificationAtributeType.ToString(),
                    strAlternateTradeItemIdentificationElementValue);
                }
                if (strMsgError == "")
                {
                    _tradeItemDescriptionInformation = new ClsNegCompDetTradeItemDescriptionInformation();
                    _tradeItemDescriptionInformation.Language = (strtradeItemDescriptionInformationLenguage);
                    _tradeItemDescriptionInformation.LongText = (strtradeItemDescriptionInformationlongText);
                }

                // These quantities and amounts are copied even when validation failed, and no
                // amount is checked against another. GrossPriceAmount, NetPriceAmount and
                // AditionalQuantity are not set by Carga.
                _invoicedQuantityAtribute = strInvoicedQuantityAtribute;
                _invoicedQuantityElementValue = strInvoicedQuantityElementValue;
                _grossPrice = dcmGrossPrice;
                _netPrice = dcmNetPrice;
                _TotalLineAmountGrossAmount = dcmTotalLineAmountGrossAmount;
                _TotalLineAmountNetAmount = dcmTotalLineAmountNetAmount;

                return strMsgError;
            }
        }

        /// <summary>
        /// Language and text pair that ClsNegCompDetLineItem.Carga creates and fills directly
        /// through its properties.
        /// </summary>
        class ClsNegCompDetTradeItemDescriptionInformation
        {
            private CompDetNetLanguage _language;
            public CompDetNetLanguage Language
            {
                get { return _language; }
                set { _language = value; }
            }
            private string _longText;
            public string LongText
            {
                get { return _longText; }
                set { _longText = value; }
            }
        }

        /// <summary>
        /// Name and address text with no validation; every member starts null.
        /// </summary>
        class ClsNegCompDetNameAndAddress
        {
            private string _name;
            public string Name
            {
                get { return _name; }
                set { _name = value; }
            }
            private string _streetAddressOne;
            public string StreetAddressOne
            {
                get { return _streetAddressOne; }
                set { _streetAddressOne = value; }
            }
            private string _city;
            public string City
            {
                get { return _city; }
                set { _city = value; }
            }
            private string _postalCode;
            public string PostalCode
            {
                get { return _postalCode; }
                set { _postalCode = value; }
            }
        }

        /// <summary>
        /// Order reference data with the same shape as ClsNegCompDetDeliveryNote, except references
        /// take an attribute type too.
        /// </summary>
        class ClsNegCompDetOrderIdentification
        {
            private List<ClsNegCompDetReferenceIdentification> _lstreferenceIdentification;
            public List<ClsNegCompDetReferenceIdentification> lstReferenceIdentification
            {
                get { return _lstreferenceIdentification; }
                set { _lstreferenceIdentification = value; }
            }
            private DateTime _ReferenceDate;
            public DateTime ReferenceDate
            {
                get { return _ReferenceDate; }
                set { _ReferenceDate = value; }
            }
            
            /// <summary>
            /// The two-argument Carga copies both values unchecked, so the returned object's
            /// MsgError stays empty; the object is not added to lstReferenceIdentification.
            /// </summary>
            public ClsNegCompDetReferenceIdentification CargaReferenceIdentification(string strAtributeType, string strElementValue)
            {
                ClsNegCompDetReferenceIdentification Obj;
                Obj = new ClsNegCompDetReferenceIdentification();
                Obj.Carga(strAtributeType, strElementValue);
                return Obj;
            }
            /// <summary>
            /// The date is not checked, and the result is always empty.
            /// </summary>
            public string CargaReferenceDate(DateTime dtpReferenceDate)
            {
                string strMsgError = "";
                _ReferenceDate = dtpReferenceDate;
                return strMsgError;
            }
        }

        class ClsNegCompDetPaymentTerms
        {
            private CompDetPaymentTermsEvent _paymentTermsEvent;
            private CompDetPaymentTermsRelationTime _PaymentTermsRelationTime;
            ClsNegCompDetNetPayment _NetPayment;
            ClsNegCompDetDiscountPayment _DiscountPayment;
        }

        /// <summary>
        /// Net payment terms: a type and an optional due period that starts null.
        /// </summary>
        class ClsNegCompDetNetPayment
        {
            private CompDetNetPaymentTermsType _netPaymentTermsType;
            public CompDetNetPaymentTermsType NetPaymentTermsType
            {
                get { return _netPaymentTermsType; }
                set { _netPaymentTermsType = value; }
            }
            ClsNegCompDetTimePeriodDue _TimePeriodDue;
            public ClsNegCompDetTimePeriodDue TimePeriodDue
            {
                get { return _TimePeriodDue; }
                set { _TimePeriodDue = value; }
            }
        }

        /// <summary>
        /// Due period stored as an integer plus a free-text value, with no loading method or
        /// checks.
        /// </summary>
        class ClsNegCompDetTimePeriodDue
        {
            private int _timePeriod;
            public int TimePeriod
            {
                get { return _timePeriod; }
                set { _timePeriod = value; }
            }
            private string _value;
            public string Value
            {
                get { return _value; }
                set { _value = value; }
            }
        }

        /// <summary>
        /// Discount data whose Percentage is a string, unlike the decimal Percentage of
        /// ClsNegCompDetAllowanceCharge.
        /// </summary>
        class ClsNegCompDetDiscountPayment
        {
            private CompDetNetDiscountType _discountType;
            public CompDetNetDiscountType DiscountType
            {
                get { return _discountType; }
                set { _discountType = value; }
            }
            private string _percentage;
            public string Percentage
            {
                get { return _percentage; }
                set { _percentage = value; }
            }
        }

        /// <summary>
        /// Attribute type and value pair used by several Det classes; only the one-argument Carga
        /// validates, and it records failures in MsgError instead of returning them.
        /// </summary>
        class ClsNegCompDetReferenceIdentification
        {
            private string _AtributeType;
            public string AtributeType
            {
                get { return _AtributeType; }
                set { _AtributeType = value; }
            }
            private string _ElementValue;
            public string ElementValue
            {
                get { return _ElementValue; }
                set { _ElementValue = value; }
            }
            /// <summary>
            /// Starts empty; the one-argument Carga sets it on the first rejection, and nothing in
            /// this class clears it again.
            /// </summary>
            private string _MsgError = "";
            public string MsgError
            {
                get { return _MsgError; }
                set { _MsgError = value; }
            }
            /// <summary>
            /// Copies both values as given, without validation and without touching MsgError.
            /// </summary>
            public void Carga(string strAtributeType, string strElementValue)
            {
                _AtributeType = strAtributeType;
                _ElementValue = strElementValue;
            }
            /// <summary>
            /// Validates the value and stores it only on success; AtributeType is never changed
            /// here.
            /// </summary>
            public void Carga(string strElementValue)
            {
                ClsNegValString ObjValString = new ClsNegValString();
                // Once MsgError holds a message, every later call on the same instance does
                // nothing, so ElementValue keeps its last accepted value.
                if(_MsgError=="")
                {
                    ObjValString.Clear();
                    ObjValString.Carga("Text", strElementValue, true, true, 1, true, 35);
                    if (ObjValString.MsgError == "")
                    {
                        // Stores the raw argument rather than the validator's Cadena, unlike every
                        // other loader here.
                        _ElementValue = strElementValue;
                    }
                    else
                    {
                        _MsgError = ObjValString.MsgError;
                    }
                }
            }
        }

        /// <summary>
        /// Holds one entity type enum.
        /// </summary>
        class ClsNegCompDetRequestForPaymentIdentification
        {
            private CompDetEntityType _entityType;
            public CompDetEntityType EntityType
            {
                get { return _entityType; }
                set { _entityType = value; }
            }
            /// <summary>
            /// Only stores the enum; the result is always empty.
            /// </summary>
            public string Carga(CompDetEntityType enumEntityType)
            {
                string strMsgError = "";
                _entityType = enumEntityType;
                return strMsgError;
            }
        }

        /// <summary>
        /// Seller identification: a validated Gln plus an alternate identification.
        /// </summary>
        class ClsNegCompDetSeller
        {
            private string _gln;
             public string Gln
            {
                get { return _gln; }
                set { _gln = value; }
            }
            private ClsNegCompDetReferenceIdentification _alternatePartyIdentification;
             public ClsNegCompDetReferenceIdentification AlternatePartyIdentification
            {
                get { return _alternatePartyIdentification; }
                set { _alternatePartyIdentification = value; }
            }

             /// <summary>
             /// Validates the Gln first and builds the alternate identification only if it was
             /// accepted; otherwise AlternatePartyIdentification keeps its previous object and the
             /// Gln message is returned.
             /// </summary>
             public string Carga(string strGln, string strAtributeType, string strElementValue)
             {
                 string strMsgError = "";
                 strMsgError = GlnCarga(strGln);
                 if (strMsgError == "")
                 {
                     AlternatePartyIdentification = new ClsNegCompDetReferenceIdentification();
                     // The two-argument Carga copies the type and value without validation.
                     AlternatePartyIdentification.Carga(strAtributeType, strElementValue);
                 }
                 return strMsgError;
             }

             /// <summary>
             /// Same Gln check as ClsNegCompDetBuyer.GlnCarga; _gln is overwritten only on success.
             /// </summary>
             private string GlnCarga(string strGln)
             {
                 string strMsgError = "";
                 ClsNegValString ObjValString = new ClsNegValString();
                 ObjValString.Clear();
                 ObjValString.Carga("Gln", strGln, true, true, 13, true, 13);
                 if (ObjValString.MsgError == "") _gln = ObjValString.Cadena; else strMsgError = ObjValString.MsgError;
                 return strMsgError;
             }
        }

        class ClsNegCompDetShipmentDetail
        {
        }

        class ClsNegCompDetShipTo
        {
            private string _gln;
            private List<ClsNegCompDetNameAndAddress> _lstNameAndAddress;
        }
}

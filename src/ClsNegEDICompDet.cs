/*
 * Collects the elements of one detail complement into a single object, with one public loader
 * method per element. Each loader first checks whether an error is already stored. If none is, it
 * builds a fresh sub-object, lets that object validate the arguments through its own Carga method,
 * and only on success stores or appends the result. The string _MsgError is shared by all loaders
 * and is sticky: the first failure is kept, and every later call does nothing and returns that
 * same text. An empty string means every call so far succeeded. Except Detallista, the elements
 * stay null until their loader first runs, so anything reading them must expect null.
 */
using System;
using System.Collections.Generic;

namespace JalveNo
{
    public class ClsNegEDICompDet
    {
        #region Miembros

        /// <summary>
        /// The only element created in the constructor. No loader below replaces it, so it is
        /// non-null unless a caller assigns null through the property.
        /// </summary>
        private ClsNegCompDetDetallista _Detallista;

        private ClsNegCompDetRequestForPaymentIdentification _RequestForPaymentIdentification;

        /// <summary>
        /// Null until the first _2_1O_SpecialInstruction call. After that it holds the accepted
        /// entries in call order.
        /// </summary>
        private List<ClsNegCompDetSpecialInstruction> _lstSpecialInstruction;

        /// <summary>
        /// Shared by both _3_ loaders. One appends to its lstReferenceIdentification list (up to 30
        /// entries) and the other overwrites only its ReferenceDate, so neither wipes out what the
        /// other stored.
        /// </summary>
        private ClsNegCompDetOrderIdentification _OrderIdentification;

        /// <summary>
        /// Filled only by _4_1R, which appends up to 99 reference identifications to its list.
        /// </summary>
        private ClsNegCompDetAdditionalInformation _AdditionalInformation;

        /// <summary>
        /// Shared by _5_1R, which keeps a list of up to 30 references, and _5_2O, which sets only
        /// ReferenceDate.
        /// </summary>
        private ClsNegCompDetDeliveryNote _DeliveryNote;

        private ClsNegCompDetBuyer _Buyer;

        private ClsNegCompDetSeller _Seller;

        /// <summary>
        /// _ShipTo, _InvoiceCreator, _Customs, _lstCurrency, _PaymentTerms and _ShipmentDetail are
        /// not touched by any loader in this class. They change only through their internal
        /// properties.
        /// </summary>
        private ClsNegCompDetShipTo _ShipTo;

        private ClsNegCompDetInvoiceCreator _InvoiceCreator;

        private List<ClsNegCompDetCustoms> _Customs;

        private List<ClsNegCompDetCurrency> _lstCurrency;

        private ClsNegCompDetPaymentTerms _PaymentTerms;

        private ClsNegCompDetShipmentDetail _ShipmentDetail;

        /// <summary>
        /// Appended to by all three _8_1O overloads, with no upper limit. The list is created on
        /// the first successful call.
        /// </summary>
        private List<ClsNegCompDetAllowanceCharge> _lstAllowanceCharge;

        /// <summary>
        /// Appended to by _9_1R_LineItem in call order. No count limit and no duplicate check on
        /// the line number happens in this class.
        /// </summary>
        private List<ClsNegCompDetLineItem> _lstLineItem;

        /// <summary>
        /// Unlike most elements, this one is reused across calls: _10_1R loads into the existing
        /// instance instead of swapping in a fresh one.
        /// </summary>
        private ClsNegCompDetTotalAmount _TotalAmount;

        /// <summary>
        /// Appended to by the three _11_1R overloads, with no count limit.
        /// </summary>
        private List<ClsNegCompDetTotalAllowanceCharge> _lstTotalAllowanceCharge;
        #endregion

        #region Propiedades

        internal ClsNegCompDetDetallista Detallista
        {
            get { return _Detallista; }
            set { _Detallista = value; }
        }

        internal ClsNegCompDetRequestForPaymentIdentification RequestForPaymentIdentification
        {
            get { return _RequestForPaymentIdentification; }
            set { _RequestForPaymentIdentification = value; }
        }

        internal List<ClsNegCompDetSpecialInstruction> LstSpecialInstruction
        {
            get { return _lstSpecialInstruction; }
            set { _lstSpecialInstruction = value; }
        }

        internal ClsNegCompDetOrderIdentification OrderIdentification
        {
            get { return _OrderIdentification; }
            set { _OrderIdentification = value; }
        }

        internal ClsNegCompDetAdditionalInformation AdditionalInformation
        {
            get { return _AdditionalInformation; }
            set { _AdditionalInformation = value; }
        }

        internal ClsNegCompDetDeliveryNote DeliveryNote
        {
            get { return _DeliveryNote; }
            set { _DeliveryNote = value; }
        }

        internal ClsNegCompDetBuyer Buyer
        {
            get { return _Buyer; }
            set { _Buyer = value; }
        }

        internal ClsNegCompDetSeller Seller
        {
            get { return _Seller; }
            set { _Seller = value; }
        }

        internal ClsNegCompDetShipTo ShipTo
        {
            get { return _ShipTo; }
            set { _ShipTo = value; }
        }

        internal ClsNegCompDetInvoiceCreator InvoiceCreator
        {
            get { return _InvoiceCreator; }
            set { _InvoiceCreator = value; }
        }

        internal List<ClsNegCompDetCustoms> Customs
        {
            get { return _Customs; }
            set { _Customs = value; }
        }

        internal List<ClsNegCompDetCurrency> LstCurrency
        {
            get { return _lstCurrency; }
            set { _lstCurrency = value; }
        }

        internal ClsNegCompDetPaymentTerms PaymentTerms
        {
            get { return _PaymentTerms; }
            set { _PaymentTerms = value; }
        }

        internal ClsNegCompDetShipmentDetail ShipmentDetail
        {
            get { return _ShipmentDetail; }
            set { _ShipmentDetail = value; }
        }

        internal List<ClsNegCompDetAllowanceCharge> LstAllowanceCharge
        {
            get { return _lstAllowanceCharge; }
            set { _lstAllowanceCharge = value; }
        }

        internal List<ClsNegCompDetLineItem> LstLineItem
        {
            get { return _lstLineItem; }
            set { _lstLineItem = value; }
        }

        internal ClsNegCompDetTotalAmount TotalAmount
        {
            get { return _TotalAmount; }
            set { _TotalAmount = value; }
        }

        internal List<ClsNegCompDetTotalAllowanceCharge> LstTotalAllowanceCharge
        {
            get { return _lstTotalAllowanceCharge; }
            set { _lstTotalAllowanceCharge = value; }
        }

        /// <summary>
        /// The public setter lets a caller clear the error. Setting it back to "" makes the loaders
        /// work again, and every element stored before the failure remains in place.
        /// </summary>
        public string MsgError
        {
            get { return _MsgError; }
            set { _MsgError = value; }
        }
        /// <summary>
        /// Empty means no failure so far. Any non-empty value blocks every loader below, since each
        /// one checks this field before doing any work.
        /// </summary>
        private string _MsgError = "";
        #endregion

        #region Metodos

        public ClsNegEDICompDet()
        {
            _Detallista = new ClsNegCompDetDetallista();
        }

        /// <summary>
        /// When no error is stored, each call replaces RequestForPaymentIdentification with a new
        /// object loaded from enumEntityType. This loader does not assign _MsgError, so the value
        /// returned is the error state left by earlier calls.
        /// </summary>
        public string _1_1R_requestForPaymentIdentification(CompDetEntityType enumEntityType)
        {
            if (_MsgError == "")
            {
                _RequestForPaymentIdentification = new ClsNegCompDetRequestForPaymentIdentification();
                _RequestForPaymentIdentification.Carga(enumEntityType);
            }
            return _MsgError;
        }

        /// <summary>
        /// Count &lt; 4 allows at most 4 entries. The fifth call is refused with the error that
        /// names a maximum of 4.
        /// </summary>
        public string _2_1O_SpecialInstruction(CompDetCode enumCode, List<string> strText)
        {
            ClsNegCompDetSpecialInstruction objEnti;
            if (_MsgError == "")
            {
                // The list is created lazily on the first call, so an element that is never loaded
                // stays null.
                if (LstSpecialInstruction == null)
                    LstSpecialInstruction = new List<ClsNegCompDetSpecialInstruction>();

                if (LstSpecialInstruction.Count < 4)
                {
                    objEnti = new ClsNegCompDetSpecialInstruction();
                    // The entry is validated on its own object first. A failing code or text
                    // leaves the list unchanged and sets the sticky error.
                    _MsgError = objEnti.CargaCode(enumCode, strText);
                    if (_MsgError == "")
                        LstSpecialInstruction.Add(objEnti);
                }
                else
                    _MsgError = "SpecialInstruction supero el maximo numero de ocurrencias 4";
            }
            return _MsgError;
        }

        public string _3_1R_OrderIdentification_ReferenceIdentification(String strAtributeType, string strElementValue)
        {
            ClsNegCompDetOrderIdentification oneOrderIdentification;
            ClsNegCompDetReferenceIdentification oneReferenceIdentification;
            if (_MsgError == "")
            {
                if (_OrderIdentification == null)
                    _OrderIdentification = new ClsNegCompDetOrderIdentification();

                // A throwaway OrderIdentification serves only to build and validate the reference.
                // The result goes into the shared _OrderIdentification, so earlier references and
                // the date stored there are kept.
                oneOrderIdentification = new ClsNegCompDetOrderIdentification();
                oneReferenceIdentification = oneOrderIdentification.CargaReferenceIdentification(strAtributeType, strElementValue);

                // Validation is checked before capacity. With 30 entries already stored, an
                // invalid value therefore reports its own error, not the limit message.
                if (oneReferenceIdentification.MsgError == "")
                {
                    if (_OrderIdentification.lstReferenceIdentification == null)
                        _OrderIdentification.lstReferenceIdentification = new List<ClsNegCompDetReferenceIdentification>();

                    // Count < 30 lets the list reach 30 entries. The 31st valid call sets the
                    // limit error and adds nothing.
                    if (_OrderIdentification.lstReferenceIdentification.Count < 30)
                    {
                        _OrderIdentification.lstReferenceIdentification.Add(oneReferenceIdentification);
                    }
                    else
                        _MsgError = "OrderIdentification->ReferenceIdentification supero el maximo numero de ocurrencias 30";
                }
                else
                    _MsgError = oneReferenceIdentification.MsgError;
            }
            return _MsgError;
        }

        public string _3_2O_OrderIdentification_ReferenceDate(DateTime dtpReferenceDate)
        {
            ClsNegCompDetOrderIdentification objEnti;

            if (_MsgError == "")
            {
                if (_OrderIdentification == null)
                    _OrderIdentification = new ClsNegCompDetOrderIdentification();

                objEnti = new ClsNegCompDetOrderIdentification();
                // Only the validated date is copied over, leaving any references on
                // _OrderIdentification in place. A later successful call overwrites the date.
                _MsgError = objEnti.CargaReferenceDate(dtpReferenceDate);

                if (_MsgError == "")
                    _OrderIdentification.ReferenceDate = objEnti.ReferenceDate;
            }
            return _MsgError;
        }

        public string _4_1R_AdditionalInformation_ReferenceIdentification(String strAtributeType, string strElementValue)
        {
            ClsNegCompDetAdditionalInformation objEnti;
            ClsNegCompDetReferenceIdentification oneReferenceIdentification;
            if (_MsgError == "")
            {
                if (_AdditionalInformation == null)
                    _AdditionalInformation = new ClsNegCompDetAdditionalInformation();

                objEnti = new ClsNegCompDetAdditionalInformation();
                // Here the reference is built first, but the capacity check is tested before its
                // error. Once 99 entries exist, the limit message wins even when the new value is
                // also invalid.
                oneReferenceIdentification = objEnti.Carga(strAtributeType, strElementValue);
                // The list is created even when the new reference then fails validation, so after
                // any call that runs, this list is non-null.
                if (_AdditionalInformation.lstReferenceIdentification == null)
                    _AdditionalInformation.lstReferenceIdentification = new List<ClsNegCompDetReferenceIdentification>();

                if (_AdditionalInformation.lstReferenceIdentification.Count < 99)
                {
                    if (oneReferenceIdentification.MsgError == "")
                        _AdditionalInformation.lstReferenceIdentification.Add(oneReferenceIdentification);
                    else
                        _MsgError = oneReferenceIdentification.MsgError;
                }
                else
                    _MsgError = "AdditionalInformation->ReferenceIdentification supero el maximo numero de ocurrencias 99";
            }
            return _MsgError;
        }

        public string _5_1R_DeliveryNote_ReferenceIdentification(string strElementValue)
        {
            ClsNegCompDetDeliveryNote objEnti;
            ClsNegCompDetReferenceIdentification oneReferenceIdentification;
            if (_MsgError == "")
            {
                if (_DeliveryNote == null)
                    _DeliveryNote = new ClsNegCompDetDeliveryNote();

                // As in _3_1R, a throwaway DeliveryNote builds and validates the reference. The
                // reference is then appended to the shared _DeliveryNote.
                objEnti = new ClsNegCompDetDeliveryNote();
                oneReferenceIdentification = objEnti.CargaReferenceIdentification(strElementValue);

                if (oneReferenceIdentification.MsgError == "")
                {
                    if (_DeliveryNote.LstReferenceIdentification == null)
                        _DeliveryNote.LstReferenceIdentification = new List<ClsNegCompDetReferenceIdentification>();

                    // At most 30 entries are kept; the 31st valid call sets the limit error and
                    // adds nothing.
                    if (_DeliveryNote.LstReferenceIdentification.Count < 30)
                    {
                        _DeliveryNote.LstReferenceIdentification.Add(oneReferenceIdentification);
                    }
                    else
                        _MsgError = "OrderIdentification->ReferenceIdentification supero el maximo numero de ocurrencias 30";
                }
                else
                    _MsgError = oneReferenceIdentification.MsgError;
            }
            return _MsgError;
        }

        public string _5_2O_DeliveryNote_ReferenceDate(DateTime dtpReferenceDate)
        {
            ClsNegCompDetDeliveryNote objEnti;

            if (_MsgError == "")
            {
                if (_DeliveryNote == null)
                    _DeliveryNote = new ClsNegCompDetDeliveryNote();

                // Only ReferenceDate is copied, so the references already on _DeliveryNote
                // survive. Repeated calls keep the last valid date.
                objEnti = new ClsNegCompDetDeliveryNote();
                _MsgError = objEnti.CargaReferenceDate(dtpReferenceDate);

                if (_MsgError == "")
                    _DeliveryNote.ReferenceDate = objEnti.ReferenceDate;
            }
            return _MsgError;
        }

        public string _6_1R_Buyer(string strGln, string strPersonOrDepartmentName)
        {
            ClsNegCompDetBuyer objEnti;

            if (_MsgError == "")
            {
                // This blank Buyer is created before validation. After a failing first call, Buyer
                // is therefore non-null but not loaded by Carga. A success replaces it wholesale
                // with objEnti.
                if (_Buyer == null)
                    _Buyer = new ClsNegCompDetBuyer();

                objEnti = new ClsNegCompDetBuyer();

                _MsgError = objEnti.Carga(strGln, strPersonOrDepartmentName);

                if (_MsgError == "")
                {
                    // This replaces the buyer rather than merging into it. A later successful call
                    // through either overload discards every value stored by the earlier one.
                    _Buyer = objEnti;
                }
            }
            return _MsgError;
        }

        /// <summary>
        /// Same path as the two-argument overload, but only strGln is passed to Carga.
        /// </summary>
        public string _6_1R_Buyer(string strGln)
        {
            ClsNegCompDetBuyer objEnti;

            if (_MsgError == "")
            {
                if (_Buyer == null)
                    _Buyer = new ClsNegCompDetBuyer();

                objEnti = new ClsNegCompDetBuyer();

                _MsgError = objEnti.Carga(strGln);

                if (_MsgError == "")
                {
                    _Buyer = objEnti;
                }
            }
            return _MsgError;
        }

        public string _7_1R_Seller(string strGln, string strAtributeType, string strElementValue)
        {
            ClsNegCompDetSeller objEnti;

            if (_MsgError == "")
            {
                // Same create-then-replace pattern as Buyer. A valid call swaps in objEnti, while
                // a failing one leaves the previous Seller in place, or a blank one on a first
                // call.
                if (_Seller == null)
                    _Seller = new ClsNegCompDetSeller();

                objEnti = new ClsNegCompDetSeller();

                _MsgError = objEnti.Carga(strGln, strAtributeType, strElementValue);

                if (_MsgError == "")
                {
                    _Seller = objEnti;
                }
            }
            return _MsgError;
        }


        /// <summary>
        /// Runs three validation steps on one new entry, each only if the previous one succeeded:
        /// attributes, then special-services type, then amount or percentage with dcmPorcentage.
        /// The stored error is the one from the first step to fail, and the entry is appended only
        /// after all three pass.
        /// </summary>
        public string _8_1O_AllowanceCharge(CompDetNetAllowanceChargeType enumAllowanceChargeType,
            CompDetNetSettlementType enumSettlementType,
            string strSequenceNumber,
            CompDetNetSpecialServicesType enumSpecialServicesType,
            CompDetNetMonetaryAmountOrPercentageBase enumMonetaryAmountOrPercentageBase,
            decimal dcmPorcentage)
        {
            ClsNegCompDetAllowanceCharge objEnti;

            if (_MsgError == "")
            {
                objEnti = new ClsNegCompDetAllowanceCharge();

                _MsgError = objEnti.CargaAtributos(enumAllowanceChargeType, enumSettlementType, strSequenceNumber);
                if (_MsgError == "")
                {
                    _MsgError = objEnti.CargaSpecialServicesType(enumSpecialServicesType);
                }
                if (_MsgError == "")
                {
                    _MsgError = objEnti.CargaMonetaryAmountOrPercentage(enumMonetaryAmountOrPercentageBase, dcmPorcentage);
                }
                if (_MsgError == "")
                {
                    // The null check goes through the property and the add goes through the field;
                    // both refer to the same list.
                    if (LstAllowanceCharge == null)
                        LstAllowanceCharge = new List<ClsNegCompDetAllowanceCharge>();

                    _lstAllowanceCharge.Add(objEnti);
                }
            }

            return _MsgError;

        }

        /// <summary>
        /// Same as the six-argument overload, minus the amount-or-percentage step.
        /// </summary>
        public string _8_1O_AllowanceCharge(CompDetNetAllowanceChargeType enumAllowanceChargeType,
            CompDetNetSettlementType enumSettlementType,
            string strSequenceNumber,
            CompDetNetSpecialServicesType enumSpecialServicesType)
        {
            ClsNegCompDetAllowanceCharge objEnti;

            if (_MsgError == "")
            {
                objEnti = new ClsNegCompDetAllowanceCharge();

                _MsgError = objEnti.CargaAtributos(enumAllowanceChargeType, enumSettlementType, strSequenceNumber);
                if (_MsgError == "")
                {
                    _MsgError = objEnti.CargaSpecialServicesType(enumSpecialServicesType);
                }
                if (_MsgError == "")
                {
                    if (LstAllowanceCharge == null)
                        LstAllowanceCharge = new List<ClsNegCompDetAllowanceCharge>();

                    _lstAllowanceCharge.Add(objEnti);
                }
            }

            return _MsgError;

        }

        /// <summary>
        /// Same as the six-argument overload, minus the special-services step.
        /// </summary>
        public string _8_1O_AllowanceCharge(CompDetNetAllowanceChargeType enumAllowanceChargeType,
            CompDetNetSettlementType enumSettlementType,
            string strSequenceNumber,
            CompDetNetMonetaryAmountOrPercentageBase enumMonetaryAmountOrPercentageBase,
            decimal dcmPorcentage)
        {
            ClsNegCompDetAllowanceCharge objEnti;

            if (_MsgError == "")
            {
                objEnti = new ClsNegCompDetAllowanceCharge();

                _MsgError = objEnti.CargaAtributos(enumAllowanceChargeType, enumSettlementType, strSequenceNumber);
                if (_MsgError == "")
                {
                    _MsgError = objEnti.CargaMonetaryAmountOrPercentage(enumMonetaryAmountOrPercentageBase, dcmPorcentage);
                }
                if (_MsgError == "")
                {
                    if (LstAllowanceCharge == null)
                        LstAllowanceCharge = new List<ClsNegCompDetAllowanceCharge>();

                    _lstAllowanceCharge.Add(objEnti);
                }
            }

            return _MsgError;

        }

        /// <summary>
        /// All validation is delegated to one ClsNegCompDetLineItem.Carga call. On success the item
        /// is appended, so items keep the order of the calls whatever intNumber says.
        /// </summary>
        public string _9_1R_LineItem(String strType, int intNumber, string strTradeItemIdentificationGtin,
            CompDetAlternateTradeItemIdentification strAlternateTradeItemIdentificationAtributeType, string strAlternateTradeItemIdentificationElementValue,
            CompDetNetLanguage strtradeItemDescriptionInformationLenguage, string strtradeItemDescriptionInformationlongText,
            string strInvoicedQuantityAtribute, string strInvoicedQuantityElementValue,
            decimal dcmGrossPrice, decimal dcmNetPrice, decimal dcmGrossAmount, decimal dcmNetAmount)
        {
            ClsNegCompDetLineItem objEnti;

            if (_MsgError == "")
            {

                objEnti = new ClsNegCompDetLineItem();

                _MsgError = objEnti.Carga(strType, intNumber, strTradeItemIdentificationGtin,
                    strAlternateTradeItemIdentificationAtributeType, strAlternateTradeItemIdentificationElementValue,
                    strtradeItemDescriptionInformationLenguage, strtradeItemDescriptionInformationlongText,
                    strInvoicedQuantityAtribute, strInvoicedQuantityElementValue,
                    dcmGrossPrice, dcmNetPrice, dcmGrossAmount, dcmNetAmount);

                if (_MsgError == "")
                {
                    if (_lstLineItem == null)
                        _lstLineItem = new List<ClsNegCompDetLineItem>();

                    _lstLineItem.Add(objEnti);
                }

            }
            return _MsgError;
        }

        public string _10_1R_TotalAmount(decimal dcmTotalAmount)
        {
            if (_MsgError == "")
            {
                if (_TotalAmount == null)
                    _TotalAmount = new ClsNegCompDetTotalAmount();

                // The shared instance is loaded in place rather than through a temporary. It
                // therefore exists after the first call even if Carga fails, and a second call
                // reloads the same object.
                _MsgError = _TotalAmount.Carga(dcmTotalAmount);
            }
            return _MsgError;
        }


        /// <summary>
        /// The three overloads build a TotalAllowanceCharge from one of three inputs: type, service
        /// and amount; type and amount; or type and service. Each overload appends on success, with
        /// no count limit.
        /// </summary>
        public string _11_1R_TotalAllowanceCharge(CompDetNetAllowanceOrChargeType EnumAllowanceOrChargeType,
            CompDetNetSpecialServicesType EnumSpecialServicesType,
            decimal dcmAmount)
        {
            ClsNegCompDetTotalAllowanceCharge objEnti;
            if (_MsgError == "")
            {
                objEnti = new ClsNegCompDetTotalAllowanceCharge();

                _MsgError = objEnti.carga(EnumAllowanceOrChargeType, EnumSpecialServicesType, dcmAmount);

                if (_MsgError == "")
                {
                    if (_lstTotalAllowanceCharge == null)
                        _lstTotalAllowanceCharge = new List<ClsNegCompDetTotalAllowanceCharge>();

                    _lstTotalAllowanceCharge.Add(objEnti);
                }

            }
            return _MsgError;
        }

        public string _11_1R_TotalAllowanceCharge(CompDetNetAllowanceOrChargeType EnumAllowanceOrChargeType,
            decimal dcmAmount)
        {
            ClsNegCompDetTotalAllowanceCharge objEnti;
            if (_MsgError == "")
            {
                objEnti = new ClsNegCompDetTotalAllowanceCharge();

                _MsgError = objEnti.carga(EnumAllowanceOrChargeType, dcmAmount);

                if (_MsgError == "")
                {
                    if (_lstTotalAllowanceCharge == null)
                        _lstTotalAllowanceCharge = new List<ClsNegCompDetTotalAllowanceCharge>();

                    _lstTotalAllowanceCharge.Add(objEnti);
                }

            }
            return _MsgError;
        }

        public string _11_1R_TotalAllowanceCharge(CompDetNetAllowanceOrChargeType EnumAllowanceOrChargeType,
            CompDetNetSpecialServicesType EnumSpecialServicesType)
        {
            ClsNegCompDetTotalAllowanceCharge objEnti;
            if (_MsgError == "")
            {
                objEnti = new ClsNegCompDetTotalAllowanceCharge();

                _MsgError = objEnti.carga(EnumAllowanceOrChargeType, EnumSpecialServicesType);

                if (_MsgError == "")
                {
                    if (_lstTotalAllowanceCharge == null)
                        _lstTotalAllowanceCharge = new List<ClsNegCompDetTotalAllowanceCharge>();

                    _lstTotalAllowanceCharge.Add(objEnti);
                }

            }
            return _MsgError;
        }


        #endregion

    }
}

/*
 * Enumerations for the fixed catalogs used by the comprobante and its taxes, by the nómina and
 * comercio exterior data, and by the detallista complement. The tests pass CompDet members
 * directly to ClsNegEDICompDet steps and read the same names back as element text, for example AJ
 * in specialServicesType.
 */
namespace JalveNo
{
    // Catálogos que llegan al XML por su nombre (ToString), así que cada miembro se escribe
    // exactamente como el valor del SAT.
    #region Comprobante
    public enum TipoDeComprobante { ingreso, egreso, traslado }
    public enum TipoImpuestoRetenciones { ISR, IVA }
    /// <summary>
    /// IVA exists in both tax enums, but they are distinct types, so a retention value cannot be
    /// passed where a transfer type is expected.
    /// </summary>
    public enum TipoImpuestoTraslado { IVA, IEPS }
    #endregion

    #region Nomina y comercio exterior
    public enum TipoHoras { Dobles, Triples }
    /// <summary>
    /// Single member. In the tests, Cargar accepts "A1" and answers "Conv: ClaveDePedimento:
    /// Parametro no válido" for "B1".
    /// </summary>
    public enum ClaveDePedimentoCompCE { A1 }
    #endregion

    #region Complemento detallista
    public enum CompDetEntityType { INVOICE, DEBIT_NOTE, CREDIT_NOTE, LEASE_RECEIPT, HONORARY_RECEIPT, PARTIAL_INVOICE, TRANSPORT_DOCUMENT, AUTO_INVOICE }
    public enum CompDetCode { AAB, DUT, PUR, ZZZ }
    public enum CompDetNetAllowanceChargeType { ALLOWANCE_GLOBAL, CHARGE_GLOBAL }
    public enum CompDetNetSettlementType { BILL_BACK, OFF_INVOICE }
    /// <summary>
    /// The member order has no meaning for the XML, which gets the name; members can be reordered
    /// but not renamed without changing the output.
    /// </summary>
    public enum CompDetNetSpecialServicesType { AA, AJ, ADO, ADT, ADS, ABZ, DA, EAA, EAB, PI, TAE, SAB, RAA, PAD, FG, FA, TD, TS, TX, TZ, ZZZ, VAB, UM, DI, CAC, COD, FC, FI, HD, QD }
    public enum CompDetNetMonetaryAmountOrPercentageBase { INVOICE_VALUE }
    public enum CompDetNetAllowanceOrChargeType { ALLOWANCE, CHARGE }
    public enum CompDetAlternateTradeItemIdentification { BUYER_ASSIGNED, SUPPLIER_ASSIGNED, SERIAL_NUMBER, GLOBAL_TRADE_ITEM_IDENTIFICATION }
    public enum CompDetNetLanguage { ES, EN }
    public enum CompDetDocumentStatus { ORIGINAL, COPY, REEMPLAZA, DELETE }
    public enum CompDetCurrencyISOCode { MXN, XEU, USD }
    public enum CompDetCurrencyFunction { BILLING_CURRENCY, PRICE_CURRENCY, PAYMENT_CURRENCY }
    public enum CompDetPaymentTermsEvent { DATE_OF_INVOICE, EFFECTIVE_DATE }
    public enum CompDetPaymentTermsRelationTime { REFERENCE_AFTER }
    public enum CompDetNetPaymentTermsType { BASIC_NET, END_OF_MONTH, BASIC_DISCOUNT_OFFERED }
    public enum CompDetNetDiscountType { ALLOWANCE_BY_PAYMENT_ON_TIME, SANCTION }
    #endregion
}

/*
 * xUnit tests for the complements: detallista, local taxes, comercio exterior and INE. Each test
 * builds a complement with its own class, attaches it to a ClsNegEDI from Facturas.Nueva, seals it
 * with Facturas.Sellar and queries the result with XPath, using the prefixes registered by
 * Facturas.Espacios. Other checks cover the folio fiscal original attributes and the error texts
 * from the loaders. Loaders signal success with an empty string and otherwise return a "Conv:
 * field: reason" message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using JalveNo;
using Xunit;

namespace JalveNo.Tests
{
    public class ComplementosTests
    {
        /// <summary>
        /// Gives the local names of the direct children in document order, so each array comparison
        /// checks both presence and order. A text or comment child would also show up, as #text or
        /// #comment.
        /// </summary>
        private static string[] Hijos(XmlNode nodo)
        {
            return nodo.ChildNodes.Cast<XmlNode>().Select(x => x.LocalName).ToArray();
        }

        /// <summary>
        /// Calls the detallista steps in their numbered order and expects one child per call, in
        /// that same order, keeping the capitals of DeliveryNote and TotalAllowanceCharge.
        /// documentStatus comes out as ORIGINAL, although no step is given it.
        /// </summary>
        [Fact]
        public void J5_Detallista_EnElOrdenDelEscritor()
        {
            ClsNegEDICompDet objDet = new ClsNegEDICompDet();
            objDet._1_1R_requestForPaymentIdentification(CompDetEntityType.INVOICE);
            objDet._2_1O_SpecialInstruction(CompDetCode.ZZZ, new List<string> { "Mil pesos" });
            objDet._3_1R_OrderIdentification_ReferenceIdentification("ON", "PO-1");
            objDet._3_2O_OrderIdentification_ReferenceDate(new DateTime(2016, 4, 1));
            objDet._5_1R_DeliveryNote_ReferenceIdentification("DN-7");
            objDet._5_2O_DeliveryNote_ReferenceDate(new DateTime(2016, 4, 10));
            objDet._6_1R_Buyer("7501234567890", "Compras");
            objDet._7_1R_Seller("7509876543210", "SELLER_ASSIGNED_IDENTIFIER_FOR_A_PARTY", "S-55");
            objDet._8_1O_AllowanceCharge(CompDetNetAllowanceChargeType.ALLOWANCE_GLOBAL, CompDetNetSettlementType.OFF_INVOICE, "1", CompDetNetSpecialServicesType.AJ, CompDetNetMonetaryAmountOrPercentageBase.INVOICE_VALUE, 5m);
            objDet._9_1R_LineItem("SimpleInvoiceLineItemType", 1, "7500000000011", CompDetAlternateTradeItemIdentification.BUYER_ASSIGNED, "A-1", CompDetNetLanguage.ES, "Producto uno", "PZA", "2", 250m, 250m, 500m, 500m);
            objDet._10_1R_TotalAmount(1000m);
            // An empty string is success; of the calls above, only this one and the attach call
            // have their result checked.
            Assert.Equal("", objDet._11_1R_TotalAllowanceCharge(CompDetNetAllowanceOrChargeType.ALLOWANCE, CompDetNetSpecialServicesType.AJ, 50m));
            ClsNegEDI objEdi = Facturas.Nueva();
            Assert.Equal("", objEdi.ClomplementoDetallistaCfd(objDet));

            XmlDocument doc = Facturas.Sellar(objEdi);
            XmlNamespaceManager ns = Facturas.Espacios(doc);
            XmlNode det = doc.SelectSingleNode("//cfdi:Complemento/detallista:detallista", ns);
            Assert.Equal(new[] { "requestForPaymentIdentification", "specialInstruction", "orderIdentification", "DeliveryNote", "buyer", "seller", "allowanceCharge", "lineItem", "totalAmount", "TotalAllowanceCharge" }, Hijos(det));
            Assert.Equal("ORIGINAL", ((XmlElement)det).GetAttribute("documentStatus"));
            // Dates are written as yyyy-MM-dd with no time part: new DateTime(2016, 4, 1) gives
            // 2016-04-01.
            Assert.Equal("2016-04-01", det.SelectSingleNode("detallista:orderIdentification/detallista:ReferenceDate", ns).InnerText);
            Assert.Equal("DN-7", det.SelectSingleNode("detallista:DeliveryNote/detallista:referenceIdentification", ns).InnerText);
            Assert.Equal("2016-04-10", det.SelectSingleNode("detallista:DeliveryNote/detallista:ReferenceDate", ns).InnerText);
            Assert.Equal("AJ", det.SelectSingleNode("detallista:allowanceCharge/detallista:specialServicesType", ns).InnerText);
            // 50m comes out as "50", while the implocal totals have two decimals and
            // MontoFolioFiscalOrig has one; each assertion pins the format of its own node.
            Assert.Equal("50", det.SelectSingleNode("detallista:TotalAllowanceCharge/detallista:Amount", ns).InnerText);
        }

        /// <summary>
        /// Steps that are not called leave no element: without specialInstruction, DeliveryNote,
        /// seller, allowanceCharge or lineItem, only four children remain. The shorter Buyer and
        /// TotalAllowanceCharge overloads, without a name and without a services type, still
        /// produce their elements.
        /// </summary>
        [Fact]
        public void J5_Detallista_PedidoSinFechaNiNota_TotalesSinCargos()
        {
            ClsNegEDICompDet objDet = new ClsNegEDICompDet();
            objDet._3_1R_OrderIdentification_ReferenceIdentification("ON", "PO-2");
            objDet._6_1R_Buyer("7501234567890");
            objDet._10_1R_TotalAmount(1000m);
            objDet._11_1R_TotalAllowanceCharge(CompDetNetAllowanceOrChargeType.CHARGE, 10m);
            ClsNegEDI objEdi = Facturas.Nueva();
            objEdi.ClomplementoDetallistaCfd(objDet);

            XmlDocument doc = Facturas.Sellar(objEdi);
            XmlNode det = doc.SelectSingleNode("//cfdi:Complemento/detallista:detallista", Facturas.Espacios(doc));
            Assert.Equal(new[] { "orderIdentification", "buyer", "totalAmount", "TotalAllowanceCharge" }, Hijos(det));
            // FirstChild is orderIdentification; with no ReferenceDate step, it holds only
            // referenceIdentification.
            Assert.Equal(new[] { "referenceIdentification" }, Hijos(det.FirstChild));
        }

        /// <summary>
        /// The totals are traced from the lines: retentions 5 give "5.00", and transfers 30 + 20.5
        /// = 50.5 give "50.50". The rate 0.5 comes out as "0.50".
        /// </summary>
        [Fact]
        public void J6_ImpuestosLocales_TotalesSumanLasLineas()
        {
            ClsNegEDICompImplocal objImp = new ClsNegEDICompImplocal();
            objImp.ObjNegCompImplocalImpuestosLocales = new ClsNegCompImplocalImpuestosLocales();
            objImp.ObjNegCompImplocalImpuestosLocales.LstNegCompImplocalRetencionesLocales = new List<ClsNegCompImplocalRetencionesLocales>
            {
                new ClsNegCompImplocalRetencionesLocales { ImpLocRetenido = "5 al millar", TasadeRetencion = 0.5m, Importe = 5m },
            };
            objImp.ObjNegCompImplocalImpuestosLocales.LstNegCompImplocalTrasladosLocales = new List<ClsNegCompImplocalTrasladosLocales>
            {
                new ClsNegCompImplocalTrasladosLocales { ImpLocTrasladado = "ISH", TasadeTraslado = 3m, Importe = 30m },
                new ClsNegCompImplocalTrasladosLocales { ImpLocTrasladado = "ISN", TasadeTraslado = 2m, Importe = 20.5m },
            };
            ClsNegEDI objEdi = Facturas.Nueva();
            // The same attach method that takes the detallista object also accepts the implocal
            // wrapper.
            Assert.Equal("", objEdi.ClomplementoDetallistaCfd(objImp));

            XmlDocument doc = Facturas.Sellar(objEdi);
            XmlNamespaceManager ns = Facturas.Espacios(doc);
            XmlElement imp = (XmlElement)doc.SelectSingleNode("//cfdi:Complemento/implocal:ImpuestosLocales", ns);
            Assert.Equal("1.0", imp.GetAttribute("version"));
            Assert.Equal("5.00", imp.GetAttribute("TotaldeRetenciones"));
            Assert.Equal("50.50", imp.GetAttribute("TotaldeTraslados"));
            Assert.Equal(2, imp.SelectNodes("implocal:TrasladosLocales", ns).Count);
            Assert.NotNull(imp.SelectSingleNode("implocal:RetencionesLocales[@ImpLocRetenido='5 al millar'][@TasadeRetencion='0.50']", ns));
        }

        [Fact]
        public void J9_ComercioExterior_LlegaAlXml()
        {
            ClsNegComercioExterior objCE = new ClsNegComercioExterior();
            Assert.Equal("", objCE.Cargar("2", "A1", "0", "", "", "FOB", "0", "", 18.5m, 54.05m));
            objCE.CargarEmisor("XEXX010101HNEXXXA4");
            objCE.CargarReceptor("", "123456789");
            objCE.CargarDestinatario("123456789", "", "", "Cliente Extranjero");
            objCE.CargarDomicilio("Main St", "10", "", "", "", "", "", "TX", "USA", "75001");
            objCE.AgregarMercancia("P-1", "84713001", 2m, "06", 25m, 50m);
            objCE.AgregarDescEspecificas("Marca", "Modelo", "", "SN-1");
            // A mercancia with an empty code and unit and zero quantity and price is still
            // accepted; only its last amount, 4.05, is given.
            Assert.Equal("", objCE.AgregarMercancia("P-2", "", 0m, "", 0m, 4.05m));
            ClsNegEDI objEdi = Facturas.Nueva();
            Assert.Equal("", objEdi.ComplementoComercioExterior(objCE));

            XmlDocument doc = Facturas.Sellar(objEdi);
            XmlNamespaceManager ns = Facturas.Espacios(doc);
            XmlElement ce = (XmlElement)doc.SelectSingleNode("//cfdi:Complemento/cce:ComercioExterior", ns);
            Assert.Equal("A1", ce.GetAttribute("ClaveDePedimento"));
            // The amounts agree: 2 × 25 = 50 for P-1, plus 4.05 for P-2, gives the 54.05 passed to
            // Cargar and expected here.
            Assert.Equal("54.05", ce.GetAttribute("TotalUSD"));
            // Domicilio is not a direct child; CargarDomicilio's data sits under Destinatario, as
            // the next assertion shows.
            Assert.Equal(new[] { "Emisor", "Receptor", "Destinatario", "Mercancias" }, Hijos(ce));
            Assert.NotNull(ce.SelectSingleNode("cce:Destinatario[@Nombre='Cliente Extranjero']/cce:Domicilio[@Pais='USA'][@CodigoPostal='75001']", ns));
            Assert.Equal(2, ce.SelectNodes("cce:Mercancias/cce:Mercancia", ns).Count);
            Assert.NotNull(ce.SelectSingleNode("cce:Mercancias/cce:Mercancia[@NoIdentificacion='P-1']/cce:DescripcionesEspecificas[@Marca='Marca'][@NumeroSerie='SN-1']", ns));
        }

        [Fact]
        public void J10_INE_ConEntidadYContabilidad()
        {
            clsNegComplementoINE objINE = new clsNegComplementoINE();
            Assert.Equal("", objINE.carga("Ordinario", "Ejecutivo Nacional", ""));
            objINE.Entidad("NLE", "Local");
            // 123456 has exactly six digits, the minimum the last test enforces; the account nests
            // under the Entidad added before it.
            Assert.Equal("", objINE.Contabilidad(123456));
            ClsNegEDI objEdi = Facturas.Nueva();
            Assert.Equal("", objEdi.ComplementoINE(objINE));

            XmlDocument doc = Facturas.Sellar(objEdi);
            XmlNamespaceManager ns = Facturas.Espacios(doc);
            XmlElement ine = (XmlElement)doc.SelectSingleNode("//cfdi:Complemento/ine:INE", ns);
            Assert.Equal("Ordinario", ine.GetAttribute("TipoProceso"));
            Assert.NotNull(ine.SelectSingleNode("ine:Entidad[@ClaveEntidad='NLE'][@Ambito='Local']/ine:Contabilidad[@IdContabilidad='123456']", ns));
        }

        [Fact]
        public void J1_FolioFiscalOriginal_LlegaComoSeDio()
        {
            ClsNegEDI objEdi = Facturas.Nueva("FF-001", "B", new DateTime(2015, 1, 2, 3, 4, 5), 3180m);

            XmlElement raiz = Facturas.Sellar(objEdi).DocumentElement;
            Assert.Equal("FF-001", raiz.GetAttribute("FolioFiscalOrig"));
            Assert.Equal("B", raiz.GetAttribute("SerieFolioFiscalOrig"));
            Assert.Equal("2015-01-02T03:04:05", raiz.GetAttribute("FechaFolioFiscalOrig"));
            // The date keeps its seconds as 2015-01-02T03:04:05, and 3180m is written with one
            // decimal as "3180.0".
            Assert.Equal("3180.0", raiz.GetAttribute("MontoFolioFiscalOrig"));
        }

        [Fact]
        public void Complementos_DatoInvalido_DevuelveSuMensaje()
        {
            Assert.Equal("Conv: ClaveDePedimento: Parametro no válido", new ClsNegComercioExterior().Cargar("2", "B1", "", "", "", "", "", "", 0m, 0m));
            // "XEXX010101" has 10 characters, fewer than the 18 that Curp requires.
            Assert.Equal("Conv: Curp: Variable por debajo de su longitud minima. Longitud Minima:18", new ClsNegComercioExterior().CargarReceptor("XEXX010101", "123456789"));
            // A value of a single space counts as missing, the same as an empty one.
            Assert.Equal("Conv: TipoProceso: Parametro Requerido", new clsNegComplementoINE().carga(" ", "", ""));
            // "1234567" has 7 characters, one more than the 6 allowed.
            Assert.Equal("Conv: IdContabilidad: Excede la longitud maxima asignada al parametro. Longitud Maxima:6", new clsNegComplementoINE().carga("Ordinario", "", "1234567"));
            ClsNegCompCExtDestinatario objDest = new ClsNegCompCExtDestinatario();
            // An empty Estado is rejected; the same object then accepts a second call with "TX",
            // which is stored as the next assertions show.
            Assert.Equal("Conv: Estado: Parametro Requerido", objDest.CargarDomicilio("Elm St", "", "", "", "", "", "", "", "", "73301"));
            Assert.Equal("", objDest.CargarDomicilio("Elm St", "", "", "", "", "", "", "TX", "USA", "73301"));
            Assert.Equal("TX", objDest.ObjNegCompCExtDomicilio.Estado);
            clsNegComplementoINE objINE = new clsNegComplementoINE();
            objINE.Entidad("NLE", "");
            // 12345 has only 5 digits, under the minimum of 6, while 123456 passes in J10.
            Assert.Equal("Conv: IdContabilidad: Variable por debajo de su longitud minima. Longitud Minima:6", objINE.Contabilidad(12345));
        }
    }
}

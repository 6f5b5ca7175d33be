/*
 * Tests the two payroll complements, ClsNegCompNomina and ClsNegComplementoNomina12, and the same
 * data entered as strings through ClsNegEDIAccess. Each complement is filled in steps where a
 * header call such as CargarPercepciones comes before its row calls. The complement is then
 * attached to an invoice from Facturas.Nueva and sealed, so XPath queries can check the written
 * attributes. Other tests break that order and expect a message string back instead of an
 * exception, or expect Generar to stop without a file. NominaAccessTests joins the Pac collection
 * and so shares the single ServidorPac process.
 */
using System;
using System.IO;
using System.Xml;
using JalveNo;
using Xunit;

namespace JalveNo.Tests
{
    public class NominaTests
    {
        [Fact]
        public void J7_ComplementoNomina_LlegaAlXml()
        {
            ClsNegCompNomina objNom = new ClsNegCompNomina();
            objNom.Cargar("B5510768108", "120", "XEXX010101HNEXXXA4", 2, "12345678901", new DateTime(2016, 5, 15), new DateTime(2016, 5, 1), new DateTime(2016, 5, 15), 15m, "Ventas", "", "", new DateTime(2010, 1, 1), 300, "Vendedor", "Base", "Diurna", "Quincenal", 500m, 1, 520m);
            objNom.CargarPercepciones(1000m, 0m);
            objNom.CargarListaPercepcion("001", "00500", "Sueldos", 1000m, 0m);
            objNom.CargarDeducciones(0m, 100m);
            objNom.CargarListaDeduccion("002", "00300", "ISR", 0m, 100m);
            objNom.AgregarIncapacidades(1m, 2, 50m);
            // Unlike the Cargar steps, AgregarHorasExtra reports its outcome as a return value,
            // and an empty string means accepted.
            Assert.Equal("", objNom.AgregarHorasExtra(1, TipoHoras.Triples, 2, 200m));
            ClsNegEDI objEdi = Facturas.Nueva();
            Assert.Equal("", objEdi.ComplementoNomina(objNom));

            XmlDocument doc = Facturas.Sellar(objEdi);
            XmlNamespaceManager ns = Facturas.Espacios(doc);
            XmlElement nomina = (XmlElement)doc.SelectSingleNode("/cfdi:Comprobante/cfdi:Complemento/nomina:Nomina", ns);
            Assert.Equal("XEXX010101HNEXXXA4", nomina.GetAttribute("CURP"));
            // The 15m days come out with six decimals in this complement. The nomina12 test below
            // expects amounts with two.
            Assert.Equal("15.000000", nomina.GetAttribute("NumDiasPagados"));
            // One query checks both the header total and a row under that header, so a row under
            // the wrong header fails the same assertion.
            Assert.NotNull(nomina.SelectSingleNode("nomina:Percepciones[@TotalGravado='1000.000000']/nomina:Percepcion[@Clave='00500']", ns));
            Assert.NotNull(nomina.SelectSingleNode("nomina:Deducciones[@TotalExento='100.000000']/nomina:Deduccion[@Clave='00300']", ns));
            Assert.NotNull(nomina.SelectSingleNode("nomina:Incapacidades/nomina:Incapacidad[@TipoIncapacidad='2'][@Descuento='50.000000']", ns));
            Assert.NotNull(nomina.SelectSingleNode("nomina:HorasExtras/nomina:HorasExtra[@TipoHoras='Triples'][@HorasExtra='2']", ns));
        }

        [Fact]
        public void J8_ComplementoNomina12_ConTotalCero()
        {
            ClsNegComplementoNomina12 objNom = new ClsNegComplementoNomina12();
            objNom.Cargar("O", new DateTime(2017, 1, 15), new DateTime(2017, 1, 1), new DateTime(2017, 1, 15), 15m, 1000m, 100m, 0m);
            objNom.CargarEmisor("", "B5510768108", "");
            objNom.CargarReceptor("XEXX010101HNEXXXA4", "12345678901", new DateTime(2010, 1, 1), "P365W", "01", "No", "01", "02", "120", "Ventas", "Vendedor", "1", "04", "", "", 500m, 0m, "NLE");
            objNom.CargarPercepciones(1000m, 0m, 0m, 1000m, 0m);
            objNom.AgregarPercepcion("001", "00500", "Sueldos", 1000m, 0m);
            objNom.CargarDeducciones(0m, 100m);
            objNom.AgregarDeduccion("002", "00300", "ISR", 100m);
            // CargarOtrosPagos and CargarIncapacidades take no arguments but still have to run
            // before their Agregar calls, as J8_PasosSinEncabezado_DanMensaje shows for other
            // payments.
            objNom.CargarOtrosPagos();
            objNom.AgregarOtroPago("002", "00400", "Subsidio para el empleo", 0m);
            // The subsidy is written inside the OtroPago row added just before it, so it needs
            // that row and not only the header.
            objNom.CargarSubsidioAlEmpleo(50m);
            objNom.CargarIncapacidades();
            Assert.Equal("", objNom.AgregarIncapacidad(1, "02", 0m));
            ClsNegEDI objEdi = Facturas.Nueva();
            Assert.Equal("", objEdi.ComplementoNomina12(objNom));

            XmlDocument doc = Facturas.Sellar(objEdi);
            XmlNamespaceManager ns = Facturas.Espacios(doc);
            XmlElement nomina = (XmlElement)doc.SelectSingleNode("//cfdi:Complemento/nomina12:Nomina", ns);
            Assert.Equal("1000.00", nomina.GetAttribute("TotalPercepciones"));
            Assert.Equal("100.00", nomina.GetAttribute("TotalDeducciones"));
            // The only other payment is 0m, and the expected output leaves TotalOtrosPagos out
            // instead of writing 0.00.
            Assert.False(nomina.HasAttribute("TotalOtrosPagos"));
            XmlElement emisor = (XmlElement)nomina.SelectSingleNode("nomina12:Emisor[@RegistroPatronal='B5510768108']", ns);
            // With empty first and third values, CargarEmisor is expected to yield an Emisor that
            // carries attributes only.
            Assert.False(emisor.HasChildNodes);
            XmlElement receptor = (XmlElement)nomina.SelectSingleNode("nomina12:Receptor[@Curp='XEXX010101HNEXXXA4']", ns);
            Assert.Equal("500.00", receptor.GetAttribute("SalarioBaseCotApor"));
            // SalarioBaseCotApor carries the 500m given, while SalarioDiarioIntegrado must be
            // absent altogether.
            Assert.False(receptor.HasAttribute("SalarioDiarioIntegrado"));
            Assert.NotNull(nomina.SelectSingleNode("nomina12:Percepciones/nomina12:Percepcion[@Clave='00500']", ns));
            Assert.NotNull(nomina.SelectSingleNode("nomina12:Deducciones[@TotalImpuestosRetenidos='100.00']/nomina12:Deduccion", ns));
            Assert.NotNull(nomina.SelectSingleNode("nomina12:OtrosPagos/nomina12:OtroPago/nomina12:SubsidioAlEmpleo[@SubsidioCausado='50.00']", ns));
            Assert.NotNull(nomina.SelectSingleNode("nomina12:Incapacidades/nomina12:Incapacidad[@TipoIncapacidad='02']", ns));
        }

        [Fact]
        public void J7_EncabezadoSinRenglones_DetieneGenerar()
        {
            ClsNegCompNomina objNom = new ClsNegCompNomina();
            // Only the payroll header and the percepciones header are loaded below; no
            // CargarListaPercepcion row follows.
            objNom.Cargar("", "120", "XEXX010101HNEXXXA4", 2, "", new DateTime(2016, 5, 15), new DateTime(2016, 5, 1), new DateTime(2016, 5, 15), 15m, "", "", "", new DateTime(2010, 1, 1), 0, "", "", "", "Quincenal", 0m, 0, 0m);
            objNom.CargarPercepciones(1000m, 0m);
            ClsNegEDI objEdi = Facturas.Nueva();
            // The return value is ignored here. The missing rows are caught when Generar runs,
            // which sets MsgError and writes no file.
            objEdi.ComplementoNomina(objNom);
            string ruta = Facturas.RutaTemporal(".xml");
            objEdi.Generar(Facturas.Pfx, Facturas.LlavePfx, Facturas.Cer, ruta, Facturas.Xslt, "", "", "", false);
            Assert.Equal("Se agrego encabezado de Percepciones pero ninguna Percepcion", objEdi.MsgError);
            Assert.False(File.Exists(ruta));
        }

        [Fact]
        public void J8_PasosSinEncabezado_DanMensaje()
        {
            ClsNegComplementoNomina12 objNom = new ClsNegComplementoNomina12();
            // Cargar succeeds on its own. Each following step lacks the header or row it depends
            // on and must return its message rather than throw.
            Assert.Equal("", objNom.Cargar("E", new DateTime(2017, 3, 31), new DateTime(2017, 3, 1), new DateTime(2017, 3, 31), 31m, 0m, 0m, 900m));
            Assert.Equal("No se cuenta con encabezado de Otros Pagos", objNom.AgregarOtroPago("004", "00410", "Viaticos", 900m));
            // The subsidy and compensation steps need an OtroPago row, hence the singular wording,
            // while AgregarOtroPago needs the Otros Pagos header. The strings must match exactly.
            Assert.Equal("No se cuenta con encabezado de Otro Pago", objNom.CargarSubsidioAlEmpleo(80m));
            Assert.Equal("No se cuenta con encabezado de Otro Pago", objNom.CargarCompensacionSaldosAFavor(300m, 2016, 100m));
            Assert.Equal("No se cuenta con encabezado de Percepcion", objNom.CargarAccionesOTitulos(150m, 120m));
            Assert.Equal("No se cuenta con encabezado de Percepcion", objNom.AgregarHorasExtra(2, "01", 4, 400m));
            // The same rules are checked directly on the component classes, so they hold without
            // the ClsNegComplementoNomina12 wrapper.
            Assert.Equal("No se cuenta con encabezado de Otro Pago", new ClsNegCompNominaOtrosPagos12().CargarSubsidioAlEmpleo(80m));
            Assert.Equal("No se cuenta con encabezado de Percepcion", new ClsNegCompNominaPercepciones12().CargarListaHorasExtra(2, "01", 4, 400m));
        }

        [Fact]
        public void J13_Access_CargarConCurpOFechaInvalida_DaMensaje()
        {
            ClsNegEDIAccess objAccess = new ClsNegEDIAccess();
            // The Access facade converts strings before validating, and conversion messages start
            // with "Conv:". Here a 20-character CURP exceeds the 18 allowed.
            Assert.Equal("Conv: CURP: Excede la longitud maxima asignada al parametro. Longitud Maxima:18", objAccess.Cargar("", "120", "XEXX010101HNEXXXA4XX", "2", "", "2016-05-15", "2016-05-01", "2016-05-15", "15", "", "", "", "2010-01-01", "0", "", "", "", "Quincenal", "0", "0", "0"));
            // An impossible month only has to produce some message; its wording is not pinned.
            Assert.NotEqual("", objAccess.Cargar("", "120", "XEXX010101HNEXXXA4", "2", "", "15/15/2016", "2016-05-01", "2016-05-15", "15", "", "", "", "2010-01-01", "0", "", "", "", "Quincenal", "0", "0", "0"));
            // Both Cargar calls above failed, so no payroll header exists and percepciones are
            // refused.
            Assert.Equal("Debe de existir un encabezado de nomina para agregar percepciones", objAccess.CargarPercepciones("1000", "0"));
        }
    }

    /// <summary>
    /// Shares the fixture of the Pac collection, so the stamping process starts once for every
    /// class in it, and xUnit does not run these tests in parallel with each other.
    /// </summary>
    [Collection("Pac")]
    public class NominaAccessTests
    {
        [Fact]
        public void J13_Access_NominaLlegaAlXmlTimbrado()
        {
            ClsNegEDIAccess objAccess = Facturas.NuevaAccess();
            Assert.Equal("", objAccess.Cargar("B5510768108", "121", "XEXX010101HNEXXXA4", "2", "12345678901", "2016-05-15", "2016-05-01", "2016-05-15", "15", "Ventas", "", "", "2010-01-01", "300", "Vendedor", "Base", "Diurna", "Quincenal", "500", "1", "520"));
            Assert.Equal("", objAccess.CargarPercepciones("1000", "0"));
            Assert.Equal("", objAccess.CargarListaPercepcion("001", "00500", "Sueldos", "1000", "0"));
            Assert.Equal("", objAccess.CargarDeducciones("0", "100"));
            Assert.Equal("", objAccess.CargarListaDeduccion("002", "00300", "ISR", "0", "100"));
            Assert.Equal("", objAccess.AgregarIncapacidades("1", "2", "50"));
            Assert.Equal("", objAccess.AgregarHorasExtra("1", "Dobles", "2", "200"));
            // A second employee's complement is appended straight to LstCompNomina, bypassing the
            // string methods. The stamped XML must therefore hold two Nomina nodes, told apart by
            // NumEmpleado.
            ClsNegCompNomina objOtra = new ClsNegCompNomina();
            objOtra.Cargar("", "122", "XEXX010101MNEXXXA8", 2, "", new DateTime(2016, 5, 15), new DateTime(2016, 5, 1), new DateTime(2016, 5, 15), 15m, "", "", "", new DateTime(2012, 1, 1), 0, "", "", "", "Quincenal", 0m, 0, 0m);
            objAccess.LstCompNomina.Add(objOtra);

            string ruta = Facturas.RutaTemporal(".xml");
            // The Access Generar takes the server values and an image path here and returns its
            // message directly.
            Assert.Equal("", objAccess.Generar(Facturas.Pfx, Facturas.LlavePfx, Facturas.Cer, ruta, Facturas.Xslt, ServidorPac.Usuario, ServidorPac.Password, ServidorPac.Url, Facturas.RutaTemporal(".png")));

            XmlDocument doc = Facturas.Cargar(ruta);
            XmlNamespaceManager ns = Facturas.Espacios(doc);
            Assert.NotNull(doc.SelectSingleNode("//cfdi:Complemento/tfd:TimbreFiscalDigital", ns));
            Assert.Equal(2, doc.SelectNodes("//cfdi:Complemento/nomina:Nomina", ns).Count);
            XmlNode nomina = doc.SelectSingleNode("//cfdi:Complemento/nomina:Nomina[@NumEmpleado='121']", ns);
            Assert.NotNull(nomina.SelectSingleNode("nomina:Percepciones/nomina:Percepcion[@Clave='00500']", ns));
            Assert.NotNull(nomina.SelectSingleNode("nomina:Deducciones/nomina:Deduccion[@Clave='00300']", ns));
            Assert.NotNull(nomina.SelectSingleNode("nomina:Incapacidades/nomina:Incapacidad", ns));
            Assert.NotNull(nomina.SelectSingleNode("nomina:HorasExtras/nomina:HorasExtra[@TipoHoras='Dobles']", ns));
            Assert.NotNull(doc.SelectSingleNode("//cfdi:Complemento/nomina:Nomina[@NumEmpleado='122']", ns));
        }
    }
}

/*
 * Builds CFDI 3.2 invoice XML from the business objects in ClsNegEDI or ClsNegEDIAccess, writing
 * either to a file or to a MemoryStream, and then edits that XML with XmlDocument to add the seal
 * attributes, the TimbreFiscalDigital stamp and an optional addenda. Each Generar overload creates
 * the shared writer objXml, writes the cfdi:Comprobante root and its attributes, and then calls
 * the private section writers in a fixed order. Each writer returns an empty string on success or
 * an error text, and the first non-empty text stops the remaining sections. Sellado and
 * Timbrado(Stream) each rewind the stream they receive, load it, return a new MemoryStream at
 * position 0 and close the input, so each result can be passed to the next step or to CrearXML.
 * Most public methods catch exceptions and store the message in MsgError instead of throwing.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Linq;

namespace JalveNo
{
    /// <summary>
    /// One instance carries state between calls: the writer of the latest Generar, the last error
    /// text in MsgError and the addenda object set through AddTalvatec. None of these are reset by
    /// the other methods.
    /// </summary>
    internal class ClsGenerarXML
    {
        #region Variables de trabajo
        /// <summary>
        /// Each Generar overload assigns this field before any section method runs. The section
        /// methods have no writer parameter and write to whichever writer the latest Generar
        /// created, so they only make sense inside a Generar call. Two Generar calls running on one
        /// instance at the same time would write into the same writer.
        /// </summary>
        XmlTextWriter objXml;
        /// <summary>
        /// Nothing in this class clears this value at the start of a call. After a successful call
        /// it can still hold a message from an earlier one, so an empty value only means success if
        /// it was empty before the call.
        /// </summary>
        private string _MsgError = "";
        /// <summary>
        /// Each of these strings holds one or more space-separated pairs of a namespace URI and a
        /// schema file, the form that xsi:schemaLocation expects. This first one is the base pair
        /// for the cfdi namespace, and the Generar overloads start from it.
        /// </summary>
        private string _xsischemaLocation = "http://www.sat.gob.mx/cfd/3 http://www.sat.gob.mx/sitio_internet/cfd/3/cfdv32.xsd";
        private string _xsischemaLocationComDet = "http://www.sat.gob.mx/detallista http://www.sat.gob.mx/sitio_internet/cfd/detallista/detallista.xsd";
        private string _xsischemaLocationComImpLocal = "http://www.sat.gob.mx/implocal http://www.sat.gob.mx/sitio_internet/cfd/implocal/implocal.xsd";
        /// <summary>
        /// The two nomina strings already begin with the base cfdi pair, while the other complement
        /// strings hold only their own pair. That is why Generar(Stream) assigns the nomina strings
        /// instead of appending them.
        /// </summary>
        private string _xsischemaLocationComNom = "http://www.sat.gob.mx/cfd/3 http://www.sat.gob.mx/sitio_internet/cfd/3/cfdv32.xsd http://www.sat.gob.mx/nomina http://www.sat.gob.mx/sitio_internet/cfd/nomina/nomina11.xsd";
        private string _xsischemaLocationComNom12 = "http://www.sat.gob.mx/cfd/3 http://www.sat.gob.mx/sitio_internet/cfd/3/cfdv32.xsd http://www.sat.gob.mx/nomina12 http://www.sat.gob.mx/sitio_internet/cfd/nomina/nomina12.xsd";
        private string _xsischemaLocationComComercioExt = "http://www.sat.gob.mx/ComercioExterior http://www.sat.gob.mx/sitio_internet/cfd/ComercioExterior/ComercioExterior10.xsd";
        private string _xsiSchemaLocationComINE = "http://www.sat.gob.mx/ine http://www.sat.gob.mx/sitio_internet/cfd/ine/ine11.xsd ";
        /// <summary>
        /// Only Timbrado(Stream) uses this value. It goes on the tfd:TimbreFiscalDigital element
        /// itself rather than on the root, so the stamp carries its own schema location.
        /// </summary>
        private string _xsischemaLocationComplemento = "http://www.sat.gob.mx/TimbreFiscalDigital http://www.sat.gob.mx/sitio_internet/cfd/TimbreFiscalDigital/TimbreFiscalDigital.xsd";
        /// <summary>
        /// This object is optional. When it is set, Timbrado(Stream) appends a cfdi:Addenda after
        /// the complement. Only a setter is exposed, and nothing resets the field, so the addenda
        /// is added on every later Timbrado(Stream) call on this instance.
        /// </summary>
        private ClsNegAddTalvatec _AddTalvatec;
        public ClsNegAddTalvatec AddTalvatec { set { _AddTalvatec = value; } }
        #endregion
        #region <<<< PROPIEDADES >>>>
        public string MsgError { get { return _MsgError; } set { _MsgError = value; } }
        #endregion
        #region >>>>>>>>> GENERAR ARCHIVO XML (SIN TIMBRE) <<<<<<<<<<<<<
        /// <summary>
        /// Writes the comprobante directly to the file at strRuta and returns the first section
        /// error text, or an empty string. A null objNegEdi writes no file and also returns an
        /// empty string. This overload has no catch of its own, so an exception raised while
        /// writing the root attributes propagates to the caller. The section methods catch their
        /// own exceptions and return the message.
        /// </summary>
        public string Generar(string strRuta, ClsNegEDI objNegEdi)
        {
            string strResultado="";
            if (objNegEdi != null)
            {
                // Giving the XmlTextWriter a path creates or overwrites that file, and
                // Encoding.UTF8 writes a byte-order mark before the XML declaration. The writer is
                // stored in the shared field so that the section methods called below write into
                // the same file.
                objXml = new XmlTextWriter(strRuta, Encoding.UTF8);
                // Establezco los parametros para la creación del archivo XML
                objXml.WriteStartDocument();
                // Creo el encabezado del documento XML
                objXml.WriteStartElement("cfdi:Comprobante");
                // Namespace declarations are written as ordinary attributes with the xmlns prefix.
                // The cfdi and xsi prefixes used in the element names and in xsi:schemaLocation
                // depend on these two attributes being on the root.
                objXml.WriteAttributeString("xmlns:cfdi", "http://www.sat.gob.mx/cfd/3");
                objXml.WriteAttributeString("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");

                // Each of these three checks adds its complement's location to one local value,
                // which is written once as xsi:schemaLocation after the last of them.
                string strSchemaLocation = _xsischemaLocation;
                // Example: when CompDetallista and CompINE are set but CompComercioExterior is
                // not, the final value is the base pair, then the detallista pair, then the ine
                // pair. Each pair is joined to the previous one by a single space, and each
                // matching prefix is declared on the root as its check passes.
                if (objNegEdi.CompDetallista != null)
                {
                    // Adding a char to a string is string concatenation in C#, so the space
                    // character is inserted as text and is not added as a number.
                    strSchemaLocation += ' ' + _xsischemaLocationComDet;
                    objXml.WriteAttributeString("xmlns:detallista", "http://www.sat.gob.mx/detallista");
                }
                if (objNegEdi.CompComercioExterior != null)
                {
                    strSchemaLocation += ' ' + _xsischemaLocationComComercioExt;
                    objXml.WriteAttributeString("xmlns:cce", "http://www.sat.gob.mx/ComercioExterior");
                }
                if (objNegEdi.CompINE != null)
                {
                    strSchemaLocation += ' ' + _xsiSchemaLocationComINE;
                    objXml.WriteAttributeString("xmlns:ine", "http://www.sat.gob.mx/ine");
                }
                // The writer only moves forward and cannot revisit an attribute, so the complete
                // location list has to be built before this single write. All the complement
                // checks therefore run first.
                objXml.WriteAttributeString("xsi:schemaLocation", strSchemaLocation);
                // El TimbrFiscalDigital se agrega hasta que el documento esta autorizado.
                // Creo los atributos del XML
                objXml.WriteAttributeString("version", objNegEdi.Comprobante.Version);
                // Optional text attributes are omitted only when they equal the empty string. A
                // null value passes this test and is still handed to the writer.
                if (objNegEdi.Comprobante.folio != "") objXml.WriteAttributeString("folio", objNegEdi.Comprobante.folio);
                // The date and the time are formatted separately and joined with a literal T,
                // which gives the pattern yyyy-MM-ddTHH:mm:ss on a 24-hour clock with no fraction
                // or offset. In a custom format the colon stands for the culture's time separator,
                // so the current culture can change it.
                objXml.WriteAttributeString("fecha", objNegEdi.Comprobante.fecha.ToString("yyyy-MM-dd") + "T" + objNegEdi.Comprobante.fecha.ToString("HH:mm:ss"));
                objXml.WriteAttributeString("tipoDeComprobante", objNegEdi.Comprobante.tipoComprobante.ToString());
                objXml.WriteAttributeString("formaDePago", objNegEdi.Comprobante.formaDePago);
                // The "0.0#####" format keeps at least one decimal and at most six. For example,
                // 1500 becomes "1500.0", 1234.5678 stays "1234.5678", and 0.1234567 rounds to
                // "0.123457". ToString without a culture argument uses the current culture's
                // decimal separator.
                objXml.WriteAttributeString("subTotal", objNegEdi.Comprobante.subTotal.ToString("0.0#####"));
                objXml.WriteAttributeString("total", objNegEdi.Comprobante.total.ToString("0.0#####"));

                if (objNegEdi.Comprobante.serie != "") objXml.WriteAttributeString("serie", objNegEdi.Comprobante.serie);
                // Numeric optional attributes use a test against zero instead of an empty-string
                // test, so a discount of exactly 0 is never written, while any non-zero value,
                // even a negative one, is.
                if (objNegEdi.Comprobante.descuento != 0) objXml.WriteAttributeString("descuento", objNegEdi.Comprobante.descuento.ToString("0.0#####"));
                if (objNegEdi.Comprobante.metodoDePago != "") objXml.WriteAttributeString("metodoDePago", objNegEdi.Comprobante.metodoDePago);
                if (objNegEdi.Comprobante.condicionesDePago != "") objXml.WriteAttributeString("condicionesDePago", objNegEdi.Comprobante.condicionesDePago);
                if (objNegEdi.Comprobante.motivoDescuento != "") objXml.WriteAttributeString("motivoDescuento", objNegEdi.Comprobante.motivoDescuento);
                // This overload and Generar(ClsNegEDIAccess) write the names tipoCambio and moneda
                // in lower case, while Generar(ClsNegEDI) to a Stream writes TipoCambio and
                // Moneda. XML names are case-sensitive, so the two outputs carry differently named
                // attributes.
                if (objNegEdi.Comprobante.Tipocambio != "") objXml.WriteAttributeString("tipoCambio", objNegEdi.Comprobante.Tipocambio);
                if (objNegEdi.Comprobante.Moneda != "") objXml.WriteAttributeString("moneda", objNegEdi.Comprobante.Moneda);
                if (objNegEdi.Comprobante.LugarExpedicion != "") objXml.WriteAttributeString("LugarExpedicion", objNegEdi.Comprobante.LugarExpedicion);
                if (objNegEdi.Comprobante.NumCtaPago != "") objXml.WriteAttributeString("NumCtaPago", objNegEdi.Comprobante.NumCtaPago);
                if (objNegEdi.Comprobante.FolioFiscalOrig != "") objXml.WriteAttributeString("FolioFiscalOrig", objNegEdi.Comprobante.FolioFiscalOrig);
                if (objNegEdi.Comprobante.SerieFolioFiscalOrig != "") objXml.WriteAttributeString("SerieFolioFiscalOrig", objNegEdi.Comprobante.SerieFolioFiscalOrig);
                // A FechaFolioFiscalOrig of 1900-01-01 is treated as "not set". Any other date
                // is written in the same form as fecha.
                if (objNegEdi.Comprobante.FechaFolioFiscalOrig.ToString("yyyy-MM-dd")!="1900-01-01") objXml.WriteAttributeString("FechaFolioFiscalOrig", objNegEdi.Comprobante.FechaFolioFiscalOrig.ToString("yyyy-MM-dd") + "T" + objNegEdi.Comprobante.FechaFolioFiscalOrig.ToString("HH:mm:ss"));
                // A zero amount is treated as absent, in the same way as descuento.
                if (objNegEdi.Comprobante.MontoFolioFiscalOrig != 0) objXml.WriteAttributeString("MontoFolioFiscalOrig", objNegEdi.Comprobante.MontoFolioFiscalOrig.ToString("0.0#####"));
                // Creo las secciones del XML
                if (strResultado == "")
                {
                    // Each section runs only while strResultado is still empty. Once a writer
                    // returns an error text, every later section is skipped, but the root is still
                    // closed below and the text is returned to the caller.
                    strResultado = Emisor(objNegEdi.Emisor);
                }
                if (strResultado == "")
                {
                    strResultado = Receptor(objNegEdi.Receptor);
                }
                if (strResultado == "")
                {
                    strResultado = Conceptos(objNegEdi.Conceptos);
                }
                if (strResultado == "")
                {
                    // Impuestos is called even when objNegEdi.Impuestos is null, because in that
                    // case it writes an empty cfdi:Impuestos element. The document therefore
                    // always contains one after the Conceptos step has succeeded.
                    strResultado = Impuestos(objNegEdi.Impuestos);
                }
                
                if (strResultado == "")
                {
                    // In this overload the complement elements are written as direct children of
                    // cfdi:Comprobante. Only Generar(ClsNegEDI) to a Stream opens a
                    // cfdi:Complemento around them.
                    strResultado = ComplementoDetallista(objNegEdi.CompDetallista);
                }
                if (strResultado == "")
                    strResultado = ComplementoComercioExterno(objNegEdi.CompComercioExterior);
                if (strResultado=="")
                    strResultado=ComplmentoINE(objNegEdi.CompINE);
                // These closing calls run even after a section has failed. WriteEndElement closes
                // the innermost open element, which after a mid-section failure is not the root.
                // WriteEndDocument then closes every element still open, so the file ends
                // well-formed even when it is incomplete.
                objXml.WriteEndElement();
                objXml.WriteEndDocument();
                // Close flushes the buffered text and releases the file. The field still refers to
                // this closed writer until the next Generar call replaces it.
                objXml.Close();
            }
            return strResultado;
        }
        /// <summary>
        /// Builds the same comprobante in memory and adds the nomina, nomina12 and implocal
        /// complements inside a cfdi:Complemento element. A MemoryStream is returned on every path.
        /// With a null objNegEdi it stays empty, and after an error it may hold partial XML, while
        /// the error text is stored in MsgError instead of being returned. The caller therefore
        /// reads MsgError to tell the two cases apart.
        /// </summary>
        public Stream Generar(ClsNegEDI objNegEdi)
        {
            string strResultado = "";
            // The stream is created before the try, so a stream exists to return even when an
            // exception interrupts the writing.
            Stream resultado = new MemoryStream();
            try
            {
                if (objNegEdi != null)
                {
                    // The writer wraps the MemoryStream and is never closed in this method,
                    // because closing an XmlTextWriter also closes the stream it wraps, and the
                    // caller still has to read that stream. The Flush at the end is what pushes
                    // the buffered output into the stream.
                    objXml = new XmlTextWriter(resultado, Encoding.UTF8);
                    // Establezco los parametros para la creación del archivo XML
                    objXml.WriteStartDocument();
                    // Creo el encabezado del documento XML
                    objXml.WriteStartElement("cfdi:Comprobante");
                    objXml.WriteAttributeString("xmlns:cfdi", "http://www.sat.gob.mx/cfd/3");
                    objXml.WriteAttributeString("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");

                    // The locations are gathered in a local copy, so the field keeps its base
                    // value for any later call on this instance.
                    string strSchemaLocation = _xsischemaLocation;
                    if (objNegEdi.CompDetallista != null)
                    {
                        strSchemaLocation += ' ' + _xsischemaLocationComDet;
                        objXml.WriteAttributeString("xmlns:detallista", "http://www.sat.gob.mx/detallista");
                    }
                    if (objNegEdi.LstCompNomina.Count > 0)
                    {
                        // This assignment replaces the accumulated value rather than appending to
                        // it, so any detallista location added just above is dropped; the nomina12
                        // branch below does the same, and the order of these checks decides which
                        // locations survive.
                        strSchemaLocation = _xsischemaLocationComNom;
                        objXml.WriteAttributeString("xmlns:nomina", "http://www.sat.gob.mx/nomina");
                    }
                    if (objNegEdi.LstCompNomina12.Count > 0)
                    {
                        strSchemaLocation = _xsischemaLocationComNom12;
                        objXml.WriteAttributeString("xmlns:nomina12", "http://www.sat.gob.mx/nomina12");
                    }
                    // The implocal pair is appended to whatever value survived the nomina
                    // assignments. Example: with LstCompNomina12 non-empty and CompImplocal set,
                    // the value becomes the nomina12 string, which already contains the base pair,
                    // followed by a space and the implocal pair.
                    if (objNegEdi.CompImplocal != null)
                    {
                        strSchemaLocation += ' ' + _xsischemaLocationComImpLocal;
                        objXml.WriteAttributeString("xmlns:implocal", "http://www.sat.gob.mx/implocal");
                    }
                    // This check looks one level deeper than Generar(string) does. The namespace
                    // is declared only when the comercio exterior object carries ObjNegCompCExt,
                    // which is the same condition ComplementoComercioExterno tests before writing
                    // anything.
                    if (objNegEdi.CompComercioExterior.ObjNegCompCExt!=null)
                    {
                        strSchemaLocation += ' ' + _xsischemaLocationComComercioExt;
                        objXml.WriteAttributeString("xmlns:cce", "http://www.sat.gob.mx/ComercioExterior");
                    }
                    // The ine prefix is declared only when TipoProceso is set, which is the same
                    // test ComplmentoINE applies before it writes its element.
                    if (objNegEdi.CompINE.TipoProceso!=null)
                    {
                        strSchemaLocation += ' ' + _xsiSchemaLocationComINE;
                        objXml.WriteAttributeString("xmlns:ine", "http://www.sat.gob.mx/ine");
                    }
                    // As in the file overload, every root attribute has to be written before the
                    // first child element, so schemaLocation and the comprobante attributes all
                    // come before Emisor.
                    objXml.WriteAttributeString("xsi:schemaLocation", strSchemaLocation);
                    // El TimbrFiscalDigital se agrega hasta que el documento esta autorizado.
                    // Creo los atributos del XML
                    objXml.WriteAttributeString("version", objNegEdi.Comprobante.Version);
                    if (objNegEdi.Comprobante.folio != "")
                        objXml.WriteAttributeString("folio", objNegEdi.Comprobante.folio);
                    objXml.WriteAttributeString("fecha", objNegEdi.Comprobante.fecha.ToString("yyyy-MM-dd") + "T" + objNegEdi.Comprobante.fecha.ToString("HH:mm:ss"));
                    objXml.WriteAttributeString("tipoDeComprobante", objNegEdi.Comprobante.tipoComprobante.ToString());
                    objXml.WriteAttributeString("formaDePago", objNegEdi.Comprobante.formaDePago);
                    objXml.WriteAttributeString("subTotal", objNegEdi.Comprobante.subTotal.ToString("0.0#####"));
                    objXml.WriteAttributeString("total", objNegEdi.Comprobante.total.ToString("0.0#####"));

                    if (objNegEdi.Comprobante.serie != "")
                        objXml.WriteAttributeString("serie", objNegEdi.Comprobante.serie);
                    if (objNegEdi.Comprobante.descuento != 0)
                        objXml.WriteAttributeString("descuento", objNegEdi.Comprobante.descuento.ToString("0.0#####"));
                    if (objNegEdi.Comprobante.metodoDePago != "")
                        objXml.WriteAttributeString("metodoDePago", objNegEdi.Comprobante.metodoDePago);
                    if (objNegEdi.Comprobante.condicionesDePago != "")
                        objXml.WriteAttributeString("condicionesDePago", objNegEdi.Comprobante.condicionesDePago);
                    if (objNegEdi.Comprobante.motivoDescuento != "")
                        objXml.WriteAttributeString("motivoDescuento", objNegEdi.Comprobante.motivoDescuento);

                    // This overload writes Moneda before TipoCambio and with capital initials. The
                    // other two overloads write tipoCambio first and both names in lower case.
                    if (objNegEdi.Comprobante.Moneda != "")
                        objXml.WriteAttributeString("Moneda", objNegEdi.Comprobante.Moneda);
                    if (objNegEdi.Comprobante.Tipocambio != "")
                        objXml.WriteAttributeString("TipoCambio", objNegEdi.Comprobante.Tipocambio);
                    if (objNegEdi.Comprobante.LugarExpedicion != "")
                        objXml.WriteAttributeString("LugarExpedicion", objNegEdi.Comprobante.LugarExpedicion);
                    if (objNegEdi.Comprobante.NumCtaPago != "")
                        objXml.WriteAttributeString("NumCtaPago", objNegEdi.Comprobante.NumCtaPago);
                    if (objNegEdi.Comprobante.FolioFiscalOrig != "")
                        objXml.WriteAttributeString("FolioFiscalOrig", objNegEdi.Comprobante.FolioFiscalOrig);
                    if (objNegEdi.Comprobante.SerieFolioFiscalOrig != "")
                        objXml.WriteAttributeString("SerieFolioFiscalOrig", objNegEdi.Comprobante.SerieFolioFiscalOrig);
                    if (objNegEdi.Comprobante.FechaFolioFiscalOrig.ToString("yyyy-MM-dd") != "1900-01-01")
                        objXml.WriteAttributeString("FechaFolioFiscalOrig", objNegEdi.Comprobante.FechaFolioFiscalOrig.ToString("yyyy-MM-dd") + "T" + objNegEdi.Comprobante.FechaFolioFiscalOrig.ToString("HH:mm:ss"));
                    if (objNegEdi.Comprobante.MontoFolioFiscalOrig != 0)
                        objXml.WriteAttributeString("MontoFolioFiscalOrig", objNegEdi.Comprobante.MontoFolioFiscalOrig.ToString("0.0#####"));
                    // Creo las secciones del XML
                    if (strResultado == "")
                    {
                        // The sections are chained exactly as in Generar(string): the first
                        // non-empty text skips every later call, including the complement writers
                        // below.
                        strResultado = Emisor(objNegEdi.Emisor);
                    }
                    if (strResultado == "")
                    {
                        strResultado = Receptor(objNegEdi.Receptor);
                    }
                    if (strResultado == "")
                    {
                        strResultado = Conceptos(objNegEdi.Conceptos);
                    }
                    if (strResultado == "")
                    {
                        strResultado = Impuestos(objNegEdi.Impuestos);
                    }
                    // The wrapper is opened when any of the listed complement objects is non-null.
                    // The test looks at the objects themselves and not at their contents, so a
                    // complement object that is present but empty still opens cfdi:Complemento.
                    if (objNegEdi.CompDetallista != null || objNegEdi.CompImplocal != null || objNegEdi.LstCompNomina.Count > 0 || objNegEdi.ObjCompNomina12!= null || objNegEdi.CompComercioExterior!=null)
                        objXml.WriteStartElement("cfdi:Complemento");

                    if (strResultado == "")
                        strResultado = ComplementoDetallista(objNegEdi.CompDetallista);
                    
                    if (strResultado == "")
                        strResultado = ComplementoImpLocal(objNegEdi.CompImplocal);
                    // Both nomina writers read Count on their list before their own try. They
                    // therefore need non-null lists, and an exception from a null list is handled
                    // by the catch of this method.
                    if (strResultado == "")
                        strResultado = ComplementoNomina(objNegEdi.LstCompNomina);
                    if (strResultado == "")
                        strResultado = ComplementoNomina12(objNegEdi.LstCompNomina12);
                    if (strResultado == "")
                        strResultado = ComplementoComercioExterno(objNegEdi.CompComercioExterior);
                    if(strResultado=="")
                        strResultado = ComplmentoINE(objNegEdi.CompINE);
                    // This closing call is guarded by its own condition and closes whatever
                    // element is innermost at that moment. It ends cfdi:Complemento only when
                    // every complement writer has closed all the elements it opened.
                    if (objNegEdi.CompDetallista != null || objNegEdi.CompImplocal != null || objNegEdi.ObjCompNomina != null|| objNegEdi.ObjCompNomina12 != null || objNegEdi.CompComercioExterior != null)
                       objXml.WriteEndElement();
                    objXml.WriteEndElement();
                    // WriteEndDocument also closes any element still left open by a section that
                    // failed part way through.
                    objXml.WriteEndDocument();
                    // Flush moves the writer's buffer into the MemoryStream. Position is then
                    // reset to 0 so that whoever reads the returned stream starts at the XML
                    // declaration and not at its end.
                    objXml.Flush();
                    resultado.Position = 0;
                }
            }
            catch (Exception exc)
            {
                // Only the exception message is kept. The stream is still returned with whatever
                // the writer had flushed before the failure, which may be nothing.
                _MsgError = exc.Message;
            }
            // A section's message stops the chain too, and names the cause of any exception the
            // unbalanced writer raised after it.
            if (strResultado != "")
                _MsgError = strResultado;
            return resultado;
        }
        /// <summary>
        /// This overload writes only the base schema location and no complement namespace
        /// declarations. Its only complement is ComplementoNomina, whose nomina:Nomina elements are
        /// written directly under cfdi:Comprobante because no cfdi:Complemento is opened here.
        /// Error handling and the returned stream behave as in the ClsNegEDI overload.
        /// </summary>
        public Stream Generar(ClsNegEDIAccess objNegEdi)
        {
            string strResultado = "";
            Stream resultado = new MemoryStream();
            try
            {
                if (objNegEdi != null)
                {
                    // The writer is kept open for the same reason as in the ClsNegEDI overload:
                    // closing it would also close the MemoryStream that is returned.
                    objXml = new XmlTextWriter(resultado, Encoding.UTF8);
                    // Establezco los parametros para la creación del archivo XML
                    objXml.WriteStartDocument();
                    // Creo el encabezado del documento XML
                    objXml.WriteStartElement("cfdi:Comprobante");
                    objXml.WriteAttributeString("xmlns:cfdi", "http://www.sat.gob.mx/cfd/3");
                    objXml.WriteAttributeString("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
                    // The field keeps its base value; complement locations are only gathered in a
                    // local copy by the ClsNegEDI overload.
                    objXml.WriteAttributeString("xsi:schemaLocation", _xsischemaLocation);
                    // El TimbrFiscalDigital se agrega hasta que el documento esta autorizado.
                    // Creo los atributos del XML
                    objXml.WriteAttributeString("version", objNegEdi.Comprobante.Version);
                    if (objNegEdi.Comprobante.folio != "")
                        objXml.WriteAttributeString("folio", objNegEdi.Comprobante.folio);
                    objXml.WriteAttributeString("fecha", objNegEdi.Comprobante.fecha.ToString("yyyy-MM-dd") + "T" + objNegEdi.Comprobante.fecha.ToString("HH:mm:ss"));
                    objXml.WriteAttributeString("tipoDeComprobante", objNegEdi.Comprobante.tipoComprobante.ToString());
                    objXml.WriteAttributeString("formaDePago", objNegEdi.Comprobante.formaDePago);
                    objXml.WriteAttributeString("subTotal", objNegEdi.Comprobante.subTotal.ToString("0.0#####"));
                    objXml.WriteAttributeString("total", objNegEdi.Comprobante.total.ToString("0.0#####"));

                    if (objNegEdi.Comprobante.serie != "")
                        objXml.WriteAttributeString("serie", objNegEdi.Comprobante.serie);
                    if (objNegEdi.Comprobante.descuento != 0)
                        objXml.WriteAttributeString("descuento", objNegEdi.Comprobante.descuento.ToString("0.0#####"));
                    if (objNegEdi.Comprobante.metodoDePago != "")
                        objXml.WriteAttributeString("metodoDePago", objNegEdi.Comprobante.metodoDePago);
                    if (objNegEdi.Comprobante.condicionesDePago != "")
                        objXml.WriteAttributeString("condicionesDePago", objNegEdi.Comprobante.condicionesDePago);
                    if (objNegEdi.Comprobante.motivoDescuento != "")
                        objXml.WriteAttributeString("motivoDescuento", objNegEdi.Comprobante.motivoDescuento);
                    if (objNegEdi.Comprobante.Tipocambio != "")
                        objXml.WriteAttributeString("tipoCambio", objNegEdi.Comprobante.Tipocambio);
                    if (objNegEdi.Comprobante.Moneda != "")
                        objXml.WriteAttributeString("moneda", objNegEdi.Comprobante.Moneda);
                    if (objNegEdi.Comprobante.LugarExpedicion != "")
                        objXml.WriteAttributeString("LugarExpedicion", objNegEdi.Comprobante.LugarExpedicion);
                    if (objNegEdi.Comprobante.NumCtaPago != "")
                        objXml.WriteAttributeString("NumCtaPago", objNegEdi.Comprobante.NumCtaPago);
                    if (objNegEdi.Comprobante.FolioFiscalOrig != "")
                        objXml.WriteAttributeString("FolioFiscalOrig", objNegEdi.Comprobante.FolioFiscalOrig);
                    if (objNegEdi.Comprobante.SerieFolioFiscalOrig != "")
                        objXml.WriteAttributeString("SerieFolioFiscalOrig", objNegEdi.Comprobante.SerieFolioFiscalOrig);                    
                    if (objNegEdi.Comprobante.FechaFolioFiscalOrig.ToString("yyyy-MM-dd") != "1900-01-01")
                        objXml.WriteAttributeString("FechaFolioFiscalOrig", objNegEdi.Comprobante.FechaFolioFiscalOrig.ToString("yyyy-MM-dd") + "T" + objNegEdi.Comprobante.FechaFolioFiscalOrig.ToString("HH:mm:ss"));
                    if (objNegEdi.Comprobante.MontoFolioFiscalOrig != 0)
                        objXml.WriteAttributeString("MontoFolioFiscalOrig", objNegEdi.Comprobante.MontoFolioFiscalOrig.ToString("0.0#####"));
                    // Creo las secciones del XML
                    if (strResultado == "")
                    {
                        strResultado = Emisor(objNegEdi.Emisor);
                    }
                    if (strResultado == "")
                    {
                        strResultado = Receptor(objNegEdi.Receptor);
                    }
                    if (strResultado == "")
                    {
                        strResultado = Conceptos(objNegEdi.Conceptos);
                    }
                    if (strResultado == "")
                    {
                        strResultado = Impuestos(objNegEdi.Impuestos);
                    }
                    // ComplementoNomina needs a non-null LstCompNomina. A null list raises an
                    // exception before that method's own try, and the catch below turns it into
                    // MsgError.
                    if (strResultado == "")
                        strResultado = ComplementoNomina(objNegEdi.LstCompNomina);
                    objXml.WriteEndElement();
                    objXml.WriteEndDocument();
                    objXml.Flush();
                    // Rewinding the stream lets the caller read the document from its first byte.
                    resultado.Position = 0;
                }
            }
            catch (Exception exc)
            {
                _MsgError = exc.Message;
            }
            if (strResultado != "")
                _MsgError = strResultado;
            return resultado;
        }

        /// <summary>
        /// Writes cfdi:Emisor with its optional DomicilioFiscal, ExpedidoEn and RegimenFiscal
        /// children, in that order. Unlike Receptor there is no null check on the argument, so a
        /// null objEmisor fails inside the try after cfdi:Emisor has been opened. The method
        /// returns that message, and the caller's closing calls deal with the open element.
        /// </summary>
        private string Emisor(ClsNegEmisor objEmisor)
        {
            string strResultado = "";
            try
            {
                objXml.WriteStartElement("cfdi:Emisor");
                // rfc is always written. nombre is written only when it is non-empty.
                objXml.WriteAttributeString("rfc", objEmisor.RFC);
                if (objEmisor.Nombre != "")
                    objXml.WriteAttributeString("nombre", objEmisor.Nombre);
                // Direccion Fiscal
                if (objEmisor.DomicilioFiscal != null)
                {
                    // In DomicilioFiscal, calle, municipio, estado, pais and codigoPostal are
                    // written unconditionally, even when they are empty. The remaining fields are
                    // written only when non-empty. ExpedidoEn and the receptor's Domicilio write
                    // only pais unconditionally.
                    objXml.WriteStartElement("cfdi:DomicilioFiscal");
                    objXml.WriteAttributeString("calle", objEmisor.DomicilioFiscal.Calle);
                    objXml.WriteAttributeString("municipio", objEmisor.DomicilioFiscal.Municipio);
                    objXml.WriteAttributeString("estado", objEmisor.DomicilioFiscal.Estado);
                    objXml.WriteAttributeString("pais", objEmisor.DomicilioFiscal.Pais);
                    objXml.WriteAttributeString("codigoPostal", objEmisor.DomicilioFiscal.CodigoPostal);
                    if (objEmisor.DomicilioFiscal.NoExterior != "")
                        objXml.WriteAttributeString("noExterior", objEmisor.DomicilioFiscal.NoExterior);
                    if (objEmisor.DomicilioFiscal.NoInterior != "")
                        objXml.WriteAttributeString("noInterior", objEmisor.DomicilioFiscal.NoInterior);
                    if (objEmisor.DomicilioFiscal.Colonia != "")
                        objXml.WriteAttributeString("colonia", objEmisor.DomicilioFiscal.Colonia);
                    if (objEmisor.DomicilioFiscal.Localidad != "")
                        objXml.WriteAttributeString("localidad", objEmisor.DomicilioFiscal.Localidad);
                    if (objEmisor.DomicilioFiscal.Referencia != "")
                        objXml.WriteAttributeString("referencia", objEmisor.DomicilioFiscal.Referencia);
                    objXml.WriteEndElement();
                }
                // Lugar de expedicion
                if (objEmisor.DomicilioExpedidoEn!=null)
                {
                    // Every ExpedidoEn field except pais is optional, so an ExpedidoEn object with
                    // only pais set produces an element with a single attribute.
                    objXml.WriteStartElement("cfdi:ExpedidoEn");
                    if (objEmisor.DomicilioExpedidoEn.Calle != "")
                        objXml.WriteAttributeString("calle", objEmisor.DomicilioExpedidoEn.Calle);
                    if (objEmisor.DomicilioExpedidoEn.Municipio != "")
                        objXml.WriteAttributeString("municipio", objEmisor.DomicilioExpedidoEn.Municipio);
                    if (objEmisor.DomicilioExpedidoEn.Estado != "")
                        objXml.WriteAttributeString("estado", objEmisor.DomicilioExpedidoEn.Estado);
                    objXml.WriteAttributeString("pais", objEmisor.DomicilioExpedidoEn.Pais);
                    if (objEmisor.DomicilioExpedidoEn.CodigoPostal != "")
                        objXml.WriteAttributeString("codigoPostal", objEmisor.DomicilioExpedidoEn.CodigoPostal);
                    if (objEmisor.DomicilioExpedidoEn.NoExterior != "")
                        objXml.WriteAttributeString("noExterior", objEmisor.DomicilioExpedidoEn.NoExterior);
                    if (objEmisor.DomicilioExpedidoEn.NoInterior != "")
                        objXml.WriteAttributeString("noInterior", objEmisor.DomicilioExpedidoEn.NoInterior);
                    if (objEmisor.DomicilioExpedidoEn.Colonia != "")
                        objXml.WriteAttributeString("colonia", objEmisor.DomicilioExpedidoEn.Colonia);
                    if (objEmisor.DomicilioExpedidoEn.Localidad != "")
                        objXml.WriteAttributeString("localidad", objEmisor.DomicilioExpedidoEn.Localidad);
                    if (objEmisor.DomicilioExpedidoEn.Referencia != "")
                        objXml.WriteAttributeString("referencia", objEmisor.DomicilioExpedidoEn.Referencia);
                    objXml.WriteEndElement();
                }
                // cfdi:RegimenFiscal is written whenever the Regimen object exists. If its Regimen
                // string is empty, the element is still written, but without the attribute.
                if(objEmisor.Regimen!=null)
                {
                    objXml.WriteStartElement("cfdi:RegimenFiscal");

                    if(objEmisor.Regimen.Regimen!="")
                        objXml.WriteAttributeString("Regimen", objEmisor.Regimen.Regimen);
                    objXml.WriteEndElement();
                }
                // Closing cfdi:Emisor here, after all of its children, keeps DomicilioFiscal,
                // ExpedidoEn and RegimenFiscal nested inside it.
                objXml.WriteEndElement();//Fin. Correcto: Cierro el tag del nodo .../cfdi:Emisor
            }
            catch (Exception exc)
            {
                strResultado = exc.Message;
            }
            return strResultado;
        }

        /// <summary>
        /// A null receptor writes nothing and returns an empty string, so the chain goes on to
        /// Conceptos and the document has no cfdi:Receptor at all.
        /// </summary>
        private string Receptor(ClsNegReceptor objReceptor)
        {
            string strReceptor = "";
            if (objReceptor != null)
            {
                try
                {
                    objXml.WriteStartElement("cfdi:Receptor");
                    objXml.WriteAttributeString("rfc", objReceptor.RFC);
                    if (objReceptor.Nombre != "")
                        objXml.WriteAttributeString("nombre", objReceptor.Nombre);
                    // Datos de Direccion Fiscal
                    if (objReceptor.DomicilioFiscal != null)
                    {
                        // The receptor's address is written as cfdi:Domicilio, while the emisor's
                        // uses cfdi:DomicilioFiscal. Here only pais is written unconditionally.
                        objXml.WriteStartElement("cfdi:Domicilio");
                        if (objReceptor.DomicilioFiscal.Calle != "")
                            objXml.WriteAttributeString("calle", objReceptor.DomicilioFiscal.Calle);
                        if (objReceptor.DomicilioFiscal.Municipio != "")
                            objXml.WriteAttributeString("municipio", objReceptor.DomicilioFiscal.Municipio);
                        if (objReceptor.DomicilioFiscal.Estado != "")
                            objXml.WriteAttributeString("estado", objReceptor.DomicilioFiscal.Estado);
                        objXml.WriteAttributeString("pais", objReceptor.DomicilioFiscal.Pais);
                        if (objReceptor.DomicilioFiscal.CodigoPostal != "")
                            objXml.WriteAttributeString("codigoPostal", objReceptor.DomicilioFiscal.CodigoPostal);
                        if (objReceptor.DomicilioFiscal.NoExterior != "")
                            objXml.WriteAttributeString("noExterior", objReceptor.DomicilioFiscal.NoExterior);
                        if (objReceptor.DomicilioFiscal.NoInterior != "")
                            objXml.WriteAttributeString("noInterior", objReceptor.DomicilioFiscal.NoInterior);
                        if (objReceptor.DomicilioFiscal.Colonia != "")
                            objXml.WriteAttributeString("colonia", objReceptor.DomicilioFiscal.Colonia);
                        if (objReceptor.DomicilioFiscal.Localidad != "")
                            objXml.WriteAttributeString("localidad", objReceptor.DomicilioFiscal.Localidad);
                        if (objReceptor.DomicilioFiscal.Referencia != "")
                            objXml.WriteAttributeString("referencia", objReceptor.DomicilioFiscal.Referencia);
                        objXml.WriteEndElement();
                    }
                    objXml.WriteEndElement();
                }
                catch (Exception exc)
                {
                    strReceptor = exc.Message;
                }
            }
            return strReceptor;
        }

        /// <summary>
        /// Writes cfdi:Conceptos only for a non-empty list. A null or empty list writes nothing and
        /// returns an empty string. Each item becomes one cfdi:Concepto, in list order.
        /// </summary>
        private string Conceptos(List<ClsNegConceptos> lstConceptos)
        {
            string strConceptos = "";
            if (lstConceptos != null)
            {
                if (lstConceptos.Count > 0)
                {
                    try
                    {
                        objXml.WriteStartElement("cfdi:Conceptos");
                        foreach (ClsNegConceptos objConcepto in lstConceptos)
                        {
                            objXml.WriteStartElement("cfdi:Concepto");
                            // ToString with no format uses the general format of the current
                            // culture. For example, 2 becomes "2" and 2.5 becomes "2.5" where the
                            // culture uses a point.
                            objXml.WriteAttributeString("cantidad", objConcepto.Cantidad.ToString());
                            objXml.WriteAttributeString("descripcion", objConcepto.Descripcion);
                            // The "0.00####" format keeps two to six decimals. For example, 15
                            // becomes "15.00", 15.125 stays "15.125", and 1.23456789 rounds to
                            // "1.234568".
                            objXml.WriteAttributeString("valorUnitario", objConcepto.ValorUnitario.ToString("0.00####"));
                            objXml.WriteAttributeString("importe", objConcepto.Importe.ToString("0.00####"));
                            if (objConcepto.Unidad != "")
                                objXml.WriteAttributeString("unidad", objConcepto.Unidad);
                            if (objConcepto.NoIdentificacion != "")
                                objXml.WriteAttributeString("noIdentificacion", objConcepto.NoIdentificacion);
                            // The account number is tested only against null. An empty string
                            // still produces a cfdi:CuentaPredial element with numero="".
                            if(objConcepto.NumCuentaPredial!=null)
                            {
                                objXml.WriteStartElement("cfdi:CuentaPredial");
                                objXml.WriteAttributeString("numero", objConcepto.NumCuentaPredial);
                                objXml.WriteEndElement();
                            }
                            // This closes cfdi:Concepto after its optional CuentaPredial child, so
                            // the child stays inside the concept it belongs to.
                            objXml.WriteEndElement();

                        }
                        objXml.WriteEndElement();
                    }
                    catch (Exception exc)
                    {
                        strConceptos = exc.Message;
                    }
                }
            }
            return strConceptos;
        }

        /// <summary>
        /// Writes cfdi:Impuestos with optional totals, then Retenciones, then Traslados. That order
        /// is fixed by the code and is the order of the output. Exceptions inside the populated
        /// branch are returned as text.
        /// </summary>
        private string Impuestos(ClsNegImpuestos objImpuestos)
        {
            string strResultado = "";
            if (objImpuestos != null)
            {
                try
                {
                    // ----------------------------------------------
                    //  Generacion del encabezado del Nodo Impuestos
                    // ----------------------------------------------
                    objXml.WriteStartElement("cfdi:Impuestos");

                    // Each total is omitted when it is zero. For example, a transferred total of
                    // 240 is written as "240.0", and a retained total of 0 leaves that attribute
                    // out.
                    if (objImpuestos.TotalImpuerstosTrasladados != 0)
                        objXml.WriteAttributeString("totalImpuestosTrasladados", objImpuestos.TotalImpuerstosTrasladados.ToString("0.0#####"));
                    if (objImpuestos.TotalImpuestosRetenidos != 0)
                        objXml.WriteAttributeString("totalImpuestosRetenidos", objImpuestos.TotalImpuestosRetenidos.ToString("0.0#####"));
                    // ---------------------------------
                    //          Generacion de retenciones
                    // ---------------------------------
                    if (objImpuestos.Retenciones!=null)
                    {
                        // A group element is opened only for a non-empty list. A null or empty
                        // list leaves out both the group element and its children.
                        if(objImpuestos.Retenciones.Count>0)
                        {
                            objXml.WriteStartElement("cfdi:Retenciones");
                            foreach (ClsNegImpuestosRetenciones Retencion in objImpuestos.Retenciones)
                            {
                                objXml.WriteStartElement("cfdi:Retencion");
                                objXml.WriteAttributeString("impuesto", Retencion.Impuesto.ToString());
                                objXml.WriteAttributeString("importe", Retencion.Importe.ToString("0.0#####"));
                                objXml.WriteEndElement();
                            }
                            objXml.WriteEndElement();
                        }
                    }
                    // ---------------------------------
                    //          Generacion de traslados
                    // ---------------------------------
                    if (objImpuestos.Traslado != null)
                    {
                        if (objImpuestos.Traslado.Count > 0)
                        {
                            objXml.WriteStartElement("cfdi:Traslados");
                            foreach (ClsNegImpuestosTraslado Traslado in objImpuestos.Traslado)
                            {
                                objXml.WriteStartElement("cfdi:Traslado");
                                objXml.WriteAttributeString("impuesto", Traslado.Impuesto.ToString());
                                // tasa uses the same format as the amounts. For example, 16
                                // becomes "16.0" and 0.16 becomes "0.16", so the value is written
                                // exactly in the scale the caller stored.
                                objXml.WriteAttributeString("tasa", Traslado.Tasa.ToString("0.0#####"));
                                objXml.WriteAttributeString("importe", Traslado.Importe.ToString("0.0#####"));
                                objXml.WriteEndElement();
                            }
                            objXml.WriteEndElement();
                        }
                    }
                    objXml.WriteEndElement();
                }
                catch (Exception exc)
                {
                    strResultado = exc.Message;
                }
            }
            else//Si las variables son nulas se debe poner un nodo vacio .../cfdi:Impumestos en caso contrario el validador de certisur en la autorizacion no soporta la sentencia valor = Objeto.ToString();
            {
                // This branch has no try, so an exception here reaches the caller's catch instead
                // of being returned as text.
                objXml.WriteStartElement("cfdi:Impuestos");
                objXml.WriteEndElement();
            }
            return strResultado;
        }

        
        #endregion
        #region ** ComplementDetallista *+
        /// <summary>
        /// Writes detallista:detallista only when both CompDet and its Detallista header are set.
        /// Every child group is optional and is written in the fixed order below, which is also the
        /// order of the output. A single try covers the whole complement, so an exception leaves it
        /// partly written and returns the message.
        /// </summary>
        private string ComplementoDetallista(ClsNegEDICompDet CompDet)
        {
            string strResultado = "";
            if (CompDet != null)
            {
                try
                {
                    if (CompDet.Detallista != null)
                    {
                        objXml.WriteStartElement("detallista:detallista");
                        // Atributos del tag detallista:detalista
                        if (CompDet.Detallista.DocumentStructureVersion != "")
                            objXml.WriteAttributeString("documentStructureVersion", CompDet.Detallista.DocumentStructureVersion);
                        // documentStatus is always written, from ToString of its value.
                        // contentVersion is tested against null, while documentStructureVersion
                        // and type are tested only against the empty string.
                        objXml.WriteAttributeString("documentStatus", CompDet.Detallista.DocumentStatus.ToString());
                        if (CompDet.Detallista.ContentVersion != null)
                            objXml.WriteAttributeString("contentVersion", CompDet.Detallista.ContentVersion);
                        if (CompDet.Detallista.Type != "")
                            objXml.WriteAttributeString("type", CompDet.Detallista.Type);
                        // Tag detallista:requestForPaymentIdentification
                        if (CompDet.RequestForPaymentIdentification != null)
                        {
                            // entityType is written as the text of a child element, not as an
                            // attribute, and both elements are closed before the next group
                            // starts.
                            objXml.WriteStartElement("detallista:requestForPaymentIdentification");
                            objXml.WriteStartElement("detallista:entityType");
                            objXml.WriteValue(CompDet.RequestForPaymentIdentification.EntityType.ToString());
                            objXml.WriteEndElement();
                            objXml.WriteEndElement();
                        }
                        // Tag detallista:specialInstruction
                        if (CompDet.LstSpecialInstruction != null)
                        {
                            // Each special instruction becomes one element with a code attribute
                            // and one detallista:text child for each string in lstText, in list
                            // order. An empty lstText gives an element that has only the
                            // attribute.
                            foreach (ClsNegCompDetSpecialInstruction objSpecialInstruction in CompDet.LstSpecialInstruction)
                            {
                                objXml.WriteStartElement("detallista:specialInstruction");
                                objXml.WriteAttributeString("code", objSpecialInstruction.Code.ToString());
                                foreach (string strText in objSpecialInstruction.lstText)
                                {
                                    objXml.WriteStartElement("detallista:text");
                                    objXml.WriteValue(strText);
                                    objXml.WriteEndElement();
                                }
                                objXml.WriteEndElement();
                            }
                        }
                        // Tag detallista:orderIdentification
                        if (CompDet.OrderIdentification != null)
                        {
                            objXml.WriteStartElement("detallista:orderIdentification");
                            // orderIdentification holds one referenceIdentification for each list
                            // item, followed by an optional ReferenceDate. A non-null item writes
                            // its AtributeType as the type attribute and its ElementValue as the
                            // element text.
                            foreach (ClsNegCompDetReferenceIdentification objReferenceIdentification in CompDet.OrderIdentification.lstReferenceIdentification)
                            {
                                objXml.WriteStartElement("detallista:referenceIdentification");
                                if (objReferenceIdentification != null)
                                    objXml.WriteAttributeString("type", objReferenceIdentification.AtributeType);
                                objXml.WriteValue(objReferenceIdentification.ElementValue);
                                objXml.WriteEndElement();

                            }
                            // DateTime.MinValue marks a date that was not set. Any other date is
                            // written as yyyy-MM-dd text, without its time part.
                            if (CompDet.OrderIdentification.ReferenceDate != DateTime.MinValue)
                            {
                                objXml.WriteStartElement("detallista:ReferenceDate");
                                objXml.WriteValue(CompDet.OrderIdentification.ReferenceDate.ToString("yyyy-MM-dd"));
                                objXml.WriteEndElement();
                            }

                            objXml.WriteEndElement();
                        }
                        // Tag detallista:AdditionalInformation
                        if (CompDet.AdditionalInformation != null)
                        {
                            objXml.WriteStartElement("detallista:AdditionalInformation");
                            // AdditionalInformation uses the same referenceIdentification layout
                            // as orderIdentification but has no date child.
                            foreach (ClsNegCompDetReferenceIdentification objReferenceIdentification in CompDet.AdditionalInformation.lstReferenceIdentification)
                            {
                                objXml.WriteStartElement("detallista:referenceIdentification");
                                if (objReferenceIdentification != null)
                                    objXml.WriteAttributeString("type", objReferenceIdentification.AtributeType);
                                objXml.WriteValue(objReferenceIdentification.ElementValue);
                                objXml.WriteEndElement();

                            }
                            objXml.WriteEndElement();
                        }
                        // Tag detallista:DeliveryNote
                        if (CompDet.DeliveryNote != null)
                        {
                            objXml.WriteStartElement("detallista:DeliveryNote");
                            // In DeliveryNote, null entries are skipped entirely, and type and the
                            // text are each left out when null or empty. An entry with both values
                            // empty therefore still produces an empty referenceIdentification
                            // element.
                            foreach (ClsNegCompDetReferenceIdentification objReferenceIdentification in CompDet.DeliveryNote.LstReferenceIdentification)
                            {
                                if (objReferenceIdentification != null)
                                {
                                    objXml.WriteStartElement("detallista:referenceIdentification");
                                    if (objReferenceIdentification != null)
                                        if (objReferenceIdentification.AtributeType != null && objReferenceIdentification.AtributeType != "")
                                            objXml.WriteAttributeString("type", objReferenceIdentification.AtributeType);
                                    if (objReferenceIdentification.ElementValue != null && objReferenceIdentification.ElementValue != "")
                                        objXml.WriteValue(objReferenceIdentification.ElementValue);
                                    objXml.WriteEndElement();
                                }
                            }
                            // ReferenceDate is written only when given, with the same format as in
                            // orderIdentification.
                            if (CompDet.DeliveryNote.ReferenceDate != DateTime.MinValue)
                            {
                                objXml.WriteStartElement("detallista:ReferenceDate");
                                objXml.WriteValue(CompDet.DeliveryNote.ReferenceDate.ToString("yyyy-MM-dd"));
                                objXml.WriteEndElement();
                            }
                            objXml.WriteEndElement();
                        }
                        //  Tag detallista:buyer
                        if (CompDet.Buyer != null)
                        {
                            objXml.WriteStartElement("detallista:buyer");
                            // gln is a child element holding the value as text, and it is written
                            // only when non-empty. An empty gln and an empty name leave
                            // detallista:buyer with no children.
                            if (CompDet.Buyer.Gln != null && CompDet.Buyer.Gln != "")
                            {
                                objXml.WriteStartElement("detallista:gln");
                                objXml.WriteValue(CompDet.Buyer.Gln);
                                objXml.WriteEndElement();
                            }
                            // Tag detallista:contactInformation
                            if (CompDet.Buyer.PersonOrDepartmentName != null && CompDet.Buyer.PersonOrDepartmentName != "")
                            {
                                // The name sits three levels deep, in contactInformation, then
                                // personOrDepartmentName, then text. The three closing calls end
                                // text, personOrDepartmentName and contactInformation, in that
                                // order.
                                objXml.WriteStartElement("detallista:contactInformation");
                                objXml.WriteStartElement("detallista:personOrDepartmentName");
                                objXml.WriteStartElement("detallista:text");
                                objXml.WriteValue(CompDet.Buyer.PersonOrDepartmentName);
                                objXml.WriteEndElement();
                                objXml.WriteEndElement();
                                objXml.WriteEndElement();
                            }
                            objXml.WriteEndElement();
                        }
                        // Tag detallista:seller
                        if (CompDet.Seller != null)
                        {
                            objXml.WriteStartElement("detallista:seller");
                            if (CompDet.Seller.Gln != null && CompDet.Seller.Gln != "")
                            {
                                objXml.WriteStartElement("detallista:gln");
                                objXml.WriteValue(CompDet.Seller.Gln);
                                objXml.WriteEndElement();
                            }
                            // Tag detallitas:alternatePartyIdentification</detallista:alternatePartyIdentification>
                            if (CompDet.Seller.AlternatePartyIdentification != null)
                            {
                                // The type attribute and the text are each optional, but the
                                // element itself is written whenever the
                                // AlternatePartyIdentification object exists.
                                objXml.WriteStartElement("detallista:alternatePartyIdentification");
                                if (CompDet.Seller.AlternatePartyIdentification.AtributeType != null && CompDet.Seller.AlternatePartyIdentification.AtributeType != "")
                                    objXml.WriteAttributeString("type", CompDet.Seller.AlternatePartyIdentification.AtributeType);
                                if (CompDet.Seller.AlternatePartyIdentification.ElementValue != null && CompDet.Seller.AlternatePartyIdentification.ElementValue != "")
                                    objXml.WriteValue(CompDet.Seller.AlternatePartyIdentification.ElementValue);
                                objXml.WriteEndElement();
                            }
                            objXml.WriteEndElement();
                        }
                        // Tag de cargos y descuentos
                        if (CompDet.LstAllowanceCharge != null)
                        {
                            // Each allowance or charge is written with settlementType and
                            // allowanceChargeType always present and sequenceNumber only when
                            // non-empty. It is followed by specialServicesType and the
                            // monetaryAmountOrPercentage block, and all of these sit inside one
                            // allowanceCharge element.
                            foreach (ClsNegCompDetAllowanceCharge objACharge in CompDet.LstAllowanceCharge)
                            {
                                objXml.WriteStartElement("detallista:allowanceCharge");
                                objXml.WriteAttributeString("settlementType", objACharge.SettlementType.ToString());
                                objXml.WriteAttributeString("allowanceChargeType", objACharge.AllowanceChargeType.ToString());
                                if (objACharge.SequenceNumber != null && objACharge.SequenceNumber != "")
                                    objXml.WriteAttributeString("sequenceNumber", objACharge.SequenceNumber);
                                // Tag specialServicesType
                                objXml.WriteStartElement("detallista:specialServicesType");
                                objXml.WriteValue(objACharge.SpecialServicesType.ToString());
                                objXml.WriteEndElement();
                                // tag detallista:monetaryAmountOrPercentage
                                objXml.WriteStartElement("detallista:monetaryAmountOrPercentage");
                                // rate carries the base attribute and one percentage child. The
                                // three closing calls that follow end percentage, rate and
                                // monetaryAmountOrPercentage, and the next one ends
                                // allowanceCharge.
                                objXml.WriteStartElement("detallista:rate");
                                objXml.WriteAttributeString("base", objACharge.Base.ToString());
                                objXml.WriteStartElement("detallista:percentage");
                                objXml.WriteValue(objACharge.Percentage);
                                objXml.WriteEndElement();
                                objXml.WriteEndElement();
                                objXml.WriteEndElement();

                                objXml.WriteEndElement();
                            } 
                        }
                        // Tag detallista:lineItem
                        if(CompDet.LstLineItem != null)
                        {
                            // Each line item writes number unconditionally and type only when it
                            // is non-empty. It is followed by its optional identification,
                            // description, quantity and price children, and then by
                            // totalLineAmount, which is always written.
                            foreach (ClsNegCompDetLineItem objLineItem in CompDet.LstLineItem)
                            {
                                objXml.WriteStartElement("detallista:lineItem");
                                if (objLineItem.Type != null && objLineItem.Type != "")
                                    objXml.WriteAttributeString("type", objLineItem.Type);
                                objXml.WriteAttributeString("number", objLineItem.Number.ToString());
                                // Tag detallista:tradeItemIdentification
                                if (objLineItem.TradeItemIdentificationGtin != null && objLineItem.TradeItemIdentificationGtin != "")
                                {
                                    objXml.WriteStartElement("detallista:tradeItemIdentification");
                                    objXml.WriteStartElement("detallista:gtin");
                                    objXml.WriteValue(objLineItem.TradeItemIdentificationGtin);
                                    objXml.WriteEndElement();
                                    objXml.WriteEndElement();
                                }
                                // Tag detallista:alternateTradeItemIdentification
                                if (objLineItem.AlternateTradeItemIdentification != null)
                                {
                                    objXml.WriteStartElement("detallista:alternateTradeItemIdentification");
                                    if (objLineItem.AlternateTradeItemIdentification.AtributeType != null && objLineItem.AlternateTradeItemIdentification.AtributeType != "")
                                        objXml.WriteAttributeString("type", objLineItem.AlternateTradeItemIdentification.AtributeType);
                                    if (objLineItem.AlternateTradeItemIdentification.ElementValue != null && objLineItem.AlternateTradeItemIdentification.ElementValue != "")
                                        objXml.WriteValue(objLineItem.AlternateTradeItemIdentification.ElementValue);
                                    objXml.WriteEndElement();
                                }
                                // Tag detallista:tradeItemDescriptionInformation
                                if (objLineItem.TradeItemDescriptionInformation != null)
                                {
                                    objXml.WriteStartElement("detallista:tradeItemDescriptionInformation");
                                    objXml.WriteAttributeString("language", objLineItem.TradeItemDescriptionInformation.Language.ToString());
                                    objXml.WriteStartElement("detallista:longText");
                                    objXml.WriteValue(objLineItem.TradeItemDescriptionInformation.LongText);
                                    objXml.WriteEndElement();
                                    objXml.WriteEndElement();
                                }
                                // Tag detallista:invoicedQuantity
                                if ((objLineItem.InvoicedQuantityAtribute != null && objLineItem.InvoicedQuantityAtribute != "")
                                    || (objLineItem.InvoicedQuantityElementValue != null && objLineItem.InvoicedQuantityElementValue != ""))
                                {
                                    objXml.WriteStartElement("detallista:invoicedQuantity");
                                    if (objLineItem.InvoicedQuantityAtribute != null && objLineItem.InvoicedQuantityAtribute != "")
                                        objXml.WriteAttributeString("unitOfMeasure", objLineItem.InvoicedQuantityAtribute);
                                    if (objLineItem.InvoicedQuantityElementValue != null && objLineItem.InvoicedQuantityElementValue != "")
                                        objXml.WriteValue(objLineItem.InvoicedQuantityElementValue);
                                    objXml.WriteEndElement();
                                }
                                // Tag detallista:grossPrice
                                if (objLineItem.GrossPrice != 0)
                                {
                                    objXml.WriteStartElement("detallista:grossPrice");
                                    objXml.WriteStartElement("detallista:Amount");
                                    objXml.WriteValue(objLineItem.GrossPrice);
                                    objXml.WriteEndElement();
                                    objXml.WriteEndElement();
                                }
                                // Tag detallista:netPrice
                                if (objLineItem.NetPrice != 0)
                                {
                                    objXml.WriteStartElement("detallista:netPrice");
                                    objXml.WriteStartElement("detallista:Amount");
                                    objXml.WriteValue(objLineItem.NetPrice);
                                    objXml.WriteEndElement();
                                    objXml.WriteEndElement();
                                }
                                // Tag detallista:totalLineAmount
                                objXml.WriteStartElement("detallista:totalLineAmount");
                                objXml.WriteStartElement("detallista:grossAmount");
                                objXml.WriteStartElement("detallista:Amount");
                                objXml.WriteValue(objLineItem.TotalLineAmountGrossAmount);
                                objXml.WriteEndElement();
                                objXml.WriteEndElement();
                                objXml.WriteStartElement("detallista:netAmount");
                                objXml.WriteStartElement("detallista:Amount");
                                objXml.WriteValue(objLineItem.TotalLineAmountNetAmount);
                                objXml.WriteEndElement();
                                objXml.WriteEndElement();
                                objXml.WriteEndElement();

                                objXml.WriteEndElement();
                            }
                        }
                        // Tag detallista:totalAmount
                        if(CompDet.TotalAmount != null)
                        {
                            objXml.WriteStartElement("detallista:totalAmount");
                            objXml.WriteStartElement("detallista:Amount");
                            // Here the total is converted with ToString before WriteValue, so its
                            // text follows the current culture, unlike the numeric WriteValue
                            // calls for the line prices.
                            objXml.WriteValue(CompDet.TotalAmount.TotalAmount.ToString());
                            objXml.WriteEndElement();
                            objXml.WriteEndElement();
                        }
                        // Tag de cargos y descuentos
                        if (CompDet.LstTotalAllowanceCharge != null)
                        {
                            // Each total allowance or charge writes allowanceOrChargeType, a
                            // specialServicesType child, and then a detallista:Amount element
                            // directly under TotalAllowanceCharge, with no wrapper around the
                            // amount.
                            foreach (ClsNegCompDetTotalAllowanceCharge objACharge in CompDet.LstTotalAllowanceCharge)
                            {
                                objXml.WriteStartElement("detallista:TotalAllowanceCharge");
                                objXml.WriteAttributeString("allowanceOrChargeType", objACharge.AllowanceOrChargeType.ToString());
                                // Tag specialServicesType
                                objXml.WriteStartElement("detallista:specialServicesType");
                                objXml.WriteValue(objACharge.SpecialServicesType.ToString());
                                objXml.WriteEndElement();
                                // tag detallista:monetaryAmountOrPercentage
                                objXml.WriteStartElement("detallista:Amount");
                                objXml.WriteValue(objACharge.Amount);
                                objXml.WriteEndElement();
                                objXml.WriteEndElement();
                            }
                        }
                        objXml.WriteEndElement();
                    }
                }
                catch (Exception exc)
                {
                    strResultado = exc.Message;
                }
            }
            return strResultado;
        }
        #endregion
        #region ** Complemento Nomina **
        /// <summary>
        /// Writes one nomina:Nomina for each list item whose ObjNegDetNomina is set, and skips
        /// items without it. The try sits inside the loop, so an exception in one item records its
        /// message and the loop moves on to the next item. The returned text is the last message
        /// set by any item, and a later item that succeeds does not clear it.
        /// </summary>
        private string ComplementoNomina(List<ClsNegCompNomina> LstCompNom)
        {
            string strResultado = "";
            // Count is read outside the try. A null list therefore throws to the caller instead of
            // being returned as text.
            if (LstCompNom.Count > 0)
            {
                foreach (ClsNegCompNomina objCompNom in LstCompNom)
                {
                    try
                    {
                        if (objCompNom.ObjNegDetNomina != null)
                        {
                            objXml.WriteStartElement("nomina:Nomina");
                            // Version, NumEmpleado, CURP, TipoRegimen, the three payment dates,
                            // NumDiasPagados, FechaInicioRelLaboral and PeriodicidadPago are
                            // always written. The other attributes depend on an empty-string test
                            // or a greater-than-zero test.
                            objXml.WriteAttributeString("Version", objCompNom.ObjNegDetNomina.Version);
                            if (objCompNom.ObjNegDetNomina.RegistroPatronal != "")
                                objXml.WriteAttributeString("RegistroPatronal", objCompNom.ObjNegDetNomina.RegistroPatronal);
                            objXml.WriteAttributeString("NumEmpleado", objCompNom.ObjNegDetNomina.NumEmpleado);
                            objXml.WriteAttributeString("CURP", objCompNom.ObjNegDetNomina.CURP);
                            objXml.WriteAttributeString("TipoRegimen", objCompNom.ObjNegDetNomina.TipoRegimen.ToString());
                            if (objCompNom.ObjNegDetNomina.NumSeguridadSocial != "")
                                objXml.WriteAttributeString("NumSeguridadSocial", objCompNom.ObjNegDetNomina.NumSeguridadSocial);
                            // Payment dates are written as yyyy-MM-dd with no time part, unlike
                            // the root's fecha.
                            objXml.WriteAttributeString("FechaPago", objCompNom.ObjNegDetNomina.FechaPago.ToString("yyyy-MM-dd"));
                            objXml.WriteAttributeString("FechaInicialPago", objCompNom.ObjNegDetNomina.FechaInicialPago.ToString("yyyy-MM-dd"));
                            objXml.WriteAttributeString("FechaFinalPago", objCompNom.ObjNegDetNomina.FechaFinPago.ToString("yyyy-MM-dd"));
                            // The "0.000000" format always writes exactly six decimals. For
                            // example, 15 becomes "15.000000" and 7.5 becomes "7.500000".
                            objXml.WriteAttributeString("NumDiasPagados", objCompNom.ObjNegDetNomina.NumDiasPagados.ToString("0.000000"));
                            if (objCompNom.ObjNegDetNomina.Departamento != "")
                                objXml.WriteAttributeString("Departamento", objCompNom.ObjNegDetNomina.Departamento);
                            if (objCompNom.ObjNegDetNomina.CLABE != "")
                                objXml.WriteAttributeString("CLABE", objCompNom.ObjNegDetNomina.CLABE);
                            if (objCompNom.ObjNegDetNomina.Banco != "")
                                objXml.WriteAttributeString("Banco", objCompNom.ObjNegDetNomina.Banco);
                            objXml.WriteAttributeString("FechaInicioRelLaboral", objCompNom.ObjNegDetNomina.FechaInicioRelLaboral.ToString("yyyy-MM-dd"));
                            // These numeric attributes use a greater-than-zero test, so zero and
                            // negative values are both left out. The root comprobante attributes
                            // use a not-equal-to-zero test instead.
                            if (objCompNom.ObjNegDetNomina.Antiguedad > 0)
                                objXml.WriteAttributeString("Antiguedad", objCompNom.ObjNegDetNomina.Antiguedad.ToString());
                            if (objCompNom.ObjNegDetNomina.Puesto != "")
                                objXml.WriteAttributeString("Puesto", objCompNom.ObjNegDetNomina.Puesto);
                            if (objCompNom.ObjNegDetNomina.TipoContrato != "")
                                objXml.WriteAttributeString("TipoContrato", objCompNom.ObjNegDetNomina.TipoContrato);
                            if (objCompNom.ObjNegDetNomina.TipoJornada != "")
                                objXml.WriteAttributeString("TipoJornada", objCompNom.ObjNegDetNomina.TipoJornada);
                            objXml.WriteAttributeString("PeriodicidadPago", objCompNom.ObjNegDetNomina.PeriodicidadPago);
                            if (objCompNom.ObjNegDetNomina.SalarioBaseCotApor > 0)
                                objXml.WriteAttributeString("SalarioBaseCotApor", objCompNom.ObjNegDetNomina.SalarioBaseCotApor.ToString("0.000000"));
                            if (objCompNom.ObjNegDetNomina.RiesgoPuesto > 0)
                                objXml.WriteAttributeString("RiesgoPuesto", objCompNom.ObjNegDetNomina.RiesgoPuesto.ToString());
                            if (objCompNom.ObjNegDetNomina.SalarioDiarioIntegrado > 0)
                                objXml.WriteAttributeString("SalarioDiarioIntegrado", objCompNom.ObjNegDetNomina.SalarioDiarioIntegrado.ToString("0.000000"));

                            // *************** GENERACION DE DETALLE DE PERCEPCIONES ***********************
                            if (objCompNom.ObjNegCompNomPercepciones != null)
                            {
                                // If the Percepciones object exists but its list is null, no
                                // Percepciones element is written at all, but the message text is
                                // set. That text does not stop the rest of this item. It is
                                // returned after the loop and then stops every later section in
                                // Generar.
                                if (objCompNom.ObjNegCompNomPercepciones.LstNegPercepcion != null)
                                {
                                    objXml.WriteStartElement("nomina:Percepciones");
                                    objXml.WriteAttributeString("TotalGravado", objCompNom.ObjNegCompNomPercepciones.TotalGravado.ToString("0.000000"));
                                    objXml.WriteAttributeString("TotalExento", objCompNom.ObjNegCompNomPercepciones.TotalExento.ToString("0.000000"));
                                    // Each perception writes all five attributes unconditionally.
                                    // Both amounts use the six-decimal format, so an exempt amount
                                    // of 0 appears as "0.000000".
                                    foreach (ClsNegPercepcion objPercepcion in objCompNom.ObjNegCompNomPercepciones.LstNegPercepcion)
                                    {
                                        objXml.WriteStartElement("nomina:Percepcion");
                                        objXml.WriteAttributeString("TipoPercepcion", objPercepcion.TipoPercepcion);
                                        objXml.WriteAttributeString("Clave", objPercepcion.Clave);
                                        objXml.WriteAttributeString("Concepto", objPercepcion.Concepto);
                                        objXml.WriteAttributeString("ImporteGravado", objPercepcion.ImporteGravado.ToString("0.000000"));
                                        objXml.WriteAttributeString("ImporteExento", objPercepcion.ImporteExento.ToString("0.000000"));
                                        objXml.WriteEndElement();
                                    }
                                    objXml.WriteEndElement();
                                }
                                else
                                    strResultado = "Se agrego encabezado de Percepciones pero ninguna Percepcion";
                            }
                            // *************** GENERACION DE DETALLE DE DEDUCCIONES ***********************++
                            if (objCompNom.ObjNegCompNomDeducciones != null)
                            {
                                // Deducciones follows the same rule as Percepciones. When both
                                // objects lack their lists, the deductions message replaces the
                                // perceptions message, because each assignment overwrites
                                // strResultado.
                                if (objCompNom.ObjNegCompNomDeducciones.LstNegDeduccion != null)
                                {
                                    objXml.WriteStartElement("nomina:Deducciones");
                                    objXml.WriteAttributeString("TotalGravado", objCompNom.ObjNegCompNomDeducciones.TotalGravado.ToString("0.000000"));
                                    objXml.WriteAttributeString("TotalExento", objCompNom.ObjNegCompNomDeducciones.TotalExento.ToString("0.000000"));
                                    foreach (ClsNegDeduccion objDeduccion in objCompNom.ObjNegCompNomDeducciones.LstNegDeduccion)
                                    {
                                        objXml.WriteStartElement("nomina:Deduccion");
                                        objXml.WriteAttributeString("TipoDeduccion", objDeduccion.TipoDeduccion);
                                        objXml.WriteAttributeString("Clave", objDeduccion.Clave);
                                        objXml.WriteAttributeString("Concepto", objDeduccion.Concepto);
                                        objXml.WriteAttributeString("ImporteGravado", objDeduccion.ImporteGravado.ToString("0.000000"));
                                        objXml.WriteAttributeString("ImporteExento", objDeduccion.ImporteExento.ToString("0.000000"));
                                        objXml.WriteEndElement();
                                    }
                                    objXml.WriteEndElement();
                                }
                                else
                                    strResultado = "Se agrego encabezado de Deducciones pero ninguna deduccion";
                            }
                            //********************** INCAPACIDADES *******************************
                            if (objCompNom.ObjNegCompNomIncapacidad != null)
                            {
                                // Unlike perceptions and deductions, a missing incapacity list
                                // sets no message, so the group is simply left out.
                                if (objCompNom.ObjNegCompNomIncapacidad.LstNegIncapacidad != null)
                                {

                                    objXml.WriteStartElement("nomina:Incapacidades");

                                    foreach (JalveNo.ComplementoPagoNomina.ClsNegIncapacidad objIncapacidad in objCompNom.ObjNegCompNomIncapacidad.LstNegIncapacidad)
                                    {
                                        objXml.WriteStartElement("nomina:Incapacidad");
                                        // DiasIncapacidad is written with six decimals in this
                                        // version. The nomina12 writer uses a plain ToString for
                                        // the same attribute.
                                        objXml.WriteAttributeString("DiasIncapacidad", objIncapacidad.DiasIncapacidad.ToString("0.000000"));
                                        objXml.WriteAttributeString("TipoIncapacidad", objIncapacidad.TipoIncapacidad.ToString());
                                        objXml.WriteAttributeString("Descuento", objIncapacidad.Descuento.ToString("0.000000"));
                                        objXml.WriteEndElement();

                                    }
                                    objXml.WriteEndElement();
                                }
                            }
                            // ******************* HORAS EXTRAS **********************************
                            if (objCompNom.ObjNegCompNomHorasExtras != null)
                            {
                                // Overtime entries are written as a group, nomina:HorasExtras,
                                // holding one nomina:HorasExtra per item. Dias, TipoHoras and
                                // HorasExtra use ToString without a format.
                                if (objCompNom.ObjNegCompNomHorasExtras.LstNegHorasExtra != null)
                                {
                                    objXml.WriteStartElement("nomina:HorasExtras");
                                    foreach (JalveNo.ComplementoPagoNomina.ClsNegHoraExtra objHrsExtras in objCompNom.ObjNegCompNomHorasExtras.LstNegHorasExtra)
                                    {
                                        objXml.WriteStartElement("nomina:HorasExtra");
                                        objXml.WriteAttributeString("Dias", objHrsExtras.Dias.ToString());
                                        objXml.WriteAttributeString("TipoHoras", objHrsExtras.TipoHoras.ToString());
                                        objXml.WriteAttributeString("HorasExtra", objHrsExtras.HorasExtra.ToString());
                                        objXml.WriteAttributeString("ImportePagado", objHrsExtras.ImportePagado.ToString("0.000000"));
                                        objXml.WriteEndElement();
                                    }
                                    objXml.WriteEndElement();
                                }
                            }
                            // This closes nomina:Nomina after every optional group, so each group
                            // is nested inside the item it belongs to.
                            objXml.WriteEndElement();
                        }
                    }

                    catch (Exception exc)
                    {
                        strResultado = exc.Message;
                    }

                }
            }
            return strResultado;
        }
        #endregion
        #region ** Complemento Nomina 12 **
        /// <summary>
        /// Writes one nomina12:Nomina for each list item whose ObjDetNomina12 is set, with the same
        /// per-item try and last-message-wins rule as ComplementoNomina. Here the group headers are
        /// written before their lists are checked. An empty list still produces the header element,
        /// closed normally, together with the message text.
        /// </summary>
        private string ComplementoNomina12(List<ClsNegComplementoNomina12> LstCompNom)
        {
            string strResultado = "";
            // As in ComplementoNomina, a null list throws before the try and is handled by the
            // caller's catch.
            if (LstCompNom.Count > 0)
            {
                foreach (ClsNegComplementoNomina12 objCompNom in LstCompNom)
                {
                    try
                    {
                        if (objCompNom.ObjDetNomina12 != null)
                        {
                            objXml.WriteStartElement("nomina12:Nomina");
                            // This element declares the prefix nomina, not nomina12, bound to the
                            // nomina12 URI. The element's own nomina12 prefix depends on the root
                            // declaration written by Generar(ClsNegEDI) to a Stream.
                            objXml.WriteAttributeString("xmlns:nomina", "http://www.sat.gob.mx/nomina12");
                            objXml.WriteAttributeString("Version", objCompNom.ObjDetNomina12.Version);
                            objXml.WriteAttributeString("TipoNomina", objCompNom.ObjDetNomina12.TipoNomina);
                            objXml.WriteAttributeString("FechaPago", objCompNom.ObjDetNomina12.FechaPago.ToString("yyyy-MM-dd"));
                            objXml.WriteAttributeString("FechaInicialPago", objCompNom.ObjDetNomina12.FechaInicialPago.ToString("yyyy-MM-dd"));
                            objXml.WriteAttributeString("FechaFinalPago", objCompNom.ObjDetNomina12.FechaFinalPago.ToString("yyyy-MM-dd"));
                            // NumDiasPagados uses three decimals and the amounts use two. For
                            // example, 15 days become "15.000", and 1234.5 becomes "1234.50".
                            objXml.WriteAttributeString("NumDiasPagados", objCompNom.ObjDetNomina12.NumDiasPagados.ToString("0.000"));
                            // The three totals are written only when greater than zero, so a
                            // payroll with no other payments has no TotalOtrosPagos attribute.
                            if (objCompNom.ObjDetNomina12.TotalPercepciones > 0)
                                objXml.WriteAttributeString("TotalPercepciones", objCompNom.ObjDetNomina12.TotalPercepciones.ToString("0.00"));
                            if (objCompNom.ObjDetNomina12.TotalDeducciones > 0)
                                objXml.WriteAttributeString("TotalDeducciones", objCompNom.ObjDetNomina12.TotalDeducciones.ToString("0.00"));
                            if (objCompNom.ObjDetNomina12.TotalOtrosPagos > 0)
                                objXml.WriteAttributeString("TotalOtrosPagos", objCompNom.ObjDetNomina12.TotalOtrosPagos.ToString("0.00"));

                            if (objCompNom.ObjEmisor != null)
                            {
                                objXml.WriteStartElement("nomina12:Emisor");
                                if (objCompNom.ObjEmisor.Curp != "")
                                    objXml.WriteAttributeString("Curp", objCompNom.ObjEmisor.Curp);
                                if (objCompNom.ObjEmisor.RegistroPatronal != "")
                                    objXml.WriteAttributeString("RegistroPatronal", objCompNom.ObjEmisor.RegistroPatronal);
                                if (objCompNom.ObjEmisor.RfcPatronOrigen != "")
                                    objXml.WriteAttributeString("RfcPatronOrigen", objCompNom.ObjEmisor.RfcPatronOrigen);
                                // EntidadSNCF is optional (government employers only).
                                if (objCompNom.ObjEmisor.ObjEntidadSNCF != null)
                                {
                                    objXml.WriteStartElement("nomina12:EntidadSNCF");
                                    objXml.WriteAttributeString("OrigenRecurso", objCompNom.ObjEmisor.ObjEntidadSNCF.OrigenRecurso);
                                    // OrigenRecurso is always written, and MontoRecursoPropio only
                                    // when it is greater than zero.
                                    if (objCompNom.ObjEmisor.ObjEntidadSNCF.MontoRecursoPropio > 0)
                                        objXml.WriteAttributeString("MontoRecursoPropio", objCompNom.ObjEmisor.ObjEntidadSNCF.MontoRecursoPropio.ToString("0.00"));
                                    objXml.WriteEndElement();
                                }
                                objXml.WriteEndElement();
                            }
                            if (objCompNom.ObjReceptor != null)
                            {
                                objXml.WriteStartElement("nomina12:Receptor");
                                // Curp, FechaInicioRelLaboral, TipoContrato, TipoRegimen,
                                // NumEmpleado, PeriodicidadPago and ClaveEntFed are always
                                // written. The other receptor attributes depend on an empty-string
                                // test or a greater-than-zero test.
                                objXml.WriteAttributeString("Curp", objCompNom.ObjReceptor.Curp);
                                if (objCompNom.ObjReceptor.NumSeguridadSocial != "")
                                    objXml.WriteAttributeString("NumSeguridadSocial", objCompNom.ObjReceptor.NumSeguridadSocial);
                                objXml.WriteAttributeString("FechaInicioRelLaboral", objCompNom.ObjReceptor.FechaInicioRelLaboral.ToString("yyyy-MM-dd"));
                                if (objCompNom.ObjReceptor.Antiguedad != "")
                                    objXml.WriteAttributeString("Antigüedad", objCompNom.ObjReceptor.Antiguedad);
                                objXml.WriteAttributeString("TipoContrato", objCompNom.ObjReceptor.TipoContrato);
                                if (objCompNom.ObjReceptor.Sindicalizado != "")
                                    objXml.WriteAttributeString("Sindicalizado", objCompNom.ObjReceptor.Sindicalizado);
                                if (objCompNom.ObjReceptor.TipoJornada != "")
                                    objXml.WriteAttributeString("TipoJornada", objCompNom.ObjReceptor.TipoJornada);
                                objXml.WriteAttributeString("TipoRegimen", objCompNom.ObjReceptor.TipoRegimen);
                                objXml.WriteAttributeString("NumEmpleado", objCompNom.ObjReceptor.NumEmpleado);
                                if (objCompNom.ObjReceptor.Departamento != "")
                                    objXml.WriteAttributeString("Departamento", objCompNom.ObjReceptor.Departamento);
                                if (objCompNom.ObjReceptor.Puesto != "")
                                    objXml.WriteAttributeString("Puesto", objCompNom.ObjReceptor.Puesto);
                                // RiesgoPuesto is compared with an empty string, so it is a
                                // string, and ToString returns it unchanged.
                                if (objCompNom.ObjReceptor.RiesgoPuesto != "")
                                    objXml.WriteAttributeString("RiesgoPuesto", objCompNom.ObjReceptor.RiesgoPuesto.ToString());
                                objXml.WriteAttributeString("PeriodicidadPago", objCompNom.ObjReceptor.PeriodicidadPago);
                                if (objCompNom.ObjReceptor.Banco != "")
                                    objXml.WriteAttributeString("Banco", objCompNom.ObjReceptor.Banco);
                                if (objCompNom.ObjReceptor.CuentaBancaria != "")
                                    objXml.WriteAttributeString("CuentaBancaria", objCompNom.ObjReceptor.CuentaBancaria);
                                if (objCompNom.ObjReceptor.SalarioBaseCotApor > 0)
                                    objXml.WriteAttributeString("SalarioBaseCotApor", objCompNom.ObjReceptor.SalarioBaseCotApor.ToString("0.00"));
                                if (objCompNom.ObjReceptor.SalarioDiarioIntegrado > 0)
                                    objXml.WriteAttributeString("SalarioDiarioIntegrado", objCompNom.ObjReceptor.SalarioDiarioIntegrado.ToString("0.00"));
                                objXml.WriteAttributeString("ClaveEntFed", objCompNom.ObjReceptor.ClaveEntFed);
                                // Count() is the LINQ extension and works on any sequence. The
                                // SubContratacion elements are written as direct children of the
                                // receptor, after all of its attributes.
                                if (objCompNom.ObjReceptor.LstSubContratacion != null && objCompNom.ObjReceptor.LstSubContratacion.Count() > 0)
                                {
                                    foreach (ClsNegCompNominaSubContratacion objSubContratacion in objCompNom.ObjReceptor.LstSubContratacion)
                                    {
                                        objXml.WriteStartElement("nomina12:SubContratacion");
                                        objXml.WriteAttributeString("RfcLabora", objSubContratacion.RfcLabora);
                                        objXml.WriteAttributeString("PorcentajeTiempo", objSubContratacion.PorcentajeTiempo.ToString("0.00"));
                                        objXml.WriteEndElement();
                                    }
                                }
                                objXml.WriteEndElement();
                            }
                            // *************** GENERACION DE DETALLE DE PERCEPCIONES ***********************
                            if (objCompNom.ObjPercepciones != null)
                            {
                                // The Percepciones header is opened before the list is checked. A
                                // null or empty list leaves a header with only its totals, sets
                                // the message, and still closes the element, so the output stays
                                // well-formed.
                                objXml.WriteStartElement("nomina12:Percepciones");
                                if (objCompNom.ObjPercepciones.TotalSueldos > 0)
                                    objXml.WriteAttributeString("TotalSueldos", objCompNom.ObjPercepciones.TotalSueldos.ToString("0.00"));
                                if (objCompNom.ObjPercepciones.TotalSeparacionIndemnizacion > 0)
                                    objXml.WriteAttributeString("TotalSeparacionIndemnizacion", objCompNom.ObjPercepciones.TotalSeparacionIndemnizacion.ToString("0.00"));
                                if (objCompNom.ObjPercepciones.TotalJubilacionPensionRetiro > 0)
                                    objXml.WriteAttributeString("TotalJubilacionPensionRetiro", objCompNom.ObjPercepciones.TotalJubilacionPensionRetiro.ToString("0.00"));
                                // TotalGravado and TotalExento are always written, and zero
                                // appears as "0.00".
                                objXml.WriteAttributeString("TotalGravado", objCompNom.ObjPercepciones.TotalGravado.ToString("0.00"));
                                objXml.WriteAttributeString("TotalExento", objCompNom.ObjPercepciones.TotalExento.ToString("0.00"));
                                if (objCompNom.ObjPercepciones.LstPercepcion != null && objCompNom.ObjPercepciones.LstPercepcion.Count() > 0)
                                {
                                    foreach (ClsNegCompNominaPercepcion objPercepcion in objCompNom.ObjPercepciones.LstPercepcion)
                                    {
                                        objXml.WriteStartElement("nomina12:Percepcion");
                                        objXml.WriteAttributeString("TipoPercepcion", objPercepcion.TipoPercepcion);
                                        objXml.WriteAttributeString("Clave", objPercepcion.Clave);
                                        objXml.WriteAttributeString("Concepto", objPercepcion.Concepto);
                                        objXml.WriteAttributeString("ImporteGravado", objPercepcion.ImporteGravado.ToString("0.00"));
                                        objXml.WriteAttributeString("ImporteExento", objPercepcion.ImporteExento.ToString("0.00"));
                                        // AccionesOTitulos and the HorasExtra entries are nested
                                        // inside each Percepcion, before that Percepcion is
                                        // closed.
                                        if (objPercepcion.ObjAccionesOTitulos != null)
                                        {
                                            objXml.WriteStartElement("nomina12:AccionesOTitulos");
                                            objXml.WriteAttributeString("ValorMercado", objPercepcion.ObjAccionesOTitulos.ValorMercado.ToString("0.00"));
                                            objXml.WriteAttributeString("PrecioAlOtorgarse", objPercepcion.ObjAccionesOTitulos.PrecioAlOtorgarse.ToString("0.00"));
                                            objXml.WriteEndElement();
                                        }
                                        if (objPercepcion.LstHorasExtra != null && objPercepcion.LstHorasExtra.Count() > 0)
                                        {
                                            foreach (ClsNegCompNominaHorasExtra objHrsExtras in objPercepcion.LstHorasExtra)
                                            {
                                                objXml.WriteStartElement("nomina12:HorasExtra");
                                                objXml.WriteAttributeString("Dias", objHrsExtras.Dias.ToString());
                                                objXml.WriteAttributeString("TipoHoras", objHrsExtras.TipoHoras.ToString());
                                                objXml.WriteAttributeString("HorasExtra", objHrsExtras.HorasExtra.ToString());
                                                objXml.WriteAttributeString("ImportePagado", objHrsExtras.ImportePagado.ToString("0.00"));
                                                objXml.WriteEndElement();
                                            }
                                        }
                                        objXml.WriteEndElement();
                                    }
                                }
                                else
                                    strResultado = "Se agrego encabezado de Percepciones pero ninguna Percepcion";
                                // JubilacionPensionRetiro and SeparacionIndemnizacion come after
                                // every Percepcion element but still inside Percepciones, because
                                // they are written before the closing call for the group.
                                if (objCompNom.ObjPercepciones.ObjJubilacionPensionRetiro != null)
                                {

                                    objXml.WriteStartElement("nomina12:JubilacionPensionRetiro");
                                    if (objCompNom.ObjPercepciones.ObjJubilacionPensionRetiro.TotalUnaExhibicion > 0)
                                        objXml.WriteAttributeString("TotalUnaExhibicion", objCompNom.ObjPercepciones.ObjJubilacionPensionRetiro.TotalUnaExhibicion.ToString("0.00"));
                                    if (objCompNom.ObjPercepciones.ObjJubilacionPensionRetiro.TotalParcialidad > 0)
                                        objXml.WriteAttributeString("TotalParcialidad", objCompNom.ObjPercepciones.ObjJubilacionPensionRetiro.TotalParcialidad.ToString("0.00"));
                                    if (objCompNom.ObjPercepciones.ObjJubilacionPensionRetiro.MontoDiario > 0)
                                        objXml.WriteAttributeString("MontoDiario", objCompNom.ObjPercepciones.ObjJubilacionPensionRetiro.MontoDiario.ToString("0.00"));
                                    // IngresoAcumulable and IngresoNoAcumulable are always
                                    // written, while the three amounts above are written only when
                                    // greater than zero.
                                    objXml.WriteAttributeString("IngresoAcumulable", objCompNom.ObjPercepciones.ObjJubilacionPensionRetiro.IngresoAcumulable.ToString("0.00"));
                                    objXml.WriteAttributeString("IngresoNoAcumulable", objCompNom.ObjPercepciones.ObjJubilacionPensionRetiro.IngresoNoAcumulable.ToString("0.00"));
                                    objXml.WriteEndElement();
                                }
                                if (objCompNom.ObjPercepciones.ObjSeparacionIndemnizacion != null)
                                {

                                    objXml.WriteStartElement("nomina12:SeparacionIndemnizacion");
                                    objXml.WriteAttributeString("TotalPagado", objCompNom.ObjPercepciones.ObjSeparacionIndemnizacion.TotalPagado.ToString("0.00"));
                                    // NumAñosServicio uses ToString with no format, and its
                                    // non-ASCII name is encoded as UTF-8 like the rest of the
                                    // output.
                                    objXml.WriteAttributeString("NumAñosServicio", objCompNom.ObjPercepciones.ObjSeparacionIndemnizacion.NumAñosServicio.ToString());
                                    objXml.WriteAttributeString("UltimoSueldoMensOrd", objCompNom.ObjPercepciones.ObjSeparacionIndemnizacion.UltimoSueldoMensOrd.ToString("0.00"));
                                    objXml.WriteAttributeString("IngresoAcumulable", objCompNom.ObjPercepciones.ObjSeparacionIndemnizacion.IngresoAcumulable.ToString("0.00"));
                                    objXml.WriteAttributeString("IngresoNoAcumulable", objCompNom.ObjPercepciones.ObjSeparacionIndemnizacion.IngresoNoAcumulable.ToString("0.00"));
                                    objXml.WriteEndElement();
                                }
                                objXml.WriteEndElement();
                            }
                            // *************** GENERACION DE DETALLE DE DEDUCCIONES ***********************++
                            if (objCompNom.ObjDeducciones != null)
                            {
                                // Deducciones writes its two totals only when they are greater
                                // than zero. Each deduction carries a single Importe, unlike the
                                // gravado and exento pair used in nomina 1.1.
                                objXml.WriteStartElement("nomina12:Deducciones");
                                if (objCompNom.ObjDeducciones.TotalOtrasDeducciones > 0)
                                    objXml.WriteAttributeString("TotalOtrasDeducciones", objCompNom.ObjDeducciones.TotalOtrasDeducciones.ToString("0.00"));
                                if (objCompNom.ObjDeducciones.TotalImpuestosRetenidos > 0)
                                    objXml.WriteAttributeString("TotalImpuestosRetenidos", objCompNom.ObjDeducciones.TotalImpuestosRetenidos.ToString("0.00"));
                                if (objCompNom.ObjDeducciones.LstDeduccion != null && objCompNom.ObjDeducciones.LstDeduccion.Count() > 0)
                                {
                                    foreach (ClsNegCompNominaDeduccion objDeduccion in objCompNom.ObjDeducciones.LstDeduccion)
                                    {
                                        objXml.WriteStartElement("nomina12:Deduccion");
                                        objXml.WriteAttributeString("TipoDeduccion", objDeduccion.TipoDeduccion);
                                        objXml.WriteAttributeString("Clave", objDeduccion.Clave);
                                        objXml.WriteAttributeString("Concepto", objDeduccion.Concepto);
                                        objXml.WriteAttributeString("Importe", objDeduccion.Importe.ToString("0.00"));
                                        objXml.WriteEndElement();
                                    }
                                }
                                else
                                    strResultado = "Se agrego encabezado de Deducciones pero ninguna Deduccion";
                                objXml.WriteEndElement();
                            }
                            // *************** GENERACION DE DETALLE DE OTROS PAGOS ***********************++
                            if (objCompNom.ObjOtrosPagos != null)
                            {
                                // Each OtroPago can nest SubsidioAlEmpleo and
                                // CompensacionSaldosAFavor. An empty list leaves an OtrosPagos
                                // header with no attributes and sets the message.
                                objXml.WriteStartElement("nomina12:OtrosPagos");
                                if (objCompNom.ObjOtrosPagos.LstOtroPago != null && objCompNom.ObjOtrosPagos.LstOtroPago.Count() > 0)
                                {
                                    foreach (ClsNegCompNominaOtroPago objOtroPago in objCompNom.ObjOtrosPagos.LstOtroPago)
                                    {

                                        objXml.WriteStartElement("nomina12:OtroPago");
                                        objXml.WriteAttributeString("TipoOtroPago", objOtroPago.TipoOtroPago);
                                        objXml.WriteAttributeString("Clave", objOtroPago.Clave);
                                        objXml.WriteAttributeString("Concepto", objOtroPago.Concepto);
                                        objXml.WriteAttributeString("Importe", objOtroPago.Importe.ToString("0.00"));
                                        if (objOtroPago.ObjSubsidioAlEmpleo != null)
                                        {
                                            objXml.WriteStartElement("nomina12:SubsidioAlEmpleo");
                                            objXml.WriteAttributeString("SubsidioCausado", objOtroPago.ObjSubsidioAlEmpleo.SubsidioCausado.ToString("0.00"));
                                            objXml.WriteEndElement();
                                        }
                                        if (objOtroPago.ObjCompensacionSaldosAFavor != null)
                                        {
                                            objXml.WriteStartElement("nomina12:CompensacionSaldosAFavor");
                                            objXml.WriteAttributeString("SaldoAFavor", objOtroPago.ObjCompensacionSaldosAFavor.SaldoAFavor.ToString("0.00"));
                                            // Año uses ToString with no format, while the two
                                            // balances use two decimals.
                                            objXml.WriteAttributeString("Año", objOtroPago.ObjCompensacionSaldosAFavor.Año.ToString());
                                            objXml.WriteAttributeString("RemanenteSalFav", objOtroPago.ObjCompensacionSaldosAFavor.RemanenteSalFav.ToString("0.00"));
                                            objXml.WriteEndElement();
                                        }
                                        objXml.WriteEndElement();
                                    }
                                }
                                else
                                    strResultado = "Se agrego encabezado de Otros Pagos pero ningun Otro Pago";
                                objXml.WriteEndElement();
                            }
                            //********************** INCAPACIDADES *******************************
                            if (objCompNom.ObjIncapacidades != null)
                            {
                                // Unlike nomina 1.1, an empty or missing incapacity list here
                                // still writes the group header and sets a message.
                                objXml.WriteStartElement("nomina12:Incapacidades");

                                if (objCompNom.ObjIncapacidades.LstNegIncapacidad != null && objCompNom.ObjIncapacidades.LstNegIncapacidad.Count() > 0)
                                {
                                    foreach (ClsNegCompNominaIncapacidad objIncapacidad in objCompNom.ObjIncapacidades.LstNegIncapacidad)
                                    {
                                        objXml.WriteStartElement("nomina12:Incapacidad");
                                        // DiasIncapacidad and TipoIncapacidad use ToString with no
                                        // format, and ImporteMonetario is written only when it is
                                        // greater than zero.
                                        objXml.WriteAttributeString("DiasIncapacidad", objIncapacidad.DiasIncapacidad.ToString());
                                        objXml.WriteAttributeString("TipoIncapacidad", objIncapacidad.TipoIncapacidad.ToString());
                                        if (objIncapacidad.ImporteMonetario > 0)
                                            objXml.WriteAttributeString("ImporteMonetario", objIncapacidad.ImporteMonetario.ToString("0.00"));
                                        objXml.WriteEndElement();
                                    }
                                }
                                else
                                    strResultado = "Se agrego encabezado de Incapacidades pero ninguna Incapacidad";
                                objXml.WriteEndElement();
                            }
                            // This closes nomina12:Nomina once every group of the item has been
                            // written.
                            objXml.WriteEndElement();
                        }
                    }

                    catch (Exception exc)
                    {
                        strResultado = exc.Message;
                    }
                }
            }
            return strResultado;
        }
        #endregion
        #region ** ComplementoLocales **

        /// <summary>
        /// Writes implocal:ImpuestosLocales when the inner object is set. A null argument or a null
        /// inner object writes nothing and returns an empty string.
        /// </summary>
        private string ComplementoImpLocal(ClsNegEDICompImplocal ImpLocal)
        {
            string strResultado = "";
            if (ImpLocal != null)
            {
                try
                {
                    if (ImpLocal.ObjNegCompImplocalImpuestosLocales != null)
                    {
                        objXml.WriteStartElement("implocal:ImpuestosLocales");
                        if (ImpLocal.ObjNegCompImplocalImpuestosLocales.Version != "")
                            objXml.WriteAttributeString("version", ImpLocal.ObjNegCompImplocalImpuestosLocales.Version);
                        // Both totals are always written with two decimals. For example, 150
                        // becomes "150.00" and 12.5 becomes "12.50".
                        objXml.WriteAttributeString("TotaldeRetenciones", ImpLocal.ObjNegCompImplocalImpuestosLocales.TotalRetenciones.ToString("0.00"));
                        objXml.WriteAttributeString("TotaldeTraslados", ImpLocal.ObjNegCompImplocalImpuestosLocales.TotalTraslados.ToString("0.00"));
                        if (ImpLocal.ObjNegCompImplocalImpuestosLocales.LstNegCompImplocalRetencionesLocales != null)
                        {
                            // Every RetencionesLocales element is written before any
                            // TrasladosLocales element. Both kinds are direct siblings inside
                            // ImpuestosLocales, with no group wrapper.
                            foreach (ClsNegCompImplocalRetencionesLocales objRetLoc in ImpLocal.ObjNegCompImplocalImpuestosLocales.LstNegCompImplocalRetencionesLocales)
                            {
                                objXml.WriteStartElement("implocal:RetencionesLocales");
                                objXml.WriteAttributeString("ImpLocRetenido", objRetLoc.ImpLocRetenido);
                                objXml.WriteAttributeString("TasadeRetencion", objRetLoc.TasadeRetencion.ToString("0.00"));
                                objXml.WriteAttributeString("Importe", objRetLoc.Importe.ToString("0.00"));
                                objXml.WriteEndElement();
                            }
                        }
                        if (ImpLocal.ObjNegCompImplocalImpuestosLocales.LstNegCompImplocalTrasladosLocales != null)
                        {
                            foreach (ClsNegCompImplocalTrasladosLocales objTrasLoc in ImpLocal.ObjNegCompImplocalImpuestosLocales.LstNegCompImplocalTrasladosLocales)
                            {
                                objXml.WriteStartElement("implocal:TrasladosLocales");
                                objXml.WriteAttributeString("ImpLocTrasladado", objTrasLoc.ImpLocTrasladado);
                                objXml.WriteAttributeString("TasadeTraslado", objTrasLoc.TasadeTraslado.ToString("0.00"));
                                objXml.WriteAttributeString("Importe", objTrasLoc.Importe.ToString("0.00"));
                                objXml.WriteEndElement();
                            }
                        }
                        // This closes ImpuestosLocales after both lists, so all local tax lines
                        // stay inside it.
                        objXml.WriteEndElement();
                    }
                }
                catch (Exception exc)
                {
                    strResultado = exc.Message;
                }
            }
            return strResultado;
        }
        #endregion
        
        #region ** COMPLEMENTO COMERCIO EXTERNO **

        /// <summary>
        /// Writes cce:ComercioExterior when ObjNegCompCExt is set. Its children come in the fixed
        /// order Emisor, Receptor, Destinatario, Mercancias, where Receptor is always written and
        /// the others only when their objects exist.
        /// </summary>
        private string ComplementoComercioExterno(ClsNegComercioExterior ComercioExterior)
        {
            string strResultado = "";
            if (ComercioExterior != null)
            {
                try
                {
                    if (ComercioExterior.ObjNegCompCExt != null)
                    {
                        objXml.WriteStartElement("cce:ComercioExterior");
                        // Version and TipoOperacion are always written. The other header
                        // attributes are left out when empty, or when zero in the case of the two
                        // USD values.
                        objXml.WriteAttributeString("Version", ComercioExterior.ObjNegCompCExt.Version);
                        objXml.WriteAttributeString("TipoOperacion", ComercioExterior.ObjNegCompCExt.TipoOperacion);
                        if (ComercioExterior.ObjNegCompCExt.ClaveDePedimento != "")
                            objXml.WriteAttributeString("ClaveDePedimento", ComercioExterior.ObjNegCompCExt.ClaveDePedimento.ToString());
                        if (ComercioExterior.ObjNegCompCExt.CertificadoOrigen != "")
                            objXml.WriteAttributeString("CertificadoOrigen", ComercioExterior.ObjNegCompCExt.CertificadoOrigen);
                        if (ComercioExterior.ObjNegCompCExt.NumCertificadoOrigen != "")
                            objXml.WriteAttributeString("NumCertificadoOrigen", ComercioExterior.ObjNegCompCExt.NumCertificadoOrigen);
                        if (ComercioExterior.ObjNegCompCExt.NumeroExportadorConfiable != "")
                            objXml.WriteAttributeString("NumeroExportadorConfiable", ComercioExterior.ObjNegCompCExt.NumeroExportadorConfiable);
                        if (ComercioExterior.ObjNegCompCExt.Incoterm != "")
                            objXml.WriteAttributeString("Incoterm", ComercioExterior.ObjNegCompCExt.Incoterm);
                        if (ComercioExterior.ObjNegCompCExt.Subdivision != "")
                            objXml.WriteAttributeString("Subdivision", ComercioExterior.ObjNegCompCExt.Subdivision);
                        if (ComercioExterior.ObjNegCompCExt.Observaciones != "")
                            objXml.WriteAttributeString("Observaciones", ComercioExterior.ObjNegCompCExt.Observaciones);
                        // TipoCambioUSD and TotalUSD use two decimals. For example, 18.5 becomes
                        // "18.50".
                        if (ComercioExterior.ObjNegCompCExt.TipoCambioUSD != 0)
                            objXml.WriteAttributeString("TipoCambioUSD", ComercioExterior.ObjNegCompCExt.TipoCambioUSD.ToString("0.00"));
                        if (ComercioExterior.ObjNegCompCExt.TotalUSD != 0)
                            objXml.WriteAttributeString("TotalUSD", ComercioExterior.ObjNegCompCExt.TotalUSD.ToString("0.00"));

                        //Emisor
                        if (ComercioExterior.ObjNegCompCExtEmisor!=null)
                        {
                            objXml.WriteStartElement("cce:Emisor");
                            if (ComercioExterior.ObjNegCompCExtEmisor.Curp != "")
                                objXml.WriteAttributeString("Curp", ComercioExterior.ObjNegCompCExtEmisor.Curp);
                            objXml.WriteEndElement();
                        }

                        //Receptor
                        objXml.WriteStartElement("cce:Receptor");
                        // The receptor element is written on every call, so ObjNegCompCExtReceptor
                        // has to be set. NumRegIdTrib is always written and Curp only when
                        // non-empty.
                        if (ComercioExterior.ObjNegCompCExtReceptor.Curp!="")
                            objXml.WriteAttributeString("Curp", ComercioExterior.ObjNegCompCExtReceptor.Curp);
                        objXml.WriteAttributeString("NumRegIdTrib", ComercioExterior.ObjNegCompCExtReceptor.NumRegIdTrib);
                        objXml.WriteEndElement();
                        //Destinatario
                        if (ComercioExterior.ObjNegCompCExtDestinatario!=null)
                        {
                            objXml.WriteStartElement("cce:Destinatario");
                            if (ComercioExterior.ObjNegCompCExtDestinatario.NumRegIdTrib != "")
                                objXml.WriteAttributeString("NumRegIdTrib", ComercioExterior.ObjNegCompCExtDestinatario.NumRegIdTrib);
                            if (ComercioExterior.ObjNegCompCExtDestinatario.RFC != "")
                                objXml.WriteAttributeString("Rfc", ComercioExterior.ObjNegCompCExtDestinatario.RFC);
                            if (ComercioExterior.ObjNegCompCExtDestinatario.Curp != "")
                                objXml.WriteAttributeString("Curp", ComercioExterior.ObjNegCompCExtDestinatario.Curp);
                            if (ComercioExterior.ObjNegCompCExtDestinatario.Nombre != "")
                                objXml.WriteAttributeString("Nombre", ComercioExterior.ObjNegCompCExtDestinatario.Nombre);
                            // Domicilio is always written inside Destinatario, so a destinatario
                            // needs its ObjNegCompCExtDomicilio. Estado, Pais and CodigoPostal are
                            // always written, and the other address fields only when non-empty.
                            objXml.WriteStartElement("cce:Domicilio");
                            if (ComercioExterior.ObjNegCompCExtDestinatario.ObjNegCompCExtDomicilio.Calle!="")
                                objXml.WriteAttributeString("Calle", ComercioExterior.ObjNegCompCExtDestinatario.ObjNegCompCExtDomicilio.Calle);
                            if (ComercioExterior.ObjNegCompCExtDestinatario.ObjNegCompCExtDomicilio.NumeroExterior != "")
                                objXml.WriteAttributeString("NumeroExterior", ComercioExterior.ObjNegCompCExtDestinatario.ObjNegCompCExtDomicilio.NumeroExterior);
                            if (ComercioExterior.ObjNegCompCExtDestinatario.ObjNegCompCExtDomicilio.NumeroInterior != "")
                                objXml.WriteAttributeString("NumeroInterior", ComercioExterior.ObjNegCompCExtDestinatario.ObjNegCompCExtDomicilio.NumeroInterior);
                            if (ComercioExterior.ObjNegCompCExtDestinatario.ObjNegCompCExtDomicilio.Colonia != "")
                                objXml.WriteAttributeString("Colonia", ComercioExterior.ObjNegCompCExtDestinatario.ObjNegCompCExtDomicilio.Colonia);
                            if (ComercioExterior.ObjNegCompCExtDestinatario.ObjNegCompCExtDomicilio.Localidad != "")
                                objXml.WriteAttributeString("Localidad", ComercioExterior.ObjNegCompCExtDestinatario.ObjNegCompCExtDomicilio.Localidad);
                            if (ComercioExterior.ObjNegCompCExtDestinatario.ObjNegCompCExtDomicilio.Referencia != "")
                                objXml.WriteAttributeString("Referencia", ComercioExterior.ObjNegCompCExtDestinatario.ObjNegCompCExtDomicilio.Referencia);
                            if (ComercioExterior.ObjNegCompCExtDestinatario.ObjNegCompCExtDomicilio.Municipio != "")
                                objXml.WriteAttributeString("Municipio", ComercioExterior.ObjNegCompCExtDestinatario.ObjNegCompCExtDomicilio.Municipio);
                            objXml.WriteAttributeString("Estado", ComercioExterior.ObjNegCompCExtDestinatario.ObjNegCompCExtDomicilio.Estado);
                            objXml.WriteAttributeString("Pais", ComercioExterior.ObjNegCompCExtDestinatario.ObjNegCompCExtDomicilio.Pais);
                            objXml.WriteAttributeString("CodigoPostal", ComercioExterior.ObjNegCompCExtDestinatario.ObjNegCompCExtDomicilio.CodigoPostal);
                            objXml.WriteEndElement();
                            // The first closing call ends Domicilio and the second ends
                            // Destinatario.
                            objXml.WriteEndElement();
                        }                        
                        //Mercancias
                        if(ComercioExterior.ObjNegCompCExtMercancias!=null)
                        {
                            objXml.WriteStartElement("cce:Mercancias");
                            // Each Mercancia always writes NoIdentificacion and ValorDolares.
                            // CantidadAduana and ValorUnitarioAduana are written only when
                            // non-zero, and all three numbers use ToString with no format in the
                            // current culture.
                            foreach(ClsNegCompCExtMercancia objMercancia in ComercioExterior.ObjNegCompCExtMercancias.LstNegMercancia)
                            {
                                objXml.WriteStartElement("cce:Mercancia");
                                objXml.WriteAttributeString("NoIdentificacion", objMercancia.NoIdentificacion);
                                if (objMercancia.FraccionArancelaria != "")
                                    objXml.WriteAttributeString("FraccionArancelaria", objMercancia.FraccionArancelaria);
                                if (objMercancia.CantidadAduana != 0)
                                    objXml.WriteAttributeString("CantidadAduana", objMercancia.CantidadAduana.ToString());
                                if (objMercancia.UnidadAduana != "")
                                    objXml.WriteAttributeString("UnidadAduana", objMercancia.UnidadAduana);
                                if (objMercancia.ValorUnitarioAduana != 0)
                                    objXml.WriteAttributeString("ValorUnitarioAduana", objMercancia.ValorUnitarioAduana.ToString());
                                objXml.WriteAttributeString("ValorDolares", objMercancia.ValorDolares.ToString());
                                if(objMercancia.LstDescEspecificas!=null)
                                {
                                    // Each specific description becomes one
                                    // DescripcionesEspecificas child of its Mercancia. Marca is
                                    // always written, and the other fields only when non-empty.
                                    foreach (ClsNegCompCExtDescEspecificas objDescEsp in objMercancia.LstDescEspecificas)
                                    {
                                        objXml.WriteStartElement("cce:DescripcionesEspecificas");
                                        objXml.WriteAttributeString("Marca", objDescEsp.Marca);
                                        if (objDescEsp.Modelo != "")
                                            objXml.WriteAttributeString("Modelo", objDescEsp.Modelo);
                                        if (objDescEsp.SubModelo != "")
                                            objXml.WriteAttributeString("SubModelo", objDescEsp.SubModelo);
                                        if (objDescEsp.NumeroSerie != "")
                                            objXml.WriteAttributeString("NumeroSerie", objDescEsp.NumeroSerie);
                                        objXml.WriteEndElement();
                                    }
                                }
                                objXml.WriteEndElement();
                            }
                            objXml.WriteEndElement();
                        }
                        // This closes cce:ComercioExterior after Mercancias.
                        objXml.WriteEndElement();
                    }
                }
                catch (Exception exc)
                {
                    strResultado = exc.Message;
                }
            }
            return strResultado;
        }
        #endregion

        /// <summary>
        /// Writes ine:INE when TipoProceso is set; a null parameter writes nothing. The
        /// element declares the ine prefix again, locally, which is harmless when the root declares
        /// the same URI.
        /// </summary>
        private string ComplmentoINE(clsNegComplementoINE ComplementoINE)
        {
            string strResultado = "";
            // The test on TipoProceso here matches the one Generar(ClsNegEDI) to a Stream uses to
            // declare the ine prefix on the root.
            if (ComplementoINE != null && ComplementoINE.TipoProceso!= null)
            {
                try
                {                    
                    objXml.WriteStartElement("ine:INE");
                    objXml.WriteAttributeString("xmlns:ine", "http://www.sat.gob.mx/ine");
                    // Version and TipoProceso are always written, while TipoComite and the
                    // top-level IdContabilidad are written only when non-empty.
                    objXml.WriteAttributeString("Version", ComplementoINE.Version);
                    objXml.WriteAttributeString("TipoProceso", ComplementoINE.TipoProceso);
                    if (ComplementoINE.TipoComite != "")
                        objXml.WriteAttributeString("TipoComite", ComplementoINE.TipoComite);
                    if (ComplementoINE.IdContabilidad != "")
                        objXml.WriteAttributeString("IdContabilidad", ComplementoINE.IdContabilidad);
                    if(ComplementoINE.LstEntidad!=null)
                    {
                        // Each Entidad writes ClaveEntidad unconditionally and Ambito only when
                        // non-empty. It then holds one Contabilidad child for each item in
                        // LstCotabilidad, whose IdContabilidad is written with ToString.
                        foreach (ClsNegComlementoINEEntidad objEntidad in ComplementoINE.LstEntidad)
                        {
                            objXml.WriteStartElement("ine:Entidad");
                            objXml.WriteAttributeString("ClaveEntidad", objEntidad.ClaveEntidad);
                            if (objEntidad.Ambito != "")
                                objXml.WriteAttributeString("Ambito", objEntidad.Ambito);
                            if(objEntidad.LstCotabilidad!=null)
                            {
                                foreach (ClsNegComlementoINEEntidadContabilidad objContabilidad in objEntidad.LstCotabilidad)
                                {
                                    objXml.WriteStartElement("ine:Contabilidad");
                                    objXml.WriteAttributeString("IdContabilidad", objContabilidad.IdContabilidad.ToString());
                                    objXml.WriteEndElement();
                                }
                            }
                            objXml.WriteEndElement();
                        }
                    }
                    objXml.WriteEndElement();
                }
                catch (Exception exc)
                {
                    strResultado = exc.Message;
                }
            }

            return strResultado;
        }
        #region >>>>>>>>>>>> GENERAR TIMBRE FISCAL DIGITAL <<<<<<<<<<<<
        /// <summary>
        /// Adds the fiscal stamp to an XML file already on disk. It loads the file, builds a new
        /// cfdi:Complemento holding one tfd:TimbreFiscalDigital, appends it as the last child of
        /// the root and saves over the same path. A null objTimbrado or a missing file does nothing
        /// and returns an empty string, so an empty result alone does not show that the stamp was
        /// added.
        /// </summary>
        public string Timbrado(ClsNegRespuesta objTimbrado, string strRutaXML)
        {
            string strResultado = "";
            if (objTimbrado != null)
            {
                try
                {
                    if (System.IO.File.Exists(strRutaXML))
                    {
                        XmlDocument doc = new XmlDocument();

                        // Se Carga el documento en el XmlDocument (cargar el documento para editarlo)
                        doc.Load(strRutaXML);
                        // Se genera un "nodo" con los datos del timbre (al crear toma la clase de XLM segun el prefijo indicado
                        XmlElement newElem = doc.CreateElement("cfdi", "Complemento", "http://www.sat.gob.mx/cfd/3");
                        // Creating both elements with a prefix and a namespace URI places them in
                        // those namespaces. The cfdi URI is the one the root declares, so
                        // Complemento lands in the same namespace as its parent.
                        XmlElement Timbre = doc.CreateElement("tfd", "TimbreFiscalDigital", "http://www.sat.gob.mx/TimbreFiscalDigital");

                        // Creacion de los atributos del Timbre
                        Timbre.SetAttribute("version", objTimbrado.Version);
                        Timbre.SetAttribute("UUID", objTimbrado.UUDI);
                        // FechaTimbrado uses the same date, T and time pattern as the
                        // comprobante's fecha.
                        Timbre.SetAttribute("FechaTimbrado", objTimbrado.FechaTimbrado.ToString("yyyy-MM-dd") + "T" + objTimbrado.FechaTimbrado.ToString("HH:mm:ss"));
                        Timbre.SetAttribute("selloCFD", objTimbrado.SelloCFD);
                        Timbre.SetAttribute("noCertificadoSAT", objTimbrado.NoCertificadoSAT);
                        Timbre.SetAttribute("selloSAT", objTimbrado.SelloSAT);
                        Timbre.SetAttribute("xmlns:tfd", "http://www.sat.gob.mx/TimbreFiscalDigital");
                        // Se incertaron los atributos al XmlElement del complemento
                        newElem.AppendChild(Timbre);

                        //Se anexua el nodo Complemento(XmlElement) al guraddo nuevamente .
                        // Si tenemos más el lugar de inserción es importante
                        String prefix = newElem.Name;
                        // AppendChild places the new Complemento after every existing child of the
                        // root. Unlike the Stream overload, this one always creates a new
                        // Complemento instead of looking for an existing one.
                        doc.DocumentElement.AppendChild(newElem);
                        // The file is overwritten in place. If loading fails, the original file is
                        // left as it was and the error text is returned.
                        doc.Save(strRutaXML);
                        // Libero la memoria;
                        Timbre = null;
                        newElem = null;
                    }
                }
                catch (Exception exc)
                {
                    // This overload returns its error text and does not store it in MsgError.
                    strResultado = "Error al agregar seccion de complemento: " + exc.Message;
                }
            }
            return strResultado;
        }
        /// <summary>
        /// Stream version of the stamping step. It rewinds and loads stm, reuses the first existing
        /// cfdi:Complemento or creates one, adds tfd:TimbreFiscalDigital with its own
        /// xsi:schemaLocation, optionally appends a cfdi:Addenda, and saves into a new MemoryStream
        /// at position 0. On success the input stream is closed and disposed. Errors go to MsgError
        /// and leave the returned stream empty.
        /// </summary>
        public Stream Timbrado(ClsNegRespuesta objTimbrado, Stream stm)
        {
            // Creo la variable a devolver
            Stream resultado = new MemoryStream();
            if (objTimbrado != null)
            {
                try
                {
                    if (stm != null)
                    {
                        // Enfoco el stream a la posicion 0
                        stm.Position = 0;

                        XmlDocument doc = new XmlDocument();
                        XmlElement newElem = null;

                        // Se Carga el documento en el XmlDocument (cargar el documento para editarlo)
                        doc.Load(stm);

                        /*Busco el nodo Complento para insertarle los nodos de XML*/
                        XmlNodeList XMLComplemento = doc.GetElementsByTagName("cfdi:Complemento");
                        if (XMLComplemento != null)
                        {
                            // Only the first match is used, so the stamp goes into the first
                            // Complemento in document order.
                            if (XMLComplemento.Count >= 1)
                                newElem = (XmlElement)XMLComplemento[0];
                        }
                        if (newElem == null)
                            // Creo el nodo de Complemento
                            newElem = doc.CreateElement("cfdi", "Complemento", "http://www.sat.gob.mx/cfd/3");
                        // Se genera un "nodo" con los datos del timbre (al crear toma la clase de XLM segun el prefijo indicado
                        XmlElement Timbre = doc.CreateElement("tfd", "TimbreFiscalDigital", "http://www.sat.gob.mx/TimbreFiscalDigital");
                        // Creating the attribute in the XMLSchema-instance namespace with the xsi
                        // prefix makes it serialize as xsi:schemaLocation. Its value is only the
                        // TimbreFiscalDigital pair.
                        XmlAttribute schemaLocation = doc.CreateAttribute("xsi", "schemaLocation","http://www.w3.org/2001/XMLSchema-instance");
                        schemaLocation.Value = _xsischemaLocationComplemento;
                        String prefix = doc.Prefix;
                        Timbre.SetAttribute("xmlns:tfd", "http://www.sat.gob.mx/TimbreFiscalDigital");
                        Timbre.SetAttributeNode(schemaLocation);
                        // Creacion de los atributos del Timbre
                        Timbre.SetAttribute("version", objTimbrado.Version);
                        Timbre.SetAttribute("UUID", objTimbrado.UUDI);
                        Timbre.SetAttribute("FechaTimbrado", objTimbrado.FechaTimbrado.ToString("yyyy-MM-dd") + "T" + objTimbrado.FechaTimbrado.ToString("HH:mm:ss"));
                        Timbre.SetAttribute("selloCFD", objTimbrado.SelloCFD);
                        Timbre.SetAttribute("noCertificadoSAT", objTimbrado.NoCertificadoSAT);
                        Timbre.SetAttribute("selloSAT", objTimbrado.SelloSAT);
                        // Se incertaron los atributos al XmlElement del complemento
                        newElem.AppendChild(Timbre);

                        //Se anexua el nodo Complemento(XmlElement) al guraddo nuevamente .
                        // Si tenemos más el lugar de inserción es importante
                        String prefix2 = newElem.Name;
                        // AppendChild removes a node that is already in the document before adding
                        // it again. An existing Complemento is therefore moved to the end of the
                        // root rather than duplicated, while a newly created one is simply added
                        // last.
                        doc.DocumentElement.AppendChild(newElem);

                        #region ** nodo Addenda**

                        // The addenda is appended after the Complemento, so it becomes the last
                        // child of the root. Its inner elements are created without a namespace.
                        if (_AddTalvatec != null)
                        {
                            XmlElement newElemAddTalvatec = doc.CreateElement("cfdi", "Addenda", "http://www.sat.gob.mx/cfd/3");
                            XmlElement FacturaTalvatec = doc.CreateElement("Documento");
                            XmlElement FacturaTalvatec2 = doc.CreateElement("FacturaTalvatec");
                            // tagParametro is reused for every field. Each CreateElement returns a
                            // new element, which is appended before the variable is reassigned, so
                            // every tag becomes a separate child in the order written here.
                            XmlElement tagParametro = doc.CreateElement("noVersAdd");
                            tagParametro.InnerText =_AddTalvatec.NumerodeVersionAdenda.ToString() ;
                            FacturaTalvatec2.AppendChild(tagParametro);
                            tagParametro = doc.CreateElement("claseDoc");
                            tagParametro.InnerText = _AddTalvatec.ClasedeDocumento.ToString();
                            FacturaTalvatec2.AppendChild(tagParametro);
                            tagParametro = doc.CreateElement("noSociedad");
                            tagParametro.InnerText = _AddTalvatec.NumerodeSociedad;
                            FacturaTalvatec2.AppendChild(tagParametro);
                            tagParametro = doc.CreateElement("noProveedor");
                            tagParametro.InnerText = _AddTalvatec.NumerodeProveedor;
                            FacturaTalvatec2.AppendChild(tagParametro);
                            tagParametro = doc.CreateElement("noPedido");
                            // For the optional fields the element is still appended when the value
                            // is empty, only without text, so every tag appears in the addenda.
                            // The first four fields are always filled.
                            if(_AddTalvatec.NumerodePedido.ToString()!="")
                                tagParametro.InnerText = _AddTalvatec.NumerodePedido.ToString();
                            FacturaTalvatec2.AppendChild(tagParametro);
                            tagParametro = doc.CreateElement("moneda");
                            if(_AddTalvatec.Moneda!="")
                                tagParametro.InnerText = _AddTalvatec.Moneda;
                            FacturaTalvatec2.AppendChild(tagParametro);
                            tagParametro = doc.CreateElement("noEntrada");
                            if(_AddTalvatec.NumerodeEntrada!="")
                                tagParametro.InnerText = _AddTalvatec.NumerodeEntrada;
                            FacturaTalvatec2.AppendChild(tagParametro);
                            tagParametro = doc.CreateElement("noRemision");
                            if(_AddTalvatec.NumerodeRemision!="")
                                tagParametro.InnerText = _AddTalvatec.NumerodeRemision;
                            FacturaTalvatec2.AppendChild(tagParametro);
                            tagParametro = doc.CreateElement("noSocio");
                            if(_AddTalvatec.NumerodeSocio!="")
                                tagParametro.InnerText = _AddTalvatec.NumerodeSocio;
                            FacturaTalvatec2.AppendChild(tagParametro);
                            tagParametro = doc.CreateElement("centroCostos");
                            if(_AddTalvatec.CentrodeCosto!="")
                                tagParametro.InnerText = _AddTalvatec.CentrodeCosto;
                            FacturaTalvatec2.AppendChild(tagParametro);
                            tagParametro = doc.CreateElement("iniPerLiq");
                            if(_AddTalvatec.InicioPeriodoLiquidacion!="")
                                tagParametro.InnerText = _AddTalvatec.InicioPeriodoLiquidacion;
                            FacturaTalvatec2.AppendChild(tagParametro);
                            tagParametro = doc.CreateElement("finPerLiq");
                            if(_AddTalvatec.FinPeriodoLiquidacion!="")
                                tagParametro.InnerText = _AddTalvatec.FinPeriodoLiquidacion;
                            FacturaTalvatec2.AppendChild(tagParametro);
                            tagParametro = doc.CreateElement("retencion1");
                            if(_AddTalvatec.CodigoRetencion1!="")
                                tagParametro.InnerText = _AddTalvatec.CodigoRetencion1;
                            FacturaTalvatec2.AppendChild(tagParametro);
                            tagParametro = doc.CreateElement("retencion2");
                            if(_AddTalvatec.CodigoRetencion2!="")
                                tagParametro.InnerText = _AddTalvatec.CodigoRetencion2;
                            FacturaTalvatec2.AppendChild(tagParametro);
                            tagParametro = doc.CreateElement("email");
                            if(_AddTalvatec.CorreoElectronico!="")
                                tagParametro.InnerText = _AddTalvatec.CorreoElectronico;
                            FacturaTalvatec2.AppendChild(tagParametro);
                            FacturaTalvatec.AppendChild(FacturaTalvatec2);
                            newElemAddTalvatec.AppendChild(FacturaTalvatec);
                            doc.DocumentElement.AppendChild(newElemAddTalvatec);
                        }

                        #endregion
                        // Guardo el nuevo contenido en el stream a retornar (resultado)
                        doc.Save(resultado);
                        // Flush and the reset to position 0 leave the returned stream ready to
                        // read from its start.
                        resultado.Flush();
                        resultado.Position = 0;

                        // Libero la memoria;
                        Timbre = null;
                        newElem = null;
                        /* YA QUE EL COMPROBANTE YA ESTA TIMNBRADO SE LIBERA LA MEMORIA DEL STREAM ENVIDO*/
                        stm.Close();
                        stm.Dispose();
                        // Setting the parameter to null only clears this method's copy of the
                        // reference. The caller's variable still points at the stream that was
                        // just closed and disposed.
                        stm = null;
                    }
                }
                catch (Exception exc)
                {
                    // The error is stored with the same prefix as in the file overload. The input
                    // stream is not closed on this path.
                    _MsgError = "Error al agregar seccion de complemento: " + exc.Message;
                }
            }
            return resultado;
        }
        #endregion
        #region ** SELLAR CFD v3.2 **

        /// <summary>
        /// Adds sello, noCertificado and certificado to the root, each with surrounding whitespace
        /// trimmed. SetAttribute replaces an attribute with the same name, so sealing twice keeps
        /// only the last values. A null argument throws at Trim, which leaves the returned stream
        /// empty and the message in MsgError. Stream handling is the same as in Timbrado(Stream).
        /// </summary>
        public Stream Sellado(Stream stm, string strSello, string strNoCertificado, string strCertificado)
        {
            // Creo la variable a devolver
            Stream resultado = new MemoryStream();
            if (stm != null)
            {
                try
                {
                    // Enfoco el stream a la posicion 0
                    stm.Position = 0;
                    XmlDocument doc = new XmlDocument();
                    // Cargo el documento en el XmlDocument (cargar el documento para editarlo)
                    doc.Load(stm);

                    XmlAttributeCollection lstAttributes = doc.DocumentElement.Attributes;
                    // A new attribute added with SetAttribute goes after the attributes the root
                    // already has, so the three seal attributes appear after the namespace
                    // declarations and the comprobante attributes.
                    doc.DocumentElement.SetAttribute("sello", strSello.Trim());
                    doc.DocumentElement.SetAttribute("noCertificado", strNoCertificado.Trim());
                    // Incerto los dos atributos que faltaba en el XmlElement
                    doc.DocumentElement.SetAttribute("certificado", strCertificado.Trim());
                    // Guardo el nuevo contenido en el stream a retornar (resultado)
                    doc.Save(resultado);
                    resultado.Flush();
                    // The result is rewound so that the next step reads from its start. The input
                    // is closed only after the result has been saved.
                    resultado.Position = 0;
                    /* YA QUE EL COMPROBANTE YA ESTA SELLADO SE LIBERA LA MEMORIA DEL STREAM ENVIDO*/
                    stm.Close();
                    stm.Dispose();
                    stm = null;
                }
                catch (Exception exc)
                {
                    _MsgError = exc.Message;
                }
            }
            return resultado;
        }
        #endregion

        #region >>>>>>>>  METODOS PARA GENERACION DE XML DESDE STREAM <<<<<<<<<<
        /// <summary>
        /// Saves a stream to strRuta by loading it into XmlDocument first. A stream that is not XML
        /// therefore fails before any file is written, and the error ends up in MsgError. A null
        /// stream is caught in the same way, and the stream is closed only when the save succeeds.
        /// </summary>
        public void CrearXML(string strRuta, Stream stm)
        {
            try
            {
                // Enfoco el stream a la posicion 0
                stm.Position = 0;
                XmlDocument doc = new XmlDocument();
                // Se Carga el documento en el XmlDocument (cargar el documento para editarlo)
                doc.Load(stm);
                // Save overwrites any file at strRuta and takes its output encoding from the
                // document's XML declaration.
                doc.Save(strRuta);
                stm.Close();
                stm.Dispose();

            }
            catch (Exception exc)
            {
                _MsgError = exc.Message;
            }

        }
        #endregion
    }
}

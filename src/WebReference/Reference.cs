//------------------------------------------------------------------------------
// Proxy del servicio web de timbrado (SOAP 1.1, document/literal, http://tempuri.org/),
// con la forma del código que genera "Agregar referencia web". Solo los miembros que usa
// ClsTimbrado.
//------------------------------------------------------------------------------
namespace JalveNo.WebReference
{
    using System.Web.Services;
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [WebServiceBinding(Name = "Service1Soap", Namespace = "http://tempuri.org/")]
    public partial class Service1 : SoapHttpClientProtocol
    {
        /// <summary>
        /// Every new proxy points at localhost:8081, so a caller that targets another server has to
        /// set Url after construction.
        /// </summary>
        public Service1()
        {
            this.Url = "http://localhost:8081/Service1.asmx";
        }

        [SoapDocumentMethod("http://tempuri.org/TimbrarCFDi", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public ResponseCFDi TimbrarCFDi(RequestCFDi request)
        {
            // Invoke sends request as the single wrapped parameter, and element 0 is the
            // deserialized return value. An HTTP error, such as PacStandIn's 500, surfaces as an
            // exception rather than as a Descripcion.
            object[] results = this.Invoke("TimbrarCFDi", new object[] { request });
            return ((ResponseCFDi)(results[0]));
        }

        [SoapDocumentMethod("http://tempuri.org/CancelaCFDi", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public ResponseCFDi CancelaCFDi(RequestCancelaCFDi request)
        {
            object[] results = this.Invoke("CancelaCFDi", new object[] { request });
            return ((ResponseCFDi)(results[0]));
        }
    }

    [XmlType(Namespace = "http://tempuri.org/")]
    public partial class RequestCFDi
    {
        /// <summary>
        /// XmlSerializer sends byte[] as base64 text, which PacStandIn decodes with
        /// Convert.FromBase64String before parsing it as XML.
        /// </summary>
        public byte[] Archivo { get; set; }
        public string NombreArchivo { get; set; }
        public string Password { get; set; }
        public string Referencia { get; set; }
        public string RfcEmisor { get; set; }
        public string RfcReceptor { get; set; }
        public string Usuario { get; set; }
        public string VersionCFD { get; set; }
    }

    [XmlType(Namespace = "http://tempuri.org/")]
    public partial class RequestCancelaCFDi
    {
        public string Usuario { get; set; }
        public string Password { get; set; }
        public byte[] Pfx { get; set; }
        /// <summary>
        /// PacStandIn looks this field up under exactly this element name, so renaming the property
        /// breaks the match.
        /// </summary>
        public string PfxPasword { get; set; }
        public string RFC { get; set; }
        public string UUID { get; set; }
    }

    [XmlType(Namespace = "http://tempuri.org/")]
    public partial class ResponseCFDi
    {
        /// <summary>
        /// On a failed check PacStandIn sends only Descripcion. The other strings then stay null
        /// and FechaTimbrado keeps DateTime's default.
        /// </summary>
        public string Descripcion { get; set; }
        /// <summary>
        /// The server writes an element with this exact spelling, and example/Program.cs prints it
        /// as the UUID.
        /// </summary>
        public string UUDI { get; set; }
        public System.DateTime FechaTimbrado { get; set; }
        public string SelloCFD { get; set; }
        public string NoCertificadoSAT { get; set; }
        public string SelloSAT { get; set; }
        public string Version { get; set; }
    }
}

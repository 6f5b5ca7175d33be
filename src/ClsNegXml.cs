/*
 * Maps an XML element named "Clase" whose version and encoding become attributes, while the two
 * descriptor properties stay out of the XML.
 */
using System.Xml.Serialization;

namespace JalveNo
{
    [XmlRoot("Clase")]
    public class ClsNegXml
    {
        [XmlAttribute("version")]
        public string version { get; set; }

        [XmlIgnore]
        public ClsNegDescAtributo versionDesc { get; set; }

        [XmlAttribute("encoding")]
        public string encoding { get; set; }

        [XmlIgnore]
        public ClsNegDescAtributo encodingDesc { get; set; }

        /// <summary>
        /// Sets the descriptors to "1.0" and "UTF-8"; the version and encoding attributes stay null
        /// until assigned.
        /// </summary>
        public ClsNegXml()
        {
            versionDesc = new ClsNegDescAtributo(true, "1.0");
            encodingDesc = new ClsNegDescAtributo(true, "UTF-8");
        }       
    }
}

// Stand-in for ATrust.Xml.SecurityLayer, which no registry serves: it loads the XML response of a
// citizen-card environment (security layer) and keeps it.
using System.Xml;

namespace ATrust.Xml.SecurityLayer
{
    public class XmlResponse
    {
        private XmlDocument document;

        /// <summary>false for XML that does not parse or for an ErrorResponse.</summary>
        public bool LoadFromString(string xml)
        {
            var doc = new XmlDocument { XmlResolver = null };
            try
            {
                doc.LoadXml(xml);
            }
            catch (XmlException)
            {
                return false;
            }
            if (doc.DocumentElement.LocalName == "ErrorResponse")
            {
                return false;
            }
            document = doc;
            return true;
        }
    }
}

/*
 * Loads an XML response posted back in an HTTP request into the caller's XmlResponse, logging an
 * error and returning false if none was sent.
 */
using ATrust.Logging;
using ATrust.Xml.SecurityLayer;
using System.Web;

namespace LibCommon
{
    public class BkuUtil
    {
        public static bool LoadFromResponse(HttpRequest req, ref XmlResponse resp)
        {
            var xmlreq = req.Form["XMLResponse"];
            // If the form lacks the field, the request indexer also searches the query string,
            // cookies and server variables.
            if (xmlreq == null)
                xmlreq = req["XMLResponse"];
            if (xmlreq == null)
            {
                MetaLogging.Instance().LogError("xmlrequest object is empty");
                return false;
            }
            // The result is whatever the parse reports.
            return resp.LoadFromString(xmlreq);
        }

    }

}

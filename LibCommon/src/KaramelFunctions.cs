/*
 * Reads and updates a card's status (UPC_STATUS) on a remote XML service. Each public call builds
 * an XML request, wraps it in a CMS SignedData message signed with the certificate from
 * XccpCertManager, and POSTs it over HTTP to a URL built from that manager's host. The XML reply
 * is accepted only if it has a SID element and a Status element whose StatusCode is 0; reads also
 * take the Status attribute of the UPC-Get element. Transport failures give false, but malformed
 * reply XML is not caught here and reaches the caller.
 */
using System;
using System.IO;
using System.Net;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Xml;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Pkcs;
using LibXccpCertManager; 
using ATrust.Logging;

namespace LibCommon
{
    /// <summary>
    /// Karamel specific functions
    /// </summary>
    public class KaramelFunctions
    {
        /// <summary>
        /// Values are sent as their integers in the Status attribute. UNKNOWN (-1) marks a status
        /// that could not be obtained or parsed.
        /// </summary>
        public enum UPC_STATUS
        {
            UNKNOWN = -1,
            BEFORE_WEBID = 0,
            AFTER_WEBID = 1,
            CERTS_ISSUED = 2,
            ENC_PIN_CHANGED = 3,
            SIG_PIN_CHANGED = 4,
            FINISHED = 5
        }
        /// <summary>
        /// Method to change UpcStatus at Karamel 
        /// </summary>
        /// <returns>true if success, else false</returns>
        public static bool SetUpcStatus(string extCardNumber, UPC_STATUS status)
        {
            string karamelUrl;
            X509Certificate2 signer;
            karamelData(out karamelUrl, out signer);

            // The enum is sent as its number, e.g. CERTS_ISSUED becomes Status="2".
            string requ = BuildUpdateUpcStatusRequest(extCardNumber, (int)status);
            byte[] resp = WorkOnRequestREST(SignRequest(signer, requ), karamelUrl);
            // A null reply means the HTTP exchange failed. A reply that parses but lacks a SID, or
            // has a nonzero StatusCode, also gives false.
            if (resp == null)
            {
                return false;
            }
            // The reply is decoded directly as UTF-8 XML and is not unwrapped as CMS.
            return HasStatusOk(System.Text.Encoding.UTF8.GetString(resp));                           
        }


        /// <summary>
        /// Method to retrieve UpcStatus from Karamel 
        /// </summary>
        /// <returns>true if success, else false</returns>
        public static bool GetUpcStatus(string extCardNumber, out UPC_STATUS cardStatus)
        {
            string karamelUrl;
            X509Certificate2 signer;
            karamelData(out karamelUrl, out signer);

            string requ = BuildGetUpcStatusRequest(extCardNumber);
            byte[] resp = WorkOnRequestREST(SignRequest(signer, requ), karamelUrl);
            if (resp == null)
            {
                cardStatus = UPC_STATUS.UNKNOWN;
                return false;
            }
            int status;
            bool ret = GetUpcStatusIntern(System.Text.Encoding.UTF8.GetString(resp), out status);
            // status stays -1 on any parse failure, so cardStatus becomes UNKNOWN. A returned
            // number outside the enum's values still casts, giving an unnamed value.
            cardStatus = (UPC_STATUS)status;
            return ret;
        }

        private static void karamelData(out string karamelUrl, out X509Certificate2 signer)
        {
            signer = XccpCertManager.getCert();
            string hostname;
            int port;
            XccpCertManager.getXccpServer(out hostname, out port);
            // The port reported by getXccpServer is replaced, so the URL always uses port 5018.
            port = 5018;
            karamelUrl = "http://" + hostname + ":" + port.ToString() + "/Karamel";
            MetaLogging.Instance().LogDebug("", "KaramelFunctions", "Karamel URL: " + karamelUrl);
        }

        private static bool GetUpcStatusIntern(string resp, out int cardStatus)
        {
            cardStatus = -1;
            XmlDocument xmlDocReturned = new XmlDocument();
            // With no resolver, external DTDs and entities referenced in the reply are not
            // fetched.
            xmlDocReturned.XmlResolver = null;
            xmlDocReturned.LoadXml(resp);

            // The SID text is used only to tag log entries; if it is absent, the reply is treated
            // as invalid without logging.
            XmlNodeList sidNodes = xmlDocReturned.GetElementsByTagName("SID");
            if (sidNodes == null || sidNodes.Count <= 0)
            {
                return(false); //invalid response
            }
            string sid = sidNodes[0].InnerText;

            XmlNodeList statusNodes = xmlDocReturned.GetElementsByTagName("Status");
            if (statusNodes == null || statusNodes.Count <= 0)
            {
                ATrust.Logging.Log.Error(sid, "Error parsing XML, getting Status Node failed");
                return false;
            }
            string statusCode = statusNodes[0].Attributes["StatusCode"].Value;
            // Only the exact text 0 counts as success; any other code is logged with the SID.
            if (statusCode != "0")
            {
                ATrust.Logging.Log.Error(sid, "Error executing Karma command, StatusCode is " + statusCode);
                return false;
            }
            XmlNodeList upcGetNodes = xmlDocReturned.GetElementsByTagName("UPC-Get");
            if (upcGetNodes == null || upcGetNodes.Count <= 0)
            {
                ATrust.Logging.Log.Error(sid, "Error executing Karma command, bad response: " + resp);
                return false;
            }

            int status;
            // A non-numeric Status leaves cardStatus at -1 but still returns true, because the
            // command itself reported success.
            if (Int32.TryParse(upcGetNodes[0].Attributes["Status"].Value, out status))
            {
                cardStatus = status;
            }
            return true;
        }

        /// <summary>
        /// Performs the same checks as GetUpcStatusIntern up to the StatusCode, for update replies
        /// that carry no status value.
        /// </summary>
        private static bool HasStatusOk(string resp)
        {
            XmlDocument xmlDocReturned = new XmlDocument();
            xmlDocReturned.XmlResolver = null;
            xmlDocReturned.LoadXml(resp);

            XmlNodeList sidNodes = xmlDocReturned.GetElementsByTagName("SID");
            if (sidNodes == null || sidNodes.Count <= 0)
            {
                return (false); //invalid response
            }
            string sid = sidNodes[0].InnerText;            

            XmlNodeList statusNodes = xmlDocReturned.GetElementsByTagName("Status");
            if (statusNodes == null || statusNodes.Count <= 0)
            {
                ATrust.Logging.Log.Error(sid, "Error parsing XML, getting Status Node failed");
                return false;
            }
            string statusCode = statusNodes[0].Attributes["StatusCode"].Value;
            if (statusCode != "0")
            {
                ATrust.Logging.Log.Error(sid, "Error executing Karma command, StatusCode is " + statusCode);
                return false;
            }
            return true;
        }

        private static string BuildGetUpcStatusRequest(string extCardNumber)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);

            // Request shape: Karamel > Karamel-Request > Header (requestor, version 1, local-time
            // timestamp without zone) plus a UPC-Get element. ExtCardNr is omitted when the card
            // number is null.
            XmlElement root = xmlDoc.CreateElement("Karamel");
            //create anonymous request
            XmlElement requ = xmlDoc.CreateElement("Karamel-Request");

            //Header
            XmlElement header = xmlDoc.CreateElement("Header");
            header.SetAttribute("Requestor", "Examplecorp");
            header.SetAttribute("Version", "1");
            header.SetAttribute("Timestamp", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss"));
            requ.AppendChild(header);
            XmlElement upcElement = xmlDoc.CreateElement("UPC-Get");
            if (extCardNumber != null)
            {
                upcElement.SetAttribute("ExtCardNr", extCardNumber);
            }
            requ.AppendChild(upcElement);
            root.AppendChild(requ);

            xmlDoc.AppendChild(root);
            return xmlDoc.InnerXml;
        }

        /// <summary>
        /// Uses the same envelope as BuildGetUpcStatusRequest, but with a UPC-Update element
        /// carrying the new status number.
        /// </summary>
        private static string BuildUpdateUpcStatusRequest(string extCardNumber, int status)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);

            XmlElement root = xmlDoc.CreateElement("Karamel");
            //create anonymous request
            XmlElement requ = xmlDoc.CreateElement("Karamel-Request");

            //Header
            XmlElement header = xmlDoc.CreateElement("Header");
            header.SetAttribute("Requestor", "Examplecorp");
            header.SetAttribute("Version", "1");
            header.SetAttribute("Timestamp", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss"));
            requ.AppendChild(header);
            XmlElement upcElement = xmlDoc.CreateElement("UPC-Update");
            if (extCardNumber != null)
            {
                upcElement.SetAttribute("ExtCardNr", extCardNumber);
            }
            upcElement.SetAttribute("Status", status.ToString());
            requ.AppendChild(upcElement);
            root.AppendChild(requ);

            xmlDoc.AppendChild(root);
            return xmlDoc.InnerXml;
        }

        private static byte[] SignRequest(X509Certificate2 signer, string request)
        {
            byte[] signedCms = null;
            try
            {
                // detached=false embeds the UTF-8 request inside the SignedData, so the server
                // receives the content and the signature in one message.
                SignedCms cms = new SignedCms(new ContentInfo(Encoding.UTF8.GetBytes(request)), false);
                CmsSigner signerInfo = new CmsSigner(signer);                    
                // Signing needs the certificate's private key. Any failure is logged and null is
                // returned, which WorkOnRequestREST then sends as an empty body.
                cms.ComputeSignature(signerInfo);
                signedCms = cms.Encode();
            }
            catch (Exception e)
            {
                Log.Error("signRequest failed: " + e.StackTrace);
            }
            return signedCms;
        }

        private static byte[] WorkOnRequestREST(byte[] request, string serverURL)
        {
            byte[] respCMSBuffer = null;
            Stream stream = null;
            HttpWebResponse response = null;
            try
            {
                //Connect to Karamel server
                WebRequest webRequest = WebRequest.Create(serverURL);
                // Sends the process's default Windows credentials in case the server asks for
                // integrated authentication.
                webRequest.Credentials = CredentialCache.DefaultCredentials;
                webRequest.Method = "POST";
                webRequest.ContentType = "application/json";
                if (request != null)
                {
                    using (Stream requestStream = webRequest.GetRequestStream())
                    {
                        requestStream.Write(request, 0, request.Length);
                    }
                }
                else
                {
                    webRequest.ContentLength = 0;
                }
                // GetResponse throws WebException for error HTTP statuses as well as for
                // connection failures; both are logged and give null.
                response = (HttpWebResponse)webRequest.GetResponse();
                //Get response stream
                stream = response.GetResponseStream();
                using (var ms = new MemoryStream())
                {
                    // The whole body is buffered so the caller gets a byte array that does not
                    // depend on the response stream.
                    stream.CopyTo(ms);
                    respCMSBuffer = ms.ToArray();
                }
                                
            }
            catch (Exception exc)
            {
                ATrust.Logging.Log.Error("Connection exception, Server Url: " + serverURL + ", Exception: " + exc.Message);
            }
            // Cleanup runs after the catch, so the stream and response are released on success and
            // failure alike.
            if (stream != null)
            {
                stream.Close();
                stream.Dispose();
            }
            if (response != null)
            {
                response.Close();
                response.Dispose();
            }
            return respCMSBuffer;
        }
    }
}

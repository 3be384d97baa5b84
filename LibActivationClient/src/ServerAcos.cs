/*
 * Drives the ACOS activation sequence against a base URI fixed in the constructor, with one POST
 * per step under Session/{sessionid}/acos/. Each step reads the inherited sessionid, so
 * CreateSession has to have succeeded first; the class itself enforces no order between the steps.
 * Acos0, Acos20, Acos30 and Acos40 judge success by the HTTP status alone. Acos10, IssueCerts and
 * AcosDone also parse the body and require result 0.
 */
using Newtonsoft.Json;
using RegistrierkasseChip.DataClasses;
using System.Net.Http;

namespace LibActivationClient
{
    /// <summary>
    /// Internal variant whose service address is fixed rather than passed in.
    /// </summary>
    internal class ServerAcos : Server
    {

        public ServerAcos()
        {
            // Ends in a slash because every step path is appended directly.
            baseurl = "https://www.a-trust.at/RegistrierkasseChip/v1/";
            LogMessage("BaseUrl: " + baseurl);
        }

        // acos step 0
        public bool Acos0(string PK_ICC_AUTH_CV_Cert, string RND_ICC, string AUTH_ICC, string RND_IFD, string ID_IFD,
            out string PK_CGA_AUTH, out string AUTH_IFD, out string MAC_RB, out string MAC_CP )
        {
            // C# requires all out parameters to be assigned before any return, including the early
            // failure return.
            PK_CGA_AUTH = null;
            AUTH_IFD = null;
            MAC_RB = null;
            MAC_CP = null;
            string uri = baseurl + "Session/" + UrlEncode(sessionid) + "/acos/step0";

            var request = new Acos0_Request
            {
                PK_ICC_AUTH_CV_Cert = PK_ICC_AUTH_CV_Cert,
                RND_ICC = RND_ICC,
                AUTH_ICC = AUTH_ICC,
                RND_IFD = RND_IFD,
                ID_IFD = ID_IFD,
            };

            // The request object is serialized to JSON and posted to step0.
            HttpResponse httpResult = SerializeAndExecute(uri, request);
            int scode = httpResult.GetIntStatusCode();
            // Success depends only on status 200. The reply body is not checked for a result
            // field.
            if (200 != scode)
            {
                LogError("error in webcall Acos0 invalid statuscode=" + scode);
                return false;
            }

            string resp = httpResult.GetStringData();

            LogMessage("Acos0 OK");
            return true;
        }

        // acos 10
        public bool Acos10(string RESPONSE_RB, string RESPONSE_CP )
        {
            string uri = baseurl + "Session/" + UrlEncode(sessionid) + "/acos/step10";

            // The serialized body here is the JSON literal null. Success still requires status 200
            // and a parsed result of 0.
            HttpResponse httpResult = SerializeAndExecute(uri, null);
            return HasResultObjectWithStatus0(httpResult);
        }

        public bool IssueCerts()
        {
            string uri = baseurl + "Session/" + UrlEncode(sessionid) + "/acos/issue";
            // A bodyless POST. Its outcome depends on the parsed result field being 0.
            HttpResponse resp = ExecutePlainPost(uri);
            return HasResultObjectWithStatus0(resp);
        }


        // acos step20
        public bool Acos20(out string sig_cert_apdu, out string sig_cert_resp, out string sig_pin_puk_apdu, out string sig_pin_puk_resp)
        {
            // The outs are set to null first, so callers get null on the failure path.
            sig_cert_apdu = null;
            sig_cert_resp = null;
            sig_pin_puk_apdu = null;
            sig_pin_puk_resp = null;
            string uri = baseurl + "Session/" + UrlEncode(sessionid) + "/acos/step20";
            // A bodyless POST. As in step0, success is decided by the status code alone.
            HttpResponse httpResult = ExecutePlainPost(uri);

            int scode = httpResult.GetIntStatusCode();
            if (200 != scode)
            {
                LogError("error in webcall Acos 20 invalid statuscode=" + scode);
                return false;
            }
            string resp = httpResult.GetStringData();

            return true;
        }


        // acos 30
        public bool Acos30(string vk,  string RND_ICC, out string AUTH_IFD )
        {
            AUTH_IFD = null;
            string uri = baseurl + "Session/" + UrlEncode(sessionid) + "/acos/step30";

            // Posts an empty string as the JSON body. The AcosId variant sends "{ }" in the same
            // position.
            HttpResponse httpResult = ExecuteJson(uri, "");
            int scode = httpResult.GetIntStatusCode();
            if (200 != scode)
            {
                LogError("error in webcall Acos 30 invalid statuscode=" + scode);
                return false;
            }
            string resp = httpResult.GetStringData();

            return true;
        }

        // acos 40
        public bool Acos40(string AUTH_ICC_DEC, out string dec_cert_apdu, out string dec_cert_resp, out string dec_data_apdu, out string dec_data_resp, out string dec_pin_puk_apdu, out string dec_pin_puk_resp, out string dec_infobox_apdu, out string dec_infobox_resp)
        {
            dec_cert_apdu = null;
            dec_cert_resp = null;
            dec_data_apdu = null;
            dec_data_resp = null;
            dec_pin_puk_apdu = null;
            dec_pin_puk_resp = null;
            dec_infobox_apdu = null;
            dec_infobox_resp = null;
            string uri = baseurl + "Session/" + UrlEncode(sessionid) + "/acos/step40";

            // Same empty-body pattern as step30, with success decided by status 200 alone.
            HttpResponse httpResult = ExecuteJson(uri, "");
            int scode = httpResult.GetIntStatusCode();
            if (200 != scode)
            {
                LogError("error in webcall Acos 40 invalid statuscode=" + scode);
                return false;
            }
            string resp = httpResult.GetStringData();

            return true;
        }


        // Finish client session
        public bool AcosDone()
        {
            string uri = baseurl + "Session/" + UrlEncode(sessionid) + "/acos/done";
            // Closes the ACOS sequence on the server. Unlike DeleteSession, it requires result 0
            // in the reply.
            HttpResponse resp = ExecutePlainPost(uri);

            return HasResultObjectWithStatus0(resp);
        }

    }

}

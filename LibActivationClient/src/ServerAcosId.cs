/*
 * Runs the AcosId activation sequence, posting each step to Session/{sessionid}/AcosId/ under a
 * base URI supplied by the caller. Steps that send card data serialize a request object. Steps
 * that only fetch data post the literal body "{ }", and issue and done send a bodyless POST. Every
 * step goes through ParseAndErrorCheck, so success means status 200, a parsable body and result 0,
 * and out values are copied from the typed response only in that case. The code enforces no order
 * between the steps; each one needs only sessionid to be set.
 */
using Newtonsoft.Json;
using RegistrierkasseChip.DataClasses;
using System.Net.Http;

namespace LibActivationClient
{
    /// <summary>
    /// Variant whose base address comes from the caller, unlike ServerAcos.
    /// </summary>
    internal class ServerAcosId : Server
    {

        public ServerAcosId(string url)
        {
            // Stored as given. Step paths are appended without a separator, so the caller must
            // supply the trailing slash.
            baseurl = url;
            LogMessage("BaseUrl: " + baseurl);
        }

        public bool Step0(string ef_version,  string C_X509_CH_DS, string C_X509_CA_CS, string rndicc, string RND_IFD, out string authIfd )
        {
            // Stays null unless the step succeeds.
            authIfd = null;
            string uri = baseurl + "Session/" + UrlEncode(sessionid) + "/AcosId/step0";

            // The rndicc argument is sent as RND_ICC, next to the card certificates and the
            // terminal random RND_IFD.
            var request = new AcosId0_Request
            {
                EF_Version = ef_version,
                C_X509_CH_DS = C_X509_CH_DS,
                C_X509_CA_CS = C_X509_CA_CS,
                RND_ICC = rndicc,
                RND_IFD = RND_IFD
            };

            HttpResponse httpResult = SerializeAndExecute(uri, request);
            // AcosId0_Response satisfies the constraint of ParseAndErrorCheck, so a non-zero
            // result also counts as failure.
            bool success = ParseAndErrorCheck(httpResult, out AcosId0_Response response);
            if (success)
            {
                // Read only on success, because the response object can be non-null even when the
                // check fails.
                authIfd = response.AUTH_IFD;
            }
            return success;
        }

        public bool Step10( string AuthIcc, out string MacRequest )
        {
            MacRequest = null;
            string uri = baseurl + "Session/" + UrlEncode(sessionid) + "/AcosId/step10";

            var request = new AcosId10_Request
            {
                AuthIcc = AuthIcc,
            };

            HttpResponse httpResult = SerializeAndExecute(uri, request);
            // MacRequest is copied only when status, parsing and result all check out.
            bool success = ParseAndErrorCheck(httpResult, out AcosId10_Response response);
            if (success)
            {
                MacRequest = response.MacRequest;
            }
            return success;
        }

        public bool Step20( string SMPuKSS )
        {
            string uri = baseurl + "Session/" + UrlEncode(sessionid) + "/AcosId/step20";

            var request = new AcosId20_Request
            {
                SMPuKSS = SMPuKSS,
            };

            HttpResponse httpResult = SerializeAndExecute(uri, request);
            // Step20 returns only success; no data is handed back to the caller.
            return HasResultObjectWithStatus0(httpResult);
        }

        public bool IssueCertsAcosId()
        {
            string uri = baseurl + "Session/" + UrlEncode(sessionid) + "/AcosId/issue";
            // A bodyless POST, judged by result 0 like the other steps.
            HttpResponse resp = ExecutePlainPost(uri);
            return HasResultObjectWithStatus0(resp);
        }

        public bool Step30(
            out string sig_cert_apdu, out string sig_cert_resp, out string sig_set_tpin_apdu, out string sig_set_tpin_resp, out string sig_puk)
        {
            // On failure all five outs, including sig_puk, stay null.
            sig_cert_apdu = null;
            sig_cert_resp = null;
            sig_set_tpin_apdu = null;
            sig_set_tpin_resp = null;
            sig_puk = null;
            string uri = baseurl + "Session/" + UrlEncode(sessionid) + "/AcosId/step30";

            // Sends an empty JSON object as the body because this step has no input fields.
            HttpResponse httpResult = ExecuteJson(uri, "{ }");
            bool success = ParseAndErrorCheck(httpResult, out AcosId30_Response response);
            if (success)
            {
                sig_cert_apdu = response.sig_cert_apdu;
                sig_cert_resp = response.sig_cert_resp;
                sig_set_tpin_apdu = response.sig_set_tpin_apdu;
                sig_set_tpin_resp = response.sig_set_tpin_resp;
                sig_puk = response.sig_puk;
            }
            return success;
        }

        public bool Step40(string C_X509_CH_AUT, string C_X509_CA_CS, string rndicc, string RND_IFD, out string AUTH_IFD )
        {
            // Stays null on failure, the same as in Step0.
            AUTH_IFD = null;
            string uri = baseurl + "Session/" + UrlEncode(sessionid) + "/AcosId/step40";

            var request = new AcosId40_Request
            {
                C_X509_CH_AUT = C_X509_CH_AUT,
                C_X509_CA_CS = C_X509_CA_CS,
                RND_ICC = rndicc,
                RND_IFD = RND_IFD,
            };

            // Sends the same field layout as Step0, but with C_X509_CH_AUT in place of the EF
            // version and C_X509_CH_DS certificate.
            HttpResponse httpResult = SerializeAndExecute(uri, request);
            bool success = ParseAndErrorCheck(httpResult, out AcosId40_Response response);
            if (success)
            {
                AUTH_IFD = response.AUTH_IFD;
            }
            return success;
        }


        public bool Step50( string AuthIcc )
        {
            string uri = baseurl + "Session/" + UrlEncode(sessionid) + "/AcosId/step50";

            var request = new AcosId50_Request
            {
                AuthIcc = AuthIcc,
            };

            HttpResponse httpResult = SerializeAndExecute(uri, request);
            // Step50 only reports success or failure.
            return HasResultObjectWithStatus0(httpResult);
        }

        public bool Step60(out string enc_cert_apdu, out string enc_cert_resp, out string enc_key_apdu, out string enc_key_resp )
        {
            // From this step on, the out defaults are empty strings rather than null, so a failure
            // here gives "" instead of null.
            enc_cert_apdu = "";
            enc_cert_resp = "";
            enc_key_apdu = "";
            enc_key_resp = "";
            string uri = baseurl + "Session/" + UrlEncode(sessionid) + "/AcosId/step60";

            // Same "{ }" body as Step30. The four values are copied only after a successful check.
            HttpResponse httpResult = ExecuteJson(uri, "{ }");
            bool success = ParseAndErrorCheck(httpResult, out AcosId60_Response response);
            if (success)
            {
                enc_cert_apdu = response.enc_cert_apdu;
                enc_cert_resp = response.enc_cert_resp;
                enc_key_apdu = response.enc_key_apdu;
                enc_key_resp = response.enc_key_resp;
            }
            return success;
        }


        public bool Step70( string rndicc, string RND_IFD, out string AUTH_IFD )
        {
            // Defaults to an empty string on failure.
            AUTH_IFD = "";
            string uri = baseurl + "Session/" + UrlEncode(sessionid) + "/AcosId/step70";

            var request = new AcosId70_Request
            {
                RND_ICC = rndicc,
                RND_IFD = RND_IFD,
            };

            // Only the two random values are sent, with no certificates, unlike Step0 and Step40.
            HttpResponse httpResult = SerializeAndExecute(uri, request);

            bool success = ParseAndErrorCheck(httpResult, out AcosId70_Response response);
            if (success)
            {
                AUTH_IFD = response.AUTH_IFD;
            }
            return success;
        }

        public bool Step80( string AuthIcc, out string persdata )
        {
            // Defaults to an empty string when the call fails.
            persdata = "";
            string uri = baseurl + "Session/" + UrlEncode(sessionid) + "/AcosId/step80";

            var request = new AcosId80_Request
            {
                AuthIcc = AuthIcc,
            };

            HttpResponse httpResult = SerializeAndExecute(uri, request);

            bool success = ParseAndErrorCheck(httpResult, out AcosId80_Response response);
            if (success)
            {
                // The PersData field of the response is returned to the caller as persdata.
                persdata = response.PersData;
            }
            return success;
        }

        public bool Step90(out string card_set_pin, out string card_set_puk )
        {
            // Both outs stay empty strings unless the check below succeeds.
            card_set_pin = "";
            card_set_puk = "";
            string uri = baseurl + "Session/" + UrlEncode(sessionid) + "/AcosId/step90";

            // Fetch-only step with an empty object body, the same pattern as Step30 and Step60.
            HttpResponse httpResult = ExecuteJson(uri, "{ }");
            bool success = ParseAndErrorCheck(httpResult, out AcosId90_Response response);
            if (success)
            {
                card_set_pin = response.card_set_pin;
                card_set_puk = response.card_set_puk;
            }
            return success;
        }

        public bool Done()
        {
            LogMessage("AcosIdDone start");
            string uri = baseurl + "Session/" + UrlEncode(sessionid) + "/AcosId/done";
            // A bodyless POST that closes the AcosId sequence. Success requires result 0.
            HttpResponse resp = ExecutePlainPost(uri);

            return HasResultObjectWithStatus0(resp);
        }
    }

}

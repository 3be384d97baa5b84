/*
 * Implements the client side of a JSON-over-HTTP session protocol. CreateSession obtains a session
 * id, keeps it in sessionid and splices it into the URI of later calls; DeleteSession ends the
 * session. Each request is built from baseurl, which derived classes set, is serialized with
 * Newtonsoft.Json and is sent through a new RestClient. Most replies pass through
 * ParseAndErrorCheck, which counts a call as successful only when the status is 200, the body
 * deserializes and its result field is 0.
 */
using Newtonsoft.Json;
using RegistrierkasseChip.DataClasses;
using System.Net.Http;

namespace LibActivationClient
{
    /// <summary>
    /// Base class for the protocol variants: it holds the shared URL and session state plus the
    /// HTTP and parsing helpers, and logs through Loggable.
    /// </summary>
    public class Server : Loggable
    {
        /// <summary>
        /// Root URI. Paths such as "Session" are appended with no separator, so it has to end in a
        /// slash.
        /// </summary>
        internal string baseurl;
        /// <summary>
        /// Null until CreateSession succeeds. A failed CreateSession leaves the previous value
        /// unchanged.
        /// </summary>
        internal string sessionid;

        // creates a session
        public bool CreateSession()
        {
            // The POST has no request body. The session id comes only from the parsed reply.
            HttpResponse httpResult = ExecutePlainPost(baseurl + "Session");
            // Only when the status is 200 and result is 0 is sessionid replaced. On any failure
            // the old id stays in place.
            bool res = ParseAndErrorCheck(httpResult, out CreateSession_Response response);
            if (res)
            {
                sessionid = response.sessionid;
                LogDebug("Created session " + sessionid);
            }
            return res;
        }


        // deletes session
        public bool DeleteSession()
        {
            string uri = baseurl + "Session/" + UrlEncode(sessionid);
            HttpResponse httpResult = ExecutePlainDelete(uri);
            int scode = httpResult.GetIntStatusCode();
            // Only the status code is checked and the body is not parsed. sessionid is also not
            // cleared, so later calls still use the deleted id.
            if (200 != scode)
            {
                LogError("error in webcall delete session invalid statuscode=" + scode);
                return false;
            }
            LogMessage("Delete Session OK");
            return true;
        }

        public bool CreateContract(string prefix, string number, string email, string extCardNr, float acosversion)
        {
            string uri = baseurl + "Session/" + UrlEncode(sessionid) + "/Contract";
            var request = new CreateContract_Request
            {
                prefix = prefix,
                number = number,
                email = email,
                extCardNr = extCardNr,
                acosversion = acosversion,
            };

            HttpResponse httpResult = SerializeAndExecute(uri, request);
            // The reply is judged by status 200 and result 0. Any other fields in it are
            // discarded.
            return HasResultObjectWithStatus0(httpResult);
        }

        public bool CreateContract2(string prefix, string number, string email, string extCardNr, string chipType, string chipVersion, out int result)
        {
            // The result stays at -1 unless the server call succeeds, in which case it becomes 0.
            // Callers can therefore read it as a second success flag.
            result = -1;
            string uri = baseurl + "Session/" + UrlEncode(sessionid) + "/Contract2";
            var request = new CreateContract2_Request
            {
                prefix       = prefix,
                number       = number,
                email        = email,
                extCardNr    = extCardNr,
                chipType     = chipType,
                chipVersion  = chipVersion
            };

            HttpResponse httpResult = SerializeAndExecute(uri, request);
            bool ret = HasResultObjectWithStatus0(httpResult);
            if (ret)
            {
                result = 0;
            }
            return ret;
        }

        internal bool HasResultObjectWithStatus0(HttpResponse req)
        {
            // Used when a step only needs to know whether it succeeded; the parsed object is
            // thrown away.
            return ParseAndErrorCheck(req, out IntResult_Response _);
        }

        /// <summary>
        /// The generic constraint guarantees that T has the result field. The out value is null on
        /// a non-200 status or on unparsable JSON. Example: status 500 logs an error, returns false
        /// and leaves response null.
        /// </summary>
        internal bool ParseAndErrorCheck<T>(HttpResponse restresponse, out T response) where T : IntResult_Response
        {
            bool ret = false;
            response = null;

            int scode = restresponse.GetIntStatusCode();

            if (200 != scode)
            {
                LogError("error in webcall, invalid statuscode=" + scode);
            }
            else
            {
                string resp_data = restresponse.GetStringData();
                // A body of "null" or an empty body deserializes to null and is caught below.
                response = JsonConvert.DeserializeObject<T>(resp_data);
                if (null == response)
                {
                    LogError("error parsing json");
                }
                else if (0 != response.result)
                {
                    // A reply such as {"result":3} lands here. The response keeps the parsed
                    // object but the method returns false, so callers must check the return value
                    // before they read any fields.
                    LogError("error bad response status " + response.result);
                }
                else
                {
                    ret = true;
                }
            }
            return ret;
        }


        internal HttpResponse ExecutePlainPost(string uri)
        {
            // A new client is created for each call; no connection state is shared between steps.
            RestClient restClient = new RestClient(uri);
            return restClient.Post("","");
        }
        internal HttpResponse ExecutePlainDelete(string uri)
        {
            RestClient restClient = new RestClient(uri);
            return restClient.Delete("");
        }
        internal HttpResponse SerializeAndExecute(string uri, object toSerialize )
        {
            // Passing null serializes to the JSON literal null, which is then posted as the body.
            string json = JsonConvert.SerializeObject(toSerialize);
            return ExecuteJson(uri, json);
        }
        internal HttpResponse ExecuteJson( string uri, string jsonString )
        {
            RestClient restClient = new RestClient(uri);
            return restClient.Post("", jsonString);
        }

        internal string UrlEncode( string s )
        {
            // Returns s as it is, so the session id goes into the path exactly as received.
            return s;
        }

    }
}

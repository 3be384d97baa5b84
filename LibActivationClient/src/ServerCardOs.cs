/*
 * Wraps each CardOS activation step as one HTTP call on the current server session. Every URL is
 * baseurl + "Session/" + the encoded session id + "/cardos/" + the step name, so IssueCardOS calls
 * CreateSession before any of these. Steps with input serialize a request object, while steps 30,
 * 60 and 90 post an empty JSON object. Each answer goes through ParseAndErrorCheck or
 * HasResultObjectWithStatus0, and the method returns false when that check fails.
 */
using System.Net.Http;
using ATrust.Logging;
using RegistrierkasseChip.DataClasses;

namespace LibActivationClient
{
	/// <summary>
	/// Server class for cardos specific server commands.
	/// \ingroup grp_activation_client
	/// </summary>
	/// 
	internal class ServerCardOs : Server
	{
		public ServerCardOs(string url)
		{
			// Used unchanged as the start of every step URL, so it must end with a slash. For
			// example, a base ending in "v1/" yields "v1/Session/{id}/cardos/step0".
			baseurl = url;
			LogMessage("BaseUrl: " + baseurl);
		}

		public bool Cardos0(string ef_version, string C_X509_CH_DS, string  C_X509_CA_CS, string rndicc, string RND_IFD, out string authIfd)
		{
			// Set first so the out value is defined even when the call fails.
			authIfd = null;

			string url = baseurl + @"Session/" + UrlEncode(sessionid) + "/cardos/step0";
			Cardos0_Request request = new Cardos0_Request();
			request.EF_Version = ef_version;
			request.C_X509_CH_DS = C_X509_CH_DS;
			request.C_X509_CA_CS = C_X509_CA_CS;
			request.RND_ICC = rndicc;
			request.RND_IFD = RND_IFD;

			HttpResponse hr = SerializeAndExecute(url, request);
			Cardos0_Response response;
			if (ParseAndErrorCheck<Cardos0_Response>(hr, out response))
			{
				authIfd = response.AUTH_IFD;
				return true;
			}

			return false;
		}

		public bool Cardos10(string AuthIcc, out string MacRequest)
		{
			MacRequest = null;

			string url = baseurl + @"Session/" + UrlEncode(sessionid) + "/cardos/step10";
			Cardos10_Request request = new Cardos10_Request();
			request.AuthIcc = AuthIcc;

			HttpResponse hr = SerializeAndExecute(url, request);
			Cardos10_Response response;
			if (ParseAndErrorCheck<Cardos10_Response>(hr, out response))
			{
				MacRequest = response.MacRequest;
				return true;
			}

			return false;
		}


		public bool Cardos20(string SMPuKSS)
		{
			string url = baseurl + @"Session/" + UrlEncode(sessionid) + "/cardos/step20";
			Cardos20_Request request = new Cardos20_Request();
			request.SMPuKSS = SMPuKSS;

			HttpResponse hr = SerializeAndExecute(url, request);
			// Step 20 returns no data, so success depends only on the status of the result object.
			return HasResultObjectWithStatus0(hr);
		}

		public bool IssueCertsCardos()
		{
			string url = baseurl + @"Session/" + UrlEncode(sessionid) + "/cardos/issue";
			// Issue and done carry no request body, so they use a plain POST.
			HttpResponse hr = ExecutePlainPost(url);
			return HasResultObjectWithStatus0(hr);
		}

		public bool Cardos30(out string sig_cert_apdu, out string sig_cert_resp, out string sig_set_tpin_apdu, out string sig_set_tpin_resp, out string sig_puk)
		{
			sig_cert_apdu = null;
			sig_cert_resp = null;
			sig_set_tpin_apdu = null;
			sig_set_tpin_resp = null;
			sig_puk = null;


			string url = baseurl + @"Session/" + UrlEncode(sessionid) + "/cardos/step30";
			// Step 30 needs no input beyond the session, so an empty JSON object is posted.
			HttpResponse hr = ExecuteJson(url, "{ }");
			Cardos30_Response response;
			if (ParseAndErrorCheck<Cardos30_Response>(hr, out response))
			{
				sig_cert_apdu = response.sig_cert_apdu;
				sig_cert_resp = response.sig_cert_resp;
				sig_set_tpin_apdu = response.sig_set_tpin_apdu;
				sig_set_tpin_resp = response.sig_set_tpin_resp;
				// sig_puk is passed back so the caller can keep it for the final PIN/PUK step.
				sig_puk = response.sig_puk;
				return true;
			}

			return false;
		}

		public bool Cardos40(string C_X509_CH_AUT, string  C_X509_CA_CS, string rndicc, string RND_IFD, out string AUTH_IFD)
		{
			AUTH_IFD = null;

			string url = baseurl + @"Session/" + UrlEncode(sessionid) + "/cardos/step40";
			Cardos40_Request request = new Cardos40_Request();
			request.C_X509_CH_AUT = C_X509_CH_AUT;
			request.C_X509_CA_CS = C_X509_CA_CS;
			request.RND_ICC = rndicc;
			request.RND_IFD = RND_IFD;

			HttpResponse hr = SerializeAndExecute(url, request);
			Cardos40_Response response;
			if (ParseAndErrorCheck<Cardos40_Response>(hr, out response))
			{
				AUTH_IFD = response.AUTH_IFD;
				return true;
			}

			return false;
		}

		public bool Cardos50(string AuthIcc)
		{
			string url = baseurl + @"Session/" + UrlEncode(sessionid) + "/cardos/step50";
			Cardos50_Request request = new Cardos50_Request();
			request.AuthIcc = AuthIcc;

			HttpResponse hr = SerializeAndExecute(url, request);
			return HasResultObjectWithStatus0(hr);
		}

		public bool Cardos60(out string enc_cert_apdu, out string enc_cert_resp, out string enc_key_apdu, out string enc_key_resp)
		{
			// Unlike steps 0 to 40, these outs start as empty strings rather than null, so a
			// failed call leaves "" behind.
			enc_cert_apdu = "";
			enc_cert_resp = "";
			enc_key_apdu = "";
			enc_key_resp = "";

			string url = baseurl + @"Session/" + UrlEncode(sessionid) + "/cardos/step60";
			HttpResponse hr = ExecuteJson(url, "{ }");
			Cardos60_Response response;
			if (ParseAndErrorCheck<Cardos60_Response>(hr, out response))
			{
				enc_cert_apdu = response.enc_cert_apdu;
				enc_cert_resp = response.enc_cert_resp;
				enc_key_apdu = response.enc_key_apdu;
				enc_key_resp = response.enc_key_resp;
				return true;
			}

			return false;
		}

		public bool Cardos70(string rndicc, string RND_IFD, out string AUTH_IFD)
		{
			AUTH_IFD = "";

			string url = baseurl + @"Session/" + UrlEncode(sessionid) + "/cardos/step70";
			Cardos70_Request request = new Cardos70_Request();
			request.RND_ICC = rndicc;
			request.RND_IFD = RND_IFD;

			HttpResponse hr = SerializeAndExecute(url, request);
			Cardos70_Response response;
			if (ParseAndErrorCheck<Cardos70_Response>(hr, out response))
			{
				AUTH_IFD = response.AUTH_IFD;
				return true;
			}

			return false;
		}

		public bool Cardos80(string AuthIcc, out string persdata)
		{
			persdata = "";

			string url = baseurl + @"Session/" + UrlEncode(sessionid) + "/cardos/step80";
			Cardos80_Request request = new Cardos80_Request();
			request.AuthIcc = AuthIcc;

			HttpResponse hr = SerializeAndExecute(url, request);
			Cardos80_Response response;
			if (ParseAndErrorCheck<Cardos80_Response>(hr, out response))
			{
				// The caller writes this personalization data to the card before asking for step
				// 90.
				persdata = response.PersData;
				return true;
			}

			return false;
		}

		public bool Cardos90(out string card_set_pin, out string card_set_puk)
		{
			card_set_pin = "";
			card_set_puk = "";

			string url = baseurl + @"Session/" + UrlEncode(sessionid) + "/cardos/step90";
			HttpResponse hr = ExecuteJson(url, "{ }");
			Cardos90_Response response;
			if (ParseAndErrorCheck<Cardos90_Response>(hr, out response))
			{
				card_set_pin = response.card_set_pin;
				card_set_puk = response.card_set_puk;
				return true;
			}

			return false;
		}

		/// <summary>
		/// Last call of the activation; IssueCardOS only sends it after the card's signature
		/// PIN/PUK was set.
		/// </summary>
		public bool CardosDone()
		{
			LogMessage("CardosDone start");
			string url = baseurl + @"Session/" + UrlEncode(sessionid) + "/cardos/done";
			HttpResponse hr = ExecutePlainPost(url);
			return HasResultObjectWithStatus0(hr);
		}
	}
}

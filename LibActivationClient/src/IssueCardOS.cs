/*
 * Runs the same activation chain as the AcosId flow, specialised for CardOS cards. The chain inits
 * the card, opens a session, sends a contract with the chip id, runs a handshake between card and
 * server, and has certificates issued. It then writes signature, encryption and master-file data
 * and closes the activation. A shared ok flag skips every step after the first failure while
 * progress still climbs to 100. The card is disconnected before MyRunCardOS returns, and the
 * sig_puk field carries a value from the signature step to the final step.
 */
using ATrust.Logging;

namespace LibActivationClient
{
	/// <summary>
	/// Manages the life cycle of the CardOS cards
	/// \ingroup grp_activation_client
	/// </summary>
	public class IssueCardOS : Loggable
	{
		private readonly string readerName;
		private readonly string prefix;
		private readonly string number;
		private readonly string email;
		private readonly string url;
		private readonly IProgressReporter progressReporter;

		private CardOsCard m_card;
		private ServerCardOs m_server;
		/// <summary>
		/// Filled through the out parameter of Cardos30 in WriteSigCardos and read by
		/// EndActivationCardos, so the signature step must run before the final step.
		/// </summary>
		private string sig_puk;

		/// <summary>
		/// Set to 3, 4 or 100 by the session and contract steps; MyRunCardOS returns only the ok
		/// flag, not this code.
		/// </summary>
		private int m_errCode;

		public IssueCardOS(string readerName, string url, string prefix, string number, string email, IProgressReporter progressReporter)
		{
			this.readerName = readerName;
			this.url = url;
			this.prefix = prefix;
			this.number = number;
			this.email = email;
			this.progressReporter = progressReporter;

		}

		/// <summary>
		/// Returns true only when every step succeeded, without the numeric code the AcosId flow
		/// returns.
		/// </summary>
		public bool MyRunCardOS()
		{
			LogMessage("Issue CardOS card");

			m_card = new CardOsCard();
			m_server = new ServerCardOs(url);

			bool ok = true;

			if(ok)
			{
				LogMessage("*** Begin card init ***");
				if(!m_card.InitCardOS(readerName))
				{
					LogError("error init card object");
					ok = false;
				}
				LogMessage("*** End card init ***");
			}

			progressReporter.setProgress(20);

			if(ok)
			{
				LogMessage("*** Begin server createsession ***");
				if (!m_server.CreateSession())
				{
					m_errCode = 3;
					LogError("error create session on server");
					ok = false;
				}
				LogMessage("*** End server createsession ***");
			}

			progressReporter.setProgress(30);

			if(ok)
			{
				LogMessage("*** Begin server createcontract ***");
				string chipId = m_card.GetChipId();
				int count;
				// The literals "CARDOS" and "5.3" are sent with the chip id. On failure, count 100
				// gives code 100 and any other value gives 4.
				if (!m_server.CreateContract2(prefix, number, email, chipId, "CARDOS", "5.3", out count))
				{
					if (100 == count)
					{
						m_errCode = 100;
					}
					else
					{
						m_errCode = 4;
					}
					LogError("error create contract on server");
					ok = false;
				}
				LogMessage("*** End server createcontract ***");
			}

			progressReporter.setProgress(40);

			if(ok)
			{
				LogMessage("*** Begin read public keys ***");
				ok = CardosReadPubKey();
				LogMessage("*** End read public keys ***");
			}

			progressReporter.setProgress(50);

			if(ok)
			{
				LogMessage("*** Begin issue certs ***");
				if(!m_server.IssueCertsCardos())
				{
					LogError("error issue certificates");
					ok = false;
				}
				LogMessage("*** End issue certs***");
			}

			progressReporter.setProgress(60);

			if(ok)
			{
				LogMessage("*** Begin write sig***");
				ok = WriteSigCardos();
				LogMessage("*** End write sig***");
			}

			progressReporter.setProgress(70);

			if(ok)
			{
				LogMessage("*** Begin write enc***");
				ok = WriteEncCardos();
				LogMessage("*** End write enc***");
			}

			progressReporter.setProgress(80);

			if(ok)
			{
				LogMessage("*** Begin write mf***");
				ok = WriteMfCardos();
				LogMessage("*** End write mf***");
			}

			progressReporter.setProgress(90);

			if(ok)
			{
				LogMessage("*** Begin end activation ***");
				ok = EndActivationCardos();
				LogMessage("*** End end activation ***");
			}

			progressReporter.setProgress(100);

			// Reached on success and on failure alike, so the reader is released either way unless
			// an exception escapes.
			m_card.DisconnectAndReset();
			return ok;
		}

		/// <summary>
		/// Card and server alternate. The card's Cardos0 yields certificates and random values for
		/// the server's Cardos0, whose authIfd feeds Cardos1. Its authIcc goes to Cardos10, the
		/// macRequest to Cardos2, and the resulting smpukss to Cardos20. The first false return
		/// ends the chain.
		/// </summary>
		private bool CardosReadPubKey()
		{
			if (!m_card.Cardos0(out string ef_version, out string C_X509_CH_DS, out string C_X509_CA_CS, out string rndicc, out string RND_IFD))
			{
				LogError("error cardos0");
				return false;
			}

			if (!m_server.Cardos0(ef_version, C_X509_CH_DS, C_X509_CA_CS, rndicc, RND_IFD, out string authIfd))
			{
				LogError("error cardos0 call server");
				return false;
			}


			if (!m_card.Cardos1(authIfd, out string authIcc))
			{
				LogError("error cardos1");
				return false;
			}

			if (!m_server.Cardos10(authIcc, out string macRequest))
			{
				LogError("error cardos10 call server");
				return false;
			}

			if(!m_card.Cardos2(macRequest, out string smpukss))
			{
				LogError("error cardos2");
				return false;
			}

			if(!m_server.Cardos20(smpukss))
			{
				LogError("error cardos20 call server");
				return false;
			}

			return true;
		}

		private bool WriteSigCardos()
		{
			// sig_puk is written straight into the field, so EndActivationCardos can use it later.
			if(!m_server.Cardos30(out string sig_cert_apdu, out string sig_cert_resp, out string sig_set_tpin_apdu, out string sig_set_tpin_resp, out sig_puk))
			{
				LogError("error cardos30 call server");
				return false;
			}

			if(!m_card.ExecuteApduBlock(sig_cert_apdu, sig_cert_resp, true))
			{
				LogError("error write sig cert");
				return false;
			}

			if(!m_card.WriteTPin(sig_set_tpin_apdu))
			{
				LogError("error write sig tpin");
				return false;
			}

			return true;
		}

		/// <summary>
		/// Repeats the authentication pattern for the encryption data. Cardos40 answers the card's
		/// certificates and random values, and ExternalAuthenticate answers back. Only after
		/// Cardos50 succeeds does Cardos60 return the certificate and key blocks, which are written
		/// in that order.
		/// </summary>
		private bool WriteEncCardos()
		{
			if(!m_card.Cardos4(out string C_X509_CH_AUT, out string C_X509_CA_CS, out string rndicc, out string RND_IFD))
			{
				LogError("error cardos4 call card");
				return false;
			}

			if (!m_server.Cardos40(C_X509_CH_AUT, C_X509_CA_CS, rndicc, RND_IFD, out string authIfd))
			{
				LogError("error acos 40 call server");
				return false;
			}

			if(!m_card.ExternalAuthenticate(authIfd, out string authIcc))
			{
				LogError("error cardos5 call card");
				return false;
			}

			if(!m_server.Cardos50(authIcc))
			{
				LogError("error acos 50 call server");
				return false;
			}

			if (!m_server.Cardos60(out string enc_cert_apdu, out string enc_cert_resp, out string enc_key_apdu, out string enc_key_resp))
			{
				LogError("error acos60 call server");
				return false;
			}

			if(!m_card.ExecuteApduBlock(enc_cert_apdu, enc_cert_resp, true))
			{
				LogError("error write enc cert");
				return false;
			}

			if(!m_card.ExecuteApduBlock(enc_key_apdu, enc_key_resp, true))
			{
				LogError("error write enc key");
				return false;
			}

			return true;
		}

		/// <summary>
		/// Fresh random values from Cardos7 start another authentication. The personalization data
		/// from Cardos80 is written before Cardos90 supplies the PIN and PUK.
		/// </summary>
		private bool WriteMfCardos()
		{
			if(!m_card.Cardos7(out string rndicc, out string RND_IFD))
			{
				LogError("error cardos7 call card");
				return false;
			}

			if(!m_server.Cardos70(rndicc, RND_IFD, out string authIfd))
			{
				LogError("error cardos 70 call server");
				return false;
			}

			if(!m_card.ExternalAuthenticate(authIfd, out string authIcc))
			{
				LogError("error cardos5 call card");
				return false;
			}

			if(!m_server.Cardos80(authIcc, out string persdata))
			{
				LogError("error cardos 80 call server");
				return false;
			}

			if(!m_card.WriteCinCsnCardos(persdata))
			{
				LogError("error WriteCinCsn call card");
				return false;
			}

			if(!m_server.Cardos90(out string card_set_pin, out string card_set_puk))
			{
				LogError("error cardos 90 call server");
				return false;
			}

			if(!m_card.WriteMfPinPukCardos(card_set_pin, card_set_puk))
			{
				LogError("error WriteMfPinPukCardos call card");
				return false;
			}

			return true;
		}

		private bool EndActivationCardos()
		{
			LogMessage("EndActivationCardos:");

			// Uses the PUK saved by WriteSigCardos; this step is skipped unless that step
			// succeeded.
			if(!m_card.SetSigPinPuk(sig_puk))
			{
				LogError("error set sig pin");
				return false;
			}

			if(!m_server.CardosDone())
			{
				LogError("error cardos done call server");
				return false;
			}

			return true;
		}
	}
}

/*
 * Drives the full activation of one AcosId card as a fixed chain of steps that alternate between
 * the card object and a server session. The chain runs as follows: init the card, open a session,
 * register a contract with the chip id, run a challenge handshake, let the server issue
 * certificates, then write signature, encryption and master-file data onto the card and close the
 * activation. Each step runs only while the shared ok flag is still true, so the first failure
 * skips every later step. Progress is still reported up to 100, and the card is disconnected
 * before Run returns its error code.
 */
using ATrust.Logging;

namespace LibActivationClient
{
    /// <summary>
    /// Manages the life cycle of the AcosID cards
    /// \ingroup grp_activation_client
    /// </summary>
    public class IssueAcosID : Loggable
    {
        private readonly string readerName;
        private readonly string prefix;
        private readonly string number;
        private readonly string email;
        private readonly string url;
        /// <summary>
        /// Receives 20 through 100 in steps of ten as Run advances, including the calls made while
        /// steps are being skipped after a failure.
        /// </summary>
        private readonly IProgressReporter progressReporter;

        /// <summary>
        /// Both are created anew at the start of Run, and the private step methods below use them,
        /// so they must only be called from within Run.
        /// </summary>
        private AcosIdCard m_card;
        private ServerAcosId m_server;
        /// <summary>
        /// Result of Run: 0 on success, 3 when the session cannot be created, 100 when contract
        /// creation fails with count 100, 4 for any other contract failure, and -1 for a failure in
        /// any other step.
        /// </summary>
        private int m_errCode;

        public IssueAcosID(string readerName, string url, string prefix, string number, string email, IProgressReporter progressReporter)
        {
            this.readerName = readerName;
            this.url = url;
            this.prefix = prefix;
            this.number = number;
            this.email = email;
            this.progressReporter = progressReporter;
        }

        /// <summary>
        /// Returns a code rather than a bool so the caller can tell session and contract failures
        /// apart from card failures. For example, a failed card init leaves m_errCode at 0, and the
        /// final check turns it into -1.
        /// </summary>
        public int Run()
        {
            LogMessage("Issue Acos ID card");

            m_card = new AcosIdCard();
            m_server = new ServerAcosId(url);

            // ok gates every following block; once it is false, no later card or server call is
            // made, only the progress updates.
            bool ok = true;

            if(ok)
			{
                LogMessage("*** Begin card init ***");
                // A failed init sets no code here; the check near the end of Run maps it to -1.
                if (!m_card.Init(readerName))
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
                if (!m_server.CreateSession()) {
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
				// The chip id read from the card is sent together with the literal card type
				// "ACOSID" and version "0", so the card must be initialised before this step.
				string chipId = m_card.GetChipId();
				int count;
				if (!m_server.CreateContract2(prefix, number, email, chipId, "ACOSID", "0", out count))
				{
					// count is only read when creation fails: exactly 100 maps to code 100, and
					// any other value maps to 4.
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
                // The handshake result is what the following IssueCertsAcosId call builds on in
                // this chain, so the two must stay in this order.
                ok = AcosIdReadPubKey();
                LogMessage("*** End read public keys ***");
            }

            progressReporter.setProgress(50);

            if(ok)
			{
                LogMessage("*** Begin issue certs ***");
                if (!m_server.IssueCertsAcosId())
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
                ok = WriteSigAcosId();
                LogMessage("*** End write sig***");
            }

            progressReporter.setProgress(70);

            if(ok)
			{
                LogMessage("*** Begin write enc***");
                ok = WriteEncAcosId();
                LogMessage("*** End write enc***");
            }

            progressReporter.setProgress(80);

            if(ok)
			{
                LogMessage("*** Begin write mf***");
                ok = WriteMfAcosId();
                LogMessage("*** End write mf***");
            }

            progressReporter.setProgress(90);

            if(ok)
			{
                LogMessage("*** Begin end activation ***");
                ok = EndActivationAcosId();
                LogMessage("*** End end activation ***");
            }

            progressReporter.setProgress(100);

            // Failures after the contract step leave m_errCode at 0, so this turns them into -1
            // while keeping 3, 4 or 100 as set.
            if (!ok && m_errCode == 0)
            {
                m_errCode = -1;
            }
            // Reached after success and after a failed step alike, so the reader is released in
            // both cases as long as no exception escapes.
            m_card.DisconnectAndReset();
            return m_errCode;
        }

        /// <summary>
        /// Three round trips, each handing the previous answer to the other side. The card's
        /// certificates and random values go to Step0, whose authIfd feeds AcosId1. The resulting
        /// authIcc goes to Step10, the returned macRequest to AcosId2, and the card's smpukss to
        /// Step20. The first false return ends the chain.
        /// </summary>
        private bool AcosIdReadPubKey()
        {
            if (!m_card.AcosId0(out string ef_version, out string C_X509_CH_DS, out string C_X509_CA_CS, out string rndicc, out string RND_IFD))
            {
                LogError("error cardos0");
                return false;
            }

            if (!m_server.Step0(ef_version, C_X509_CH_DS, C_X509_CA_CS, rndicc, RND_IFD, out string authIfd))
            {
                LogError("error cardos0 call server");
                return false;
            }


            if (!m_card.AcosId1(authIfd, out string authIcc))
            {
                LogError("error cardos1");
                return false;
            }

            if (!m_server.Step10(authIcc, out string macRequest))
            {
                LogError("error cardos10 call server");
                return false;
            }

            if(!m_card.AcosId2(macRequest, out string smpukss))
            {
                LogError("error cardos2");
                return false;
            }

            if(!m_server.Step20(smpukss))
            {
                LogError("error cardos20 call server");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets the signature certificate APDU block with its response string and a transport PIN
        /// APDU from the server, then plays the certificate block on the card before writing the
        /// transport PIN.
        /// </summary>
        private bool WriteSigAcosId()
        {
            if(!m_server.Step30(out string sig_cert_apdu, out string sig_cert_resp, out string sig_set_tpin_apdu, out string sig_set_tpin_resp, out string sig_puk))
            {
                LogError("error Step30 call server");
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
        /// A second authentication, started from the card's authentication certificate. AcosId4
        /// supplies certificates and random values, Step40 answers with authIfd,
        /// ExternalAuthenticate returns authIcc, and Step50 must accept it. Only then does Step60
        /// hand out the encryption certificate and key APDU blocks, which are written certificate
        /// first.
        /// </summary>
        private bool WriteEncAcosId()
        {
            string authIfd;

            if(!m_card.AcosId4(out string C_X509_CH_AUT, out string C_X509_CA_CS, out string rndicc, out string RND_IFD))
            {
                LogError("error AcosId4 call card");
                return false;
            }

            if (!m_server.Step40(C_X509_CH_AUT, C_X509_CA_CS, rndicc, RND_IFD, out authIfd))
            {
                LogError("error Step40 call server");
                return false;
            }

            if(!m_card.ExternalAuthenticate(authIfd, out string authIcc))
            {
                LogError("error ExternalAuthenticate call card");
                return false;
            }

            if(!m_server.Step50(authIcc))
            {
                LogError("error Step50 call server");
                return false;
            }

            if (!m_server.Step60(out string enc_cert_apdu, out string enc_cert_resp, out string enc_key_apdu, out string enc_key_resp))
            {
                LogError("error Step60 call server");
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
        /// A third authentication with fresh random values from AcosId7. Step80 then returns
        /// personalization data that is written to the card. Only after that does Step90 supply the
        /// PIN and PUK values written by WriteMfPinPukAcosId.
        /// </summary>
        private bool WriteMfAcosId()
        {
            if (!m_card.AcosId7(out string rndicc, out string RND_IFD))
            {
                LogError("error AcosId7 call card");
                return false;
            }

            if(!m_server.Step70(rndicc, RND_IFD, out string authIfd))
            {
                LogError("error Step70 call server");
                return false;
            }

            if (!m_card.ExternalAuthenticate(authIfd, out string authIcc))
            {
                LogError("error ExternalAuthenticate call card");
                return false;
            }

            if (!m_server.Step80(authIcc, out string persdata))
            {
                LogError("error Step80 call server");
                return false;
            }

            if(!m_card.WriteCinCsnAcosId(persdata))
            {
                LogError("error WriteCinCsnAcosId call card");
                return false;
            }

            if (!m_server.Step90(out string card_set_pin, out string card_set_puk))
            {
                LogError("error Step90 call server");
                return false;
            }

            if(!m_card.WriteMfPinPukAcosId(card_set_pin, card_set_puk))
            {
                LogError("error WriteMfPinPukACosId call card");
                return false;
            }

            return true;
        }

        /// <summary>
        /// The card's signature PIN/PUK is set before the server is told Done, so Done is only sent
        /// after the card step succeeded.
        /// </summary>
        private bool EndActivationAcosId()
        {
            LogMessage("EndActivationAcosId:");

            if(!m_card.SetSigPinPuk())
			{
                LogError("error set sig pin");
                return false;
            }

            if(!m_server.Done())
            {
                LogError("error cardos done call server");
                return false;
            }

            return true;
        }
    }
}

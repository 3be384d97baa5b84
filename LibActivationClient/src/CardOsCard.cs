/*
 * Drives a CardOS smart card through PC/SC for an activation client. It opens a shared connection
 * to a named reader, reads identity data, certificates and card challenges, and sends command
 * APDUs that set PINs, PUKs and personalisation data. InitCardOS must run first, because it
 * creates the context and the isoReader that every later call uses, and it fills the inherited
 * cincsn and chipid fields. The numbered Cardos methods each select a file path starting from the
 * master file and return results through out parameters, returning false at the first failing
 * step. Commands come in as strings from the caller, except in SetSigPinPuk, which builds its own.
 */
using System;
using System.Linq;
using PCSC;
using PCSC.Iso7816;
using System.Security.Cryptography.X509Certificates;
using System.IO;

namespace LibActivationClient
{
    public class CardOsCard : Card
    {
        /// <summary>
        /// File identifiers passed to SelectFile. EF_SN and EF_C_X509_CA_CS share the value 2F02
        /// but are selected from different places: the first right after MF, the second after
        /// DF_ENC.
        /// </summary>
        private readonly byte[] EF_VERSION = new byte[] { 0x00, 0x32 };
        private readonly byte[] EF_CIN_CSN = new byte[] { 0xD0, 0x01 };
        private readonly byte[] EF_SN = new byte[] { 0x2F, 0x02 };
        private readonly byte[] EF_C_X509_CH_DS   = new byte[] { 0xC0, 0x00 };
        private readonly byte[] EF_C_X509_CA_CSDS = new byte[] { 0xC6, 0x08 };
        private readonly byte[] EF_C_X509_CH_AUT   = new byte[] { 0x2F, 0x01 } ;
        private readonly byte[] EF_C_X509_CA_CS    = new byte[] { 0x2F, 0x02 } ;

        /// <summary>
        /// Returned unchanged as RND_IFD by Cardos0, Cardos4 and Cardos7, so every session reports
        /// this same terminal challenge.
        /// </summary>
        internal readonly string DEFAULT_RND_IFD = "F69A7581B79E239F"; // default challenge of the terminal (RND_IFD)

        public CardOsCard() { }

        public bool InitCardOS(string readerName)
        {

            // The context is established before the reader name is checked, so a null name returns
            // false after the context has already been created.
            context = new SCardContext();
            context.Establish(SCardScope.System);
            if (readerName == null)
            {
                LogError("No reader");
                return false;
            }
            // releaseContextOnDispose ties the context's lifetime to this reader, so disposing
            // isoReader also releases the context.
            isoReader = new IsoReader(
                        context: context,
                        readerName: readerName,
                        mode: SCardShareMode.Shared,
                        protocol: SCardProtocol.Any,
                        releaseContextOnDispose: true);
            if (null == isoReader)
            {
                LogError("Reader is null");
                return false;
            }

            // Both reads must succeed for initialisation to count. Each getter reselects MF
            // itself, and the results land in the inherited cincsn and chipid fields.
            if (!GetCinCsn(out cincsn))
            {
                LogError("error loading cincsn");
                return false;
            }
            if( !GetChipId( out chipid ))
            {
                LogError("error loading chipid");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns null rather than throwing when the read throws or yields no bytes; the error is
        /// only logged.
        /// </summary>
        public X509Certificate2 ReadCertificate()
        {

            // read certificate from card
            X509Certificate2 certificate = null;
            try
            {
                byte[] cert = ReadCertificateX();
                if (null != cert)
                {
                    if (cert.Length > 0)
                    {
                        // A malformed encoding makes this constructor throw, and that exception
                        // ends up in the catch below.
                        certificate = new X509Certificate2(cert);
                    }
                }
            }
            catch (Exception e)
            {
                LogError("Error reading certificate " + e.Message);
            }
            return certificate;
        }

        private byte[] ReadCertificateX()
        {

            byte[] cert = null;

            // The file is reached by selecting MF, then DF_SIG, then EF_C_X509_CH_DS, so the READ
            // BINARY commands below apply to it.
            SelectFile(MF);
            SelectFile(DF_SIG);
            SelectFile(EF_C_X509_CH_DS);

            int maxlen = 256;

            using (MemoryStream ms = new MemoryStream())
            {
                int offset = 0;
                while (true)
                {
                    // READ BINARY (INS B0) with the offset split into P1 (high byte) and P2 (low
                    // byte); Le 00 asks for up to 256 bytes in a short APDU.
                    CommandApdu apdu = new CommandApdu(IsoCase.Case2Short, isoReader.ActiveProtocol)
                    {
                        CLA = 0x00,
                        INS = 0xB0,
                        P1 = (byte)(offset >> 8),
                        P2 = (byte)offset,
                        Le = 0x00,
                    };

                    Response resp = isoReader.Transmit(apdu);
                    // The loop ends only when a status other than 9000 or 6282 comes back.
                    // Example: for a 700-byte file, the reads at offsets 0 and 256 return 256
                    // bytes each. The read at 512 returns 188 bytes with 6282. The read at 768
                    // returns another status, so 700 bytes are collected.
                    if (resp.StatusWord != 0x9000 && resp.StatusWord != 0x6282) // 6282: the end of the file came before 256 bytes
                    {
                        break;
                    }
                    byte[] data = resp.GetData();
                    ms.Write(data, 0, data.Length);
                    // Advances by the full chunk size even after a short read, which is expected
                    // only at the end of the file.
                    offset += maxlen;
                }

                cert = ms.ToArray();
            }
            return cert;

        }

        /// <summary>
        /// Both getters start again from MF, so they do not depend on what the previous call left
        /// selected.
        /// </summary>
        private bool GetCinCsn(out string cincsn)
        {
            cincsn = null;
            if (!SelectFile(MF)) { return false; }
            if (!SelectFile(EF_CIN_CSN)) { return false; }
            return ReadBinary(out cincsn);
        }
        private bool GetChipId(out string chipId)
        {
            chipId = null;
            if (!SelectFile(MF)) { return false; }
            if (!SelectFile(EF_SN)) { return false; }
            return ReadBinary(out chipId);
        }
        /// <summary>
        /// Read version, certificates and a challenge from the smartcard.
        /// EF_C_X509_CH_DS is certificate that is used to generate the signature in the cardos
        /// EF_C_X509_CA_CSDS is the certificate of the CA that signed the CH_DS certificate
        /// RND_ICC is a challenge from the card
        /// RND_IFD is the own challenge, set to DEFAULT_RND_IFD
        /// </summary>
        /// <param name="ef_version">Version (from Card)</param>
        /// <param name="c_X509_CH_DS">Certificate (from Card)</param>
        /// <param name="c_X509_CA_CS">Certificate (from Card)</param>
        /// <param name="rndicc">(from Card)</param>
        /// <param name="RND_IFD">(own challenge)</param>
        /// <returns>true on success</returns>
        internal bool Cardos0(out string ef_version, out string c_X509_CH_DS, out string c_X509_CA_CS, out string rndicc, out string RND_IFD)
        {
            // All outputs are set before any card access, so on an early failure callers get nulls
            // plus the default RND_IFD.
            ef_version = null;
            c_X509_CH_DS = null;
            c_X509_CA_CS = null;
            rndicc       = null;
            RND_IFD = DEFAULT_RND_IFD;

            if (!SelectFile(MF)) { return false; }
            if (!SelectFile(EF_VERSION)) { return false; }
            if (!ReadRecord(out ef_version)) { return false; }
            if (!SelectFile(DF_SIG)) { return false; }
            // Both certificate files are selected while DF_SIG is current. Their order is fixed by
            // the chain of selects above.
            if (!SelectFileAndGetStatus(EF_C_X509_CH_DS, out c_X509_CH_DS)) { return false; }
            if (!SelectFileAndGetStatus(EF_C_X509_CA_CSDS, out c_X509_CA_CS)) { return false; }
            // An 8-byte card challenge is requested last, after all file selections have
            // succeeded.
            if (!GetChallenge(out rndicc, 8)) { return false; }

            return true;
        }

        /// <summary>
        /// External authentication with the AUTH_IFD from the activation server response
        /// </summary>
        /// <param name="authifd">AUTH_IFD from the activation server</param>
        /// <param name="authIcc">response of the card</param>
        /// <returns>true on success</returns>
        internal bool Cardos1(string authifd, out string authIcc)
        {
            // Delegates to the one-argument ExternalAuthenticate below, which adds 0x81 when
            // calling the base overload.
            if (!ExternalAuthenticate(authifd, out authIcc)) { LogError("error get AuthIcc"); return false; }
            return true;
        }
        internal bool Cardos2(string macRequest, out string SMPuKSS)
        {
            // The true flag passed to SendAPDU is the only difference from the PIN and PUK writes
            // below, which pass false.
            if (!SendAPDU(macRequest, true, out SMPuKSS)) { LogError("error get SMPuKSS"); return false; }
            return true;
        }

        internal bool WriteTPin(string sig_set_tpin_apdu)
        {
            return WriteApduData(sig_set_tpin_apdu, "error write sig tpin");
        }

        /// <summary>
        /// Follows the same pattern as Cardos0, but under DF_ENC with the authentication
        /// certificate and without a version read. It still ends with an 8-byte challenge.
        /// </summary>
        internal bool Cardos4(out string C_X509_CH_AUT, out string C_X509_CA_CS, out string rndicc, out string RND_IFD)
        {
            C_X509_CH_AUT = null;
            C_X509_CA_CS = null;
            rndicc = null;
            RND_IFD = DEFAULT_RND_IFD;

            if (!SelectFile(MF)) { return false; }
            if (!SelectFile(DF_ENC)) { return false; }
            if (!SelectFileAndGetStatus(EF_C_X509_CH_AUT, out C_X509_CH_AUT)) { return false; }
            if (!SelectFileAndGetStatus(EF_C_X509_CA_CS, out C_X509_CA_CS)) { return false; }
            if (!GetChallenge(out rndicc, 8)) { return false; }
            return true;
        }

        /// <summary>
        /// Only reselects MF before requesting a fresh 8-byte challenge.
        /// </summary>
        internal bool Cardos7(out string rndicc, out string RND_IFD)
        {
            RND_IFD = DEFAULT_RND_IFD;
            rndicc = null;

            if (!SelectFile(MF)) { return false; }
            if (!GetChallenge(out rndicc, 8)) { return false; }

            return true;
        }

        internal bool WriteCinCsnCardos(string persdata)
        {
            return WriteApduData(persdata, "error write cin csn");
        }
        internal bool WriteMfPinPukCardos(string card_set_pin, string card_set_puk)
        {
            // The PIN is written before the PUK, and a PIN failure skips the PUK write entirely.
            if (!SendAPDU(card_set_pin, false, out string dummy)) { LogError("error write pin"); return false; }
            if (!SendAPDU(card_set_puk, false, out dummy)) { LogError("error write puk"); return false; }
            return true;
        }

        internal bool SetSigPinPuk(string sig_puk)
        {
            // DF_SIG must be current, because the verify and set commands that follow are sent
            // without any further select.
            if (!SelectFile(DF_SIG)) { LogError("error SELECT DF_SIG"); return false; }

            // verify tpin
            if (!SendAPDU("0020009E082512345FFFFFFFFF", false, out string resp)) { LogError("error verify tpin"); return false; }
            
            // set sig pin
            if (!SendAPDU("002401810826123456FFFFFFFF", false, out resp)) { LogError("error set sigpin"); return false; }

            // set sig puk
            string puk_apdu = "00240183082";

            // build length of puk and padding
            int len = sig_puk.Length;
            // The nibble after the fixed prefix carries the PUK length as one hex digit from 0 to
            // E, so at most 14 digits fit.
            if (len < 10)
            {
                puk_apdu += ((char)('0' + len)); // number
            }
            else if (10 == len)
            {
                puk_apdu += "A";
            }
            else if (11 == len)
            {
                puk_apdu += "B";
            }
            else if (12 == len)
            {
                puk_apdu += "C";
            }
            else if (13 == len)
            {
                puk_apdu += "D";
            }
            else if (14 == len)
            {
                puk_apdu += "E";
            }
            else
            {
                // Rejects a PUK longer than 14 characters before sending anything for it, though
                // the verify and set-PIN commands above have already run.
                LogError("error invalid puk len > 14; " + len);
                return false;
            }

            // append puk
            puk_apdu += sig_puk;

            // append padding
            int padding = 14 - len;
            // Example: for a six-digit PUK, the length nibble is 6 and the six digits follow.
            // Eight F nibbles then pad the digits to 14, giving a 26-character command that ends
            // in FFFFFFFF.
            for (int i = 0; i < padding; ++i)
            {
                puk_apdu += "F";
            }

            if (!SendAPDU(puk_apdu, false, out resp)) { LogError("error set sig puk"); return false; }

            return true;
        }

        internal bool ExternalAuthenticate(string authifd, out string response)
        {
            // Passes 0x81 as the fixed middle argument to the base overload.
            return ExternalAuthenticate(authifd, 0x81, out response );
        }
    }
}

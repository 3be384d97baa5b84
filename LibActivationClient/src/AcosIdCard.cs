using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using PCSC;
using PCSC.Iso7816;
using System.Linq;

namespace LibActivationClient
{
    public class AcosIdCard : Card
    {
        public bool Init(string readerName)
        {
            context = new PCSC.SCardContext();
            context.Establish(PCSC.SCardScope.System);


            if(readerName == null)
            {
                LogError("No reader");
                return false;
            }

            isoReader = new IsoReader(context, readerName, PCSC.SCardShareMode.Shared, PCSC.SCardProtocol.Any, true);
            if (isoReader == null)
            {
                LogError("Reader is null");
                return false;
            }

            if (!GetCinCsn(out cincsn))
            {
                LogError("error loading cincsn");
                return false;
            }

            if (!GetChipId(out chipid))
            {
                LogError("error loading chipid");
                return false;
            }

            return true;
        }

        public X509Certificate2 ReadCertificate()
        {
            X509Certificate2 cert = null;
            try
            {
                byte[] certAsn1 = ReadCertificateX();

                if (certAsn1 != null && certAsn1.Length > 0)
                {
                    cert = new X509Certificate2(certAsn1);
                }
            }
            catch (System.Exception)
            {
            }

            return cert;
        }

        byte[] ReadCertificateX()
        {
            byte[] res = null;

            SelectFile(MF);
            SelectFile(DF_SIG);
            SelectFile(EF_C_X509_CH_DS);
            using (MemoryStream ms = new MemoryStream())
            {
                int offset = 0;
                while (true)
                {
                    CommandApdu apdu = new CommandApdu(IsoCase.Case2Short, isoReader.ActiveProtocol)
                    {
                        CLA = 0x00,
                        INS = 0xB0,//READ BINARY
                        P1 = (byte)(offset >> 8),
                        P2 = (byte)offset,
                    };

                    apdu.Le = 0;
                    Response apduResponse = isoReader.Transmit(apdu);

                    if (apduResponse.StatusWord != 0x9000 && apduResponse.StatusWord != 0x6282) // 6282: the end of the file came before 256 bytes
                        break;

                    byte[] readData = apduResponse.GetData();
                    ms.Write(readData, 0, readData.Length);

                    offset += 256;
                }

                res = ms.ToArray();
            }

            return res;
        }

        private readonly byte[] EF_VERSION = new byte[] { 0x00, 0x32 };
        private readonly byte[] EF_CIN_CSN = new byte[] { 0xD0, 0x01 };
        private readonly byte[] EF_SN = new byte[] { 0x2F, 0x02 };

        private readonly byte[] EF_C_X509_CH_DS = new byte[] { 0xC0, 0x00 };
        private readonly byte[] EF_C_X509_CA_CSDS = new byte[] { 0xC6, 0x08 };


        private readonly byte[] EF_C_X509_CH_AUT = new byte[] { 0x2F, 0x01 };
        private readonly byte[] EF_C_X509_CA_CS = new byte[] { 0x2F, 0x02 };

        internal readonly string DEFAULT_RND_IFD = "F69A7581B79E239FF69A7581B79E239F";

        bool GetCinCsn(out string cincsn)
        {
            cincsn = null;
            if (!SelectFile(MF))
                return false;
            if(!SelectFile(EF_CIN_CSN))
                return false;
            return ReadBinary(out cincsn);
        }

        bool GetChipId(out string chipId)
        {
            chipId = null;
            if (!SelectFile(MF))
                return false;
            if (!SelectFile(EF_SN))
                return false;
            return ReadBinary(out chipId);
        }

        internal bool AcosId0(out string ef_version, out string c_X509_CH_DS, out string c_X509_CA_CS, out string rndicc, out string RND_IFD)
        {
            ef_version = null;
            c_X509_CH_DS = null;
            c_X509_CA_CS = null;
            rndicc = null;
            RND_IFD = DEFAULT_RND_IFD;

            if (!SelectFile(MF))
                return false;

            if (!SelectFile(EF_VERSION))
                return false;

            if (!ReadRecord(out ef_version))
                return false;

            if (!SelectFile(DF_SIG))
                return false;

            if (!SelectFileAndGetStatus(EF_C_X509_CH_DS, out c_X509_CH_DS))
                return false;
            if (!SelectFileAndGetStatus(EF_C_X509_CA_CSDS, out c_X509_CA_CS))
                return false;

            if (!GetChallenge(out rndicc, 16))
                return false;
            return true;
        }

        internal bool AcosId1(string authifd, out string authIcc)
        {
            if (!ExternalAuthenticate(authifd, out authIcc))
            {
                LogError("error get AuthIcc");
                return false;
            }

            return true;
        }

        internal bool AcosId2(string macRequest, out string SMPuKSS)
        {
            if (!SendAPDU(macRequest, true, out SMPuKSS))
            {
                LogError("error get SMPuKSS");
                return false;
            }

            return true;
        }

        internal bool WriteTPin(string sig_set_tpin_apdu)
        {
            return WriteApduData(sig_set_tpin_apdu, "error write sig tpin", true);
        }

        internal bool AcosId4(out string C_X509_CH_AUT, out string C_X509_CA_CS, out string rndicc, out string RND_IFD)
        {
            C_X509_CH_AUT = null;
            C_X509_CA_CS = null;
            rndicc = null;
            RND_IFD = DEFAULT_RND_IFD;

            if (!SelectFile(MF))
                return false;

            if (!SelectFile(DF_ENC))
                return false;

            if (!SelectFileAndGetStatus(EF_C_X509_CH_AUT, out C_X509_CH_AUT))
                return false;
            if (!SelectFileAndGetStatus(EF_C_X509_CA_CS, out C_X509_CA_CS))
                return false;

            if (!GetChallenge(out rndicc, 16))
                return false;

            return true;
        }

        internal bool AcosId7(out string rndicc, out string RND_IFD)
        {
            RND_IFD = DEFAULT_RND_IFD;
            rndicc = null;

            //select mf
            if (!SelectFile(MF))
                return false;

            //create random 16 bytes
            if (!GetChallenge(out rndicc, 16))
                return false;
            return true;
        }

        internal bool WriteCinCsnAcosId(string persdata)
        {
            return WriteApduData(persdata, "error write cin csn", true);
        }


        internal bool WriteMfPinPukAcosId(string card_set_pin, string card_set_puk)
        {
            string dummy;

            if (!SendAPDU(card_set_pin, true, out dummy))
            {
                LogError("error write pin");
                return false;
            }

            if (!SendAPDU(card_set_puk, true, out dummy))
            {
                LogError("error write puk");
                return false;
            }

            return true;
        }

        #region update

        protected byte[] SIG_TPIN = Util.HexStr2BinData("2512345FFFFFFFFF");
        protected byte[] SIG_PIN = Util.HexStr2BinData("26123456FFFFFFFF");
        protected byte[] SIG_PUK = Util.HexStr2BinData("2C123456789012FF");

        internal bool SetSigPinPuk()
        {
            if (!SelectFile(DF_SIG))
            {
                LogError("error SELECT DF_SIG");
                return false;
            }

            byte[] tpin_pin = SIG_TPIN.Concat(SIG_PIN).ToArray();
            string dummy;
            if (!SendApduWithData("0024008A", tpin_pin, false,out dummy))
            {
                LogError("error verify tpin");
                return false;
            }
            return true;
        }
        #endregion
        internal bool ExternalAuthenticate(string authifd, out string response)
        {
            return ExternalAuthenticate(authifd, 0x00, out response);
        }
    }
}

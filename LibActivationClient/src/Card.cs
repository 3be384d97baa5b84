using System;
using PCSC;
using PCSC.Iso7816;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Asn1;

namespace LibActivationClient
{
    public class Card : Loggable
    {
        internal IsoReader isoReader;
        internal SCardContext context;

        internal readonly byte[] MF = {0x3F, 0x00}; //the root
        internal readonly byte[] DF_SIG = { 0xDF, 0x01 }; //the signature app
        internal readonly byte[] DF_ENC = { 0xDF, 0x02 }; //the encryption app

        internal string cincsn;
        internal string chipid;

        public string GetChipId()
        {
            return chipid;
        }

        public string GetCinCsn()
        {
            return cincsn;
        }

        internal bool SelectFile(byte[] fid)
        {
            CommandApdu apdu = new CommandApdu(IsoCase.Case3Short, isoReader.ActiveProtocol)
            {
                CLA = 0x00,
                INS = 0xA4,		   //SELECT FILE
                P1 = 0x00,
                P2 = 0x0C,
                Data = fid
            };

            Response apduRes = isoReader.Transmit(apdu);
            bool b = apduRes.StatusWord == 0x9000;

            if (!b)
            {
                LogError("SelectFile with fid " + ByteArrayToHexStringSave(fid) + " failed");
            }
            return b;
        }

        internal bool SelectFileAndGetStatus(byte[] fid, out string responseStatus)
        {
            CommandApdu apdu = new CommandApdu(IsoCase.Case3Short, isoReader.ActiveProtocol)
            {
                CLA = 0x00,
                INS = 0xA4,		   //SELECT FILE
                P1 = 0x00,
                P2 = 0x0C,
                Data = fid,
            };

            Response apduRes = isoReader.Transmit(apdu);
            byte[] statusBytes = {apduRes.SW1, apduRes.SW2};          

            responseStatus = ByteArrayToHexStringSave(statusBytes);
            return true;
        }

        internal bool ReadBinary(out string response)
        {
            CommandApdu apdu = new CommandApdu(IsoCase.Case2Short, isoReader.ActiveProtocol)
            {
                CLA = 0x00,
                INS = 0xB0,//READ BINARY
                P1 = 0x00,
                P2 = 0x00,
                Le = 0
            };
            Response apduRes = isoReader.Transmit(apdu);
            response = ByteArrayToHexStringSave(apduRes.GetData());
            bool b = apduRes.StatusWord == 0x9000 || apduRes.StatusWord == 0x6282; // 6282: the whole file, shorter than Le

            if (!b)
            {
                LogError("ReadBinary failed with status" + apduRes.StatusWord);
            }
            return b;
        }

        internal bool ReadRecord(out string response)
        {
            CommandApdu apdu = new CommandApdu(IsoCase.Case2Short, isoReader.ActiveProtocol)
            {
                CLA = 0x00,
                INS = 0xB2,//READ RECORD
                P1 = 0x01,
                P2 = 0x04,
                Le = 0
            };
            Response apduRes = isoReader.Transmit(apdu);
            response = ByteArrayToHexStringSave(apduRes.GetData());
            bool b = apduRes.StatusWord == 0x9000;

            if (!b)
            {
                LogError("ReadBinary failed with status" + apduRes.StatusWord);
            }
            return b;
        }

        internal bool GetChallenge(out string response, int length)
        {
            CommandApdu apdu = new CommandApdu(IsoCase.Case2Short, isoReader.ActiveProtocol)
            {
                CLA = 0x00,
                INS = 0x84,//GET CHALLENGE
                P1 = 0x00,
                P2 = 0x00,
                Le = length
            };
            Response apduRes = isoReader.Transmit(apdu);
            response = ByteArrayToHexStringSave(apduRes.GetData());
            bool b = apduRes.StatusWord == 0x9000;

            if (!b)
            {
                LogError("ReadBinary failed with status" + apduRes.StatusWord);
            }
            return b;
        }

        internal bool ExternalAuthenticate(string authifd, byte keyId, out string response)
        {
            byte[] authifdBytes = Util.HexStr2BinData(authifd);
            CommandApdu apdu = new CommandApdu(IsoCase.Case4Short, isoReader.ActiveProtocol)
            {
                CLA = 0x00,
                INS = 0x82,//EXTERNAL AUTH
                P1 = 0x00,
                P2 = keyId,
                Data = authifdBytes,
                Le = 0
            };
            Response apduRes = isoReader.Transmit(apdu);
            response = ByteArrayToHexStringSave(apduRes.GetData());
            bool b = apduRes.StatusWord == 0x9000;

            if (!b)
            {
                LogError("ExternalAuthenticate failed with status" + apduRes.StatusWord);
            }
            return b;
        }

        internal string ByteArrayToHexStringSave(byte[] ba)
        {
            string s = "";
            if (ba != null)
            { 
                s = BitConverter.ToString(ba).Replace("-", String.Empty);
            }
            return s;
        }

        internal bool WriteApduData(string data, string errorLogMessage)
        {
            if (!SendAPDU(data, false, out string dummyResponse))
            {
                LogError(errorLogMessage);
                return false;
            }
            return true;
        }

        internal bool WriteApduData(string data, string errorLogMessage, bool requireData)
        {
            if (!SendAPDU(data, requireData, out string dummyResponse))
            {
                LogError(errorLogMessage);
                return false;
            }
            return true;
        }

        private bool SendAPDU(string apdu, string expectedResult, out string responseData)
        {
            bool bRet = false;
            ApduCmd cmd = ApduCmd.FromHexString(apdu);
            RunAPDU(cmd, out Response response, true);

            if (expectedResult.Length == 0)
            {
                responseData = ByteArrayToHexStringSave(response.GetData());
                bRet = true;
            }
            else
            {
                int iExpectedResult = int.Parse(expectedResult, System.Globalization.NumberStyles.HexNumber);
                if (response.StatusWord == iExpectedResult)
                {
                    responseData = ByteArrayToHexStringSave(response.GetData());
                    bRet = true;
                }
                else
                    responseData = null;
            }
            return bRet;
        }

        internal bool SendAPDU(string apdu, bool requireData, out string responseData)
        {
            responseData = null;
            ApduCmd cmd = ApduCmd.FromHexString(apdu);
            RunAPDU(cmd, out ApduResp response, requireData);
            if(response.IsOK())
            {
                responseData = ByteArrayToHexStringSave(response.data);
            }
            else
            {
                LogError("Error executing APDU " + cmd.ToLogString());
            }
            return response.IsOK();
        }

        internal bool SendApduWithData(string apdu, byte[] data, bool requireData, out string responseData)
        {
            responseData = null;
            ApduCmd cmd = ApduCmd.FromHexString(apdu);
            cmd.SetData(data);
            RunAPDU(cmd, out ApduResp response, requireData);
            if (response.IsOK())
            {
                responseData = ByteArrayToHexStringSave(response.data);
            }
            else
            {
                LogError("Error executing APDU " + apdu);
            }
            return response.IsOK();
        }

        internal bool ExecuteApduBlock(string apdus, string responses, bool cardos)
        {
            //split apdus and responses
            string[] apduArray = apdus.Split('|');
            string[] respArray = responses.Split('|');

            //check correct length
            if (apduArray.Length != respArray.Length)
            {
                LogError("error apdulist length != resplist length");
                return false;
            }

            for (int i = 0; i < apduArray.Length; i++)
            {
                //sending apdus
                string actApdu = apduArray[i];
                string expectedResult = "";

                LogMessage(string.Format("APDU {0}: {1}", i, actApdu));

                if (actApdu.Contains(";"))
                {
                    string[] splitted = actApdu.Split(';');
                    expectedResult = splitted[1];
                    actApdu = splitted[0];

                    LogMessage(string.Format("Expected {0}: {1}", i , expectedResult));
                }

                if (!SendAPDU(actApdu, expectedResult, out string response))
                {
                    LogError("error sending APDU i " + i);
                    return false;
                }

                if (respArray[i] != "x")
                {
                    //check format
                    if (response.Length < 12)
                    {
                        LogError("apdu " + i + " has response with invalid length");
                        return false;
                    }
                    if (cardos)
                    {
                        if (!response.StartsWith("990290008E08"))
                        {
                            LogError("apdu response " + i + " has no TLV structure");
                            return false;
                        }
                        if (respArray[i].Length + 8 > response.Length)
                        {
                            LogError("apdu response " + i + " has invalid length");
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        internal void RunAPDU(ApduCmd apduIn, out ApduResp resp, bool expectData = false)
        {
            apduIn.Log();
            resp = new ApduResp();
            RunAPDU(apduIn, out Response response, expectData);
            resp.responseCode = new byte[] { response.SW1, response.SW2 };
            if(response.HasData)
            {
                resp.data = response.GetData();
            }
            resp.Log();
        }

        internal void RunAPDU(ApduCmd apduIn, out Response resp, bool expectData = false)
        {
            CommandApdu apdu;
            int lc = apduIn.LcInt();
            int le = apduIn.LeInt();
            LogDebug(string .Format("expectData: {0}, lc: {1}, le: {2}", expectData, lc, le));
            if (lc == 0 && le == 0)
            {
                if (!expectData)
                {
                    apdu = new CommandApdu(IsoCase.Case1, isoReader.ActiveProtocol);
                }
                else
                {
                    apdu = new CommandApdu(IsoCase.Case2Short, isoReader.ActiveProtocol);
                }
            }
            else if (lc == 0 && le <= 256)
            {
                apdu = new CommandApdu(IsoCase.Case2Short, isoReader.ActiveProtocol);
                if(le < 256)
                {
                    apdu.Le = le;
                }
                else
                {
                    apdu.Le = 0;
                }
            }
            else if(lc <= 255 && le == 0)
            {
                if (!expectData)
                {
                    apdu = new CommandApdu(IsoCase.Case3Short, isoReader.ActiveProtocol);
                }
                else
                {
                    apdu = new CommandApdu(IsoCase.Case4Short, isoReader.ActiveProtocol);
                }
                apdu.Data = apduIn.data;

            }
            else if (lc <= 255 && le <= 256)
            {
                apdu = new CommandApdu(IsoCase.Case4Short, isoReader.ActiveProtocol);
                apdu.Data = apduIn.data;
                if (le < 256)
                {
                    apdu.Le = le;
                }
                else
                {
                    apdu.Le = 0;
                }
            }
            else if (lc == 0 && le <= 65536) // lc == 0, le -> 2 byte
            {
                apdu = new CommandApdu(IsoCase.Case2Extended, isoReader.ActiveProtocol);
                if (le < 65536)
                {
                    apdu.Le = le;
                }
                else
                {
                    apdu.Le = 0;
                }
            }
            else if (lc <= 65536 && le == 0)
            {
                if (!expectData)
                {
                    apdu = new CommandApdu(IsoCase.Case3Extended, isoReader.ActiveProtocol);
                }
                else
                {
                    apdu = new CommandApdu(IsoCase.Case4Extended, isoReader.ActiveProtocol);
                }
                apdu.Data = apduIn.data;
            }
            else
            {
                apdu = new CommandApdu(IsoCase.Case4Extended, isoReader.ActiveProtocol);
                apdu.Data = apduIn.data;
                if (le < 65536)
                {
                    apdu.Le = le;
                }
                else
                {
                    apdu.Le = 0;
                }
            }
            apdu.CLA = apduIn.cla;
            apdu.INS = apduIn.ins;
            apdu.P1 = apduIn.p1;
            apdu.P2 = apduIn.p2;
            resp = isoReader.Transmit(apdu); 
            logResp(resp);
        }

        public void logResp(Response resp)
        {
            try
            {
                byte[] responseCode = new[] { resp.SW1, resp.SW2 };
                byte[] data =resp.HasData ? resp.GetData() : null;
                string dataHex = "NULL";
                if (data != null)
                {
                    dataHex = "0x" + BitConverter.ToString(data).Replace("-", string.Empty);
                }
                string responseHex = "NULL";
                if (responseCode != null)
                {
                    responseHex = "0x" + BitConverter.ToString(responseCode).Replace("-", string.Empty);
                }
                ATrust.Logging.MetaLogging.Instance().LogDebug("APDU Response Code: " + responseHex + ", Data: " + dataHex);
            }
            catch (Exception e)
            {
                ATrust.Logging.MetaLogging.Instance().LogError("Error logging APDU Response: " + e.Message);
            }
        }

        public void DisconnectAndReset()
        {
            try
            {
                isoReader.Disconnect(SCardReaderDisposition.Reset);
            }
            catch (Exception e)
            {
                LogError("Disconnect failed " + e.Message);
            }
        }
    }
}

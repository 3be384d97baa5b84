using System;

namespace LibActivationClient
{
    public class ApduResp : Loggable
    {
        public byte[] responseCode;
        public byte[] data;

        public bool IsOK()
        {
            if(responseCode == null)
            {
                return false;
            }
            if(responseCode.Length != 2)
            {
                return false;
            }
            if(responseCode[0] != 0x90 || responseCode[1] != 0x00)
            {
                return false;
            }
            return true;

        }

        public void Log()
        {
            try
            {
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
                LogDebug("APDU Response Code: " + responseHex + ", Data: " + dataHex);
            }
            catch (Exception e)
            {
                LogError("Error logging APDU Response: " + e.Message);
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;

namespace LibActivationClient
{
    public class ApduCmd : Loggable
    {
        public byte cla;
        public byte ins;
        public byte p1;
        public byte p2;

        public byte[] lc;
        public byte[] le;
        public byte[] data;

        public ApduCmd()
        {
        }

        public void Log()
        {
            try
            {
                LogDebug("APDU: " + this.ToLogString());
            }
            catch (Exception e)
            {
                LogError("Error logging APDU: " + e.Message);
            }
        }

        public string ToLogString()
        {
            if (data != null && (ins == 0x20 || ins == 0x24 || ins == 0x2C))
            {
                return BitConverter.ToString(new byte[] { cla, ins, p1, p2 }).Replace("-", "") + " <data hidden>";
            }
            return this.ToString();
        }

        public void AssertEqual(string expected)
        {
            string actual = this.ToString();
            if(actual != expected.ToUpper())
            {
                throw new Exception("Expected: " + expected + "\r\nActual: " + actual);
            }
        }

        public int LcInt()
        {
            if(lc == null)
            {
                return 0;
            }
            if(lc[0] != 0)
            {
                return lc[0];
            }
            if(lc.Length == 1)
            {
                return 255;
            }
            if(lc.Length == 2)
            {
                return 65535;
            }
            byte[] bytesBigEndian = {0x00, 0x00, lc[1], lc[2]};
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(bytesBigEndian);
            }
            return BitConverter.ToInt32(bytesBigEndian, 0);
        }
    
        public int LeInt()
        {
            if(le == null)
            {
                return 0;
            }
            if(le.Length == 1)
            {
                if (le[0] == 0)
                {
                    return 256;
                }
                return le[0];
            }
            else if(le.Length == 2)
            {
                if(le[0] == 0 && le[1] == 0)
                {
                    return 65536;
                }
                byte[] bytesBigEndian = {0x00, 0x00, le[0], le[1]};
                if (BitConverter.IsLittleEndian)
                {
                    Array.Reverse(bytesBigEndian);
                }
                return BitConverter.ToInt32(bytesBigEndian, 0);
            }
            else if(le.Length == 3 && le[0] == 0)
            {
                if(le[1] == 0 && le[2] == 0)
                {
                    return 65536;
                }
                byte[] bytesBigEndian = {0x00, 0x00, le[1], le[2]};
                if (BitConverter.IsLittleEndian)
                {
                    Array.Reverse(bytesBigEndian);
                }
                return BitConverter.ToInt32(bytesBigEndian, 0);
            }
            else
            {
                throw new Exception("Bad APDU: Le");
            }
        }

        public override string ToString()
        {
            byte[] result = new byte[]{cla, ins, p1, p2};
            if (lc != null)
            {
                result = result.Concat(lc).ToArray();
            }
            if(data != null)
            {
                result = result.Concat(data).ToArray();
            }
            if (le != null)
            {
                result = result.Concat(le).ToArray();
            }
            return BitConverter.ToString(result).Replace("-", "");
        }

        public static byte[] ArrayWithLen(string hexData, bool forceLengthByte = false)
        {
            return ArrayWithLen(Util.HexStr2BinData(hexData), forceLengthByte);
        }

        public static byte[] ArrayWithLen(byte[] data, bool forceLengthByte = false)
        {
            var octetString = new Org.BouncyCastle.Asn1.DerOctetString(data);
            var serializedOctetString = octetString.GetEncoded(); // does length, tag, value all in one go.
            return serializedOctetString.Skip(1).ToArray(); //remove tag
        }
        
        public static byte[] ArrLen(byte[] data, bool leLen = false)
        {
            byte[] lenb;
            if (data.Length < 256)
            {
                lenb = new byte[] { (byte)(data.Length) };
            }
            else if (leLen && data.Length == 256)
            {
                lenb = new byte[1];
            }
            else if (leLen && data.Length == 65536)
            {
                lenb = new byte[2];
            }
            else
            {
                byte[] lenBytes = BitConverter.GetBytes(data.Length);
                if (BitConverter.IsLittleEndian)
                {
                    Array.Reverse(lenBytes);
                }
                lenb = new byte[] { 0x00, lenBytes[2], lenBytes[3] };
            }
            return lenb;
        }
        public void SetData(string hexData)
        {
            byte[] bytes = Util.HexStr2BinData(hexData);
            SetData(bytes);
        }
        public void SetData(byte[] byteData)
        {
            lc = null;
            if (byteData == null || byteData.Length == 0)
            {
                return;
            }
            data = new byte[byteData.Length];
            byteData.CopyTo(data, 0);
            lc = ArrLen(data);
        }

        public static ApduCmd FromHexString(string apduHex)
        {
            return FromBytes(Util.HexStr2BinData(apduHex));
        }

        public static ApduCmd FromBytes(byte[] apduBytes)
        {
            ApduCmd newApdu = new ApduCmd();
            if (apduBytes.Length < 4)
            {
                throw new Exception("Bad apdu length");
            }
            newApdu.cla = apduBytes[0];
            newApdu.ins = apduBytes[1];
            newApdu.p1 = apduBytes[2];
            newApdu.p2 = apduBytes[3];

            if(apduBytes.Length == 4)
            {
                return newApdu;
            }
            if(apduBytes.Length == 5)
            {
                newApdu.le = new byte[] { apduBytes[4] };
                return newApdu;
            }
            if (apduBytes.Length == 6 && apduBytes[4] == 0 && apduBytes[5] == 0)
            {
                newApdu.le = new byte[2];
                return newApdu;
            }
            int lc;
            int dataStartsAt;
            if(apduBytes[4] != 0)
            {
                newApdu.lc = new byte[]{apduBytes[4]};
                lc = apduBytes[4];
                dataStartsAt = 5;
            }
            else
            {
                newApdu.lc = new []{apduBytes[4], apduBytes[5], apduBytes[6]};
                byte[] bytesBigEndian = { 0x00, 0x00, apduBytes[5], apduBytes[6] };
                if (BitConverter.IsLittleEndian)
                {
                    Array.Reverse(bytesBigEndian);
                }
                lc  = BitConverter.ToInt32(bytesBigEndian, 0);
                dataStartsAt = 7;
            }
            newApdu.data = apduBytes.Skip(dataStartsAt).Take(lc).ToArray();
            if(apduBytes.Length == dataStartsAt + lc)
            {
                return newApdu;
            }
            int leStartsAt = dataStartsAt + lc;
            if (apduBytes.Length == leStartsAt)
            {
                return newApdu;
            }
            newApdu.le = apduBytes.Skip(leStartsAt).ToArray();
            return newApdu;
        }
    }


}

/*
 * Converts between hex text and byte arrays, two hex digits per byte.
 */
using System;
using System.Text;

namespace LibCommon
{
    public class bcd
    {
        private static int hex2int(String hex) 
        {
            return Convert.ToInt32(hex, 16);
        }

        public static Byte[] HexStr2BinData(String command)
        {
            String realCommand = command;
            if ((realCommand.Length % 2) == 1)
            {
                // An odd-length string is padded with a trailing zero, so "ABC" becomes bytes
                // 0xAB, 0xC0. Non-hex characters make Convert.ToInt32 throw.
                realCommand += "0";
            }
            Byte[] rv = new Byte[realCommand.Length / 2];
            for (int i = 0; i < realCommand.Length; i += 2)
            {
                rv[i / 2] = (Byte)hex2int(realCommand.Substring(i, 2));
            }
            return rv;
        }

        public static String BinData2HexString(Byte[] data)
        {
            StringBuilder result = new StringBuilder(data.Length * 2);
            for (int i = 0; i < data.Length; ++i)
            {
                // X2 gives two uppercase digits per byte, e.g. 0x0A becomes "0A".
                result.AppendFormat("{0:X2}", data[i]);
            }
            return(result.ToString());
        }
    }
}

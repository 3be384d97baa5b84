using Newtonsoft.Json;
using Org.BouncyCastle.Asn1;
using RegistrierkasseChip.DataClasses;
using System;
using System.Linq;

namespace LibActivationClient
{
    public class Util
    {
        public static byte[] HexStr2BinData(string command)
        {
            string command_str = command;

            if (command_str.Length % 2 == 1)
            {
                command_str += "0";
            }

            byte[] bin = new byte[command_str.Length / 2];
            for (int i = 0; i < command_str.Length; i += 2)
            {
                bin[i / 2] = (byte)Hex2Int(command_str.Substring(i, 2));
            }
            return bin;
        }

        private static int Hex2Int(String hex)
        {
            return Convert.ToInt32(hex, 16);
        }

        public static void Split<T>(T[] array, int index, out T[] first, out T[] second)
        {
            first = array.Take(index).ToArray();
            second = array.Skip(index).ToArray();
        }

        public static String BytesToHexString(Byte[] data)
        {
            if (null == data) { return "NULL"; }
            return "0x" + BitConverter.ToString(data).Replace("-", string.Empty);
        }

        public static byte[] GetTaggedArray(byte tag, byte[] data)
        {
            // encode
            DerOctetString os = new DerOctetString(data);

            // skip tag an length (attention DER encoding is changed using 1 byte extra size (1000557F for length 0x7F else short length -> subsequent octet data shifted 1 byte if 0x7F
            byte[] lengthAndData = os.GetDerEncoded().Skip(1).ToArray();

            // put together tag and data
            return (new byte[] { tag }).Concat(lengthAndData).ToArray();
        }

    }
}

/*
 * Builds strings of random letters from a cryptographic random number generator.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace LibCommon
{
    public class myRandom
    {
        public static String RandomString(int size, bool lowerCase)
        {
            StringBuilder builder = new StringBuilder();
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
            {
                byte[] buf = new byte[1];
                char ch;
                int i;
                for (i = 0; i < size; i++)
                {
                    do
                    {
                        random.GetBytes(buf);
                    } while (buf[0] >= 26 * 9);
                    ch = (char)('A' + (buf[0] % 26));
                    builder.Append(ch);
                }
            }
            if (lowerCase)
            {
                // Lowercasing happens after generation; the letters are A-Z either way.
                return builder.ToString().ToLower();
            }
            return builder.ToString();
        }
    }
}

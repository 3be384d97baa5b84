// The one key that the virtual card and the activation-server stand-in share, and the hash they derive
// the EXTERNAL AUTHENTICATE data from. Part of the smart-card stand-in.
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace VirtualCard
{
    public static class CardKey
    {
        private static readonly byte[] Key = Encoding.ASCII.GetBytes("RegistrierkasseChip virtual card key");

        /// <summary>AUTH_IFD: RND_IFD followed by 16 bytes of SHA-256 over the key, RND_ICC and RND_IFD.</summary>
        public static byte[] AuthIfd(byte[] rndIcc, byte[] rndIfd)
        {
            return rndIfd.Concat(Hash("IFD", rndIcc.Concat(rndIfd).ToArray())).ToArray();
        }

        /// <summary>The card's answer to an accepted AUTH_IFD.</summary>
        public static byte[] AuthIcc(byte[] authIfd)
        {
            return Hash("ICC", authIfd);
        }

        private static byte[] Hash(string label, byte[] data)
        {
            using (var sha = SHA256.Create())
            {
                return sha.ComputeHash(Key.Concat(Encoding.ASCII.GetBytes(label)).Concat(data).ToArray()).Take(16).ToArray();
            }
        }
    }
}

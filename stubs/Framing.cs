// Part of the stand-ins (stubs/): reading exactly so many bytes from a stream, shared by the virtual card,
// the SQL Server stand-in and the XCCP stand-in.
using System.IO;

namespace Stubs
{
    internal static class Framing
    {
        /// <summary>The next count bytes of the stream, or null where it ends before them.</summary>
        internal static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            for (int read = 0; read < count;)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0)
                {
                    return null;
                }
                read += n;
            }
            return buffer;
        }
    }
}

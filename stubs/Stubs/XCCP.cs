// Stand-in for ATrust.Xccp, which no registry serves: it sends a message over TCP to host:port and returns the reply.
// Framing: one kind byte ('U' unsigned, 'S' CMS SignedData), a 4-byte big-endian length and the payload;
// the reply is a 4-byte big-endian length and UTF-8 text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.X509.Store;

namespace ATrust.Xccp
{
    public class XCCP
    {
        private readonly string host;
        private readonly int port;

        public XCCP(string host, int port)
        {
            this.host = host;
            this.port = port;
        }

        public string SendUnsigned(string message)
        {
            return Send((byte)'U', Encoding.UTF8.GetBytes(message));
        }

        /// <summary>Wraps the message in CMS SignedData made with the store's key and certificate, then sends it.</summary>
        public string SendSignedBC(string message, Pkcs12Store store, bool detached)
        {
            var gen = new CmsSignedDataGenerator();
            foreach (string alias in store.Aliases)
            {
                if (store.IsKeyEntry(alias))
                {
                    X509Certificate cert = store.GetCertificate(alias).Certificate;
                    gen.AddSigner(store.GetKey(alias).Key, cert, CmsSignedGenerator.DigestSha256);
                    gen.AddCertificates(X509StoreFactory.Create("Certificate/Collection",
                        new X509CollectionStoreParameters(new List<X509Certificate> { cert })));
                    break;
                }
            }
            CmsSignedData signed = gen.Generate(new CmsProcessableByteArray(Encoding.UTF8.GetBytes(message)), !detached);
            return Send((byte)'S', signed.GetEncoded());
        }

        private string Send(byte kind, byte[] payload)
        {
            using (var client = new TcpClient(host, port))
            using (NetworkStream stream = client.GetStream())
            {
                stream.WriteByte(kind);
                WriteFrame(stream, payload);
                return Encoding.UTF8.GetString(ReadFrame(stream));
            }
        }

        public static void WriteFrame(Stream stream, byte[] payload)
        {
            byte[] len = BitConverter.GetBytes(payload.Length);
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(len);
            }
            stream.Write(len, 0, 4);
            stream.Write(payload, 0, payload.Length);
        }

        public static byte[] ReadFrame(Stream stream)
        {
            byte[] len = Stubs.Framing.ReadExactly(stream, 4) ?? throw new EndOfStreamException();
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(len);
            }
            return Stubs.Framing.ReadExactly(stream, BitConverter.ToInt32(len, 0)) ?? throw new EndOfStreamException();
        }

    }
}

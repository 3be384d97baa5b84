// Stand-in for a smart card, a device these machines lack: a virtual CardOS, ACOS ID or unsupported card.
// It connects to the vpcd driver of pcscd (Debian's vsmartcard-vpcd) on this machine and acts as one card
// until it is stopped. Its ISO 7816-4 file system comes from a data file (card.txt beside it by default).
// Usage: mono VirtualCard.exe <cardos|acosid|other> [vpcd port, 35963] [data file]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Security.Cryptography;

namespace VirtualCard
{
    public class Card
    {
        private static readonly Dictionary<string, string> Atrs = new Dictionary<string, string>
        {
            { "cardos", "3BDF18008131FE588031B05202046405C903AC73B7B1D422" },
            { "acosid", "3BDF18FF910131FE4680319052410264050200AC73D622C099" },
            { "other", "3B80800101" },
        };

        private class Node
        {
            public Node Parent;
            public readonly Dictionary<int, Node> Children = new Dictionary<int, Node>();
            public bool IsRecordFile;
            public List<byte> Content;
        }

        private readonly byte[] atr;
        private readonly Node mf = new Node();
        private Node currentDf, currentEf;
        private readonly Dictionary<byte, byte[]> references = new Dictionary<byte, byte[]>();
        private byte[] challenge;
        private bool authenticated;
        private readonly HashSet<byte> verified = new HashSet<byte>();
        private TcpClient client;

        public Card(string kind, string fileSystem)
        {
            atr = Hex(Atrs[kind]);
            foreach (string line in fileSystem.Split('\n'))
            {
                string[] parts = line.Split(new[] { ' ', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length < 2 || parts[0].StartsWith("#"))
                {
                    continue;
                }
                Node node = mf;
                foreach (string fid in parts[0].Split('/').Skip(1))
                {
                    int id = Convert.ToInt32(fid, 16);
                    if (!node.Children.ContainsKey(id))
                    {
                        node.Children[id] = new Node { Parent = node };
                    }
                    node = node.Children[id];
                }
                node.IsRecordFile = parts[1] == "record";
                node.Content = new List<byte>(parts.Length > 2 ? Hex(parts[2]) : new byte[0]);
            }
            currentDf = mf;
        }

        public static void Main(string[] args)
        {
            string data = args.Length > 2 ? args[2] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "card.txt");
            new Card(args[0], File.ReadAllText(data)).Run(args.Length > 1 ? int.Parse(args[1]) : 35963);
        }

        /// <summary>Connects to vpcd and answers the reader until the connection ends or Stop is called.</summary>
        public void Run(int port)
        {
            client = new TcpClient("127.0.0.1", port);
            try
            {
                NetworkStream stream = client.GetStream();
                byte[] message;
                while ((message = ReadFrame(stream)) != null)
                {
                    if (message.Length > 1)
                    {
                        WriteFrame(stream, Process(message));
                    }
                    else if (message[0] == 4)
                    {
                        WriteFrame(stream, atr);
                    }
                    else
                    {
                        // power off, power on, reset: the security state goes, the files stay
                        authenticated = false;
                        verified.Clear();
                        challenge = null;
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
            }
            client.Close();
        }

        public void Stop()
        {
            client?.Close();
        }

        private static byte[] ReadFrame(Stream stream)
        {
            byte[] length = Stubs.Framing.ReadExactly(stream, 2);
            return length == null ? null : Stubs.Framing.ReadExactly(stream, (length[0] << 8) | length[1]);
        }

        private static void WriteFrame(Stream stream, byte[] payload)
        {
            stream.Write(new[] { (byte)(payload.Length >> 8), (byte)payload.Length }, 0, 2);
            stream.Write(payload, 0, payload.Length);
        }

        /// <summary>Executes one command APDU and returns the response APDU.</summary>
        internal byte[] Process(byte[] apdu)
        {
            byte[] data = new byte[0];
            int le = -1;
            if (apdu.Length == 5)
            {
                le = apdu[4] == 0 ? 256 : apdu[4];
            }
            else if (apdu.Length > 5)
            {
                int lc = apdu[4];
                if (apdu.Length != 5 + lc && apdu.Length != 6 + lc)
                {
                    return Sw(0x6700);
                }
                data = apdu.Skip(5).Take(lc).ToArray(); // a trailing Le byte is accepted
            }
            int offset = (apdu[2] << 8) | apdu[3];
            if ((apdu[2] & 0x80) != 0 && (apdu[1] == 0xB0 || apdu[1] == 0xD6))
            {
                // a short EF identifier in P1 selects the current DF's EF whose file id ends in it; P2 is the offset
                currentEf = currentDf.Children.Where(c => (c.Key & 0x1F) == (apdu[2] & 0x1F) && c.Value.Content != null)
                    .Select(c => c.Value).FirstOrDefault();
                offset = apdu[3];
            }
            switch (apdu[1])
            {
                case 0xA4: return Select(data);
                case 0xB0: return ReadBinary(offset, le < 0 ? 256 : le);
                case 0xB2: return ReadRecord(apdu[2]);
                case 0x84: return GetChallenge(le);
                case 0x82: return ExternalAuthenticate(data);
                case 0xD6: return UpdateBinary(offset, data);
                case 0x20: return Verify(apdu[3], data);
                case 0x24: return ChangeReferenceData(apdu[2], apdu[3], data);
                default: return Sw(0x6D00);
            }
        }

        private byte[] Select(byte[] data)
        {
            if (data.Length != 2)
            {
                return Sw(0x6A80);
            }
            int fid = (data[0] << 8) | data[1];
            Node node = fid == 0x3F00 ? mf : null;
            for (Node df = currentDf; node == null && df != null; df = df.Parent)
            {
                df.Children.TryGetValue(fid, out node);
            }
            if (node == null)
            {
                return Sw(0x6A82);
            }
            if (node.Content == null)
            {
                currentDf = node;
                currentEf = null;
            }
            else
            {
                currentEf = node;
            }
            return Sw(0x9000);
        }

        private byte[] ReadBinary(int offset, int le)
        {
            if (currentEf == null || currentEf.IsRecordFile)
            {
                return Sw(0x6986);
            }
            if (offset >= currentEf.Content.Count)
            {
                return Sw(0x6B00);
            }
            byte[] data = currentEf.Content.Skip(offset).Take(le).ToArray();
            return data.Length < le ? data.Concat(Sw(0x6282)).ToArray() : Ok(data); // 6282: the end of the file came before Le bytes
        }

        private byte[] ReadRecord(int number)
        {
            if (currentEf == null || !currentEf.IsRecordFile)
            {
                return Sw(0x6981);
            }
            return number == 1 ? Ok(currentEf.Content) : Sw(0x6A83);
        }

        private byte[] GetChallenge(int le)
        {
            if (le < 0)
            {
                return Sw(0x6700);
            }
            challenge = new byte[le];
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(challenge);
            }
            return Ok(challenge);
        }

        private byte[] ExternalAuthenticate(byte[] data)
        {
            byte[] expected = challenge == null || data.Length <= 16 ? null : CardKey.AuthIfd(challenge, data.Take(data.Length - 16).ToArray());
            challenge = null;
            if (expected == null || !expected.SequenceEqual(data))
            {
                return Sw(0x6300);
            }
            authenticated = true;
            return Ok(CardKey.AuthIcc(data));
        }

        private byte[] UpdateBinary(int offset, byte[] data)
        {
            if (!authenticated)
            {
                return Sw(0x6982);
            }
            if (currentEf == null || currentEf.IsRecordFile)
            {
                return Sw(0x6986);
            }
            List<byte> content = currentEf.Content;
            while (content.Count < offset + data.Length)
            {
                content.Add(0);
            }
            for (int i = 0; i < data.Length; i++)
            {
                content[offset + i] = data[i];
            }
            return Sw(0x9000);
        }

        private byte[] Verify(byte reference, byte[] data)
        {
            if (!references.TryGetValue(reference, out byte[] stored))
            {
                return Sw(0x6A88);
            }
            if (!stored.SequenceEqual(data))
            {
                return Sw(0x63C0);
            }
            verified.Add(reference);
            return Sw(0x9000);
        }

        /// <summary>P1 00: old and new reference data; P1 01: new data only, after an authentication or a verified PIN.</summary>
        private byte[] ChangeReferenceData(byte p1, byte reference, byte[] data)
        {
            if (p1 == 1)
            {
                if (!authenticated && verified.Count == 0)
                {
                    return Sw(0x6982);
                }
                references[reference] = data;
                return Sw(0x9000);
            }
            if (p1 != 0 || !references.TryGetValue(reference, out byte[] old))
            {
                return Sw(0x6A88);
            }
            if (data.Length <= old.Length || !data.Take(old.Length).SequenceEqual(old))
            {
                return Sw(0x63C0);
            }
            references[reference] = data.Skip(old.Length).ToArray();
            return Sw(0x9000);
        }

        private static byte[] Ok(IEnumerable<byte> data)
        {
            return data.Concat(Sw(0x9000)).ToArray();
        }

        private static byte[] Sw(int sw)
        {
            return new[] { (byte)(sw >> 8), (byte)sw };
        }

        private static byte[] Hex(string hex)
        {
            return Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(2 * i, 2), 16)).ToArray();
        }
    }
}

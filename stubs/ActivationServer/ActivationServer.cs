// Stand-in for the activation server (the RegistrierkasseChip v1 REST service), which can't be had here.
// A small HTTP server on a loopback prefix that answers the requests of LibActivationClient's Server,
// ServerCardOs and ServerAcosId with the classes of RegistrierkasseChipDataClasses. It keeps each session's
// contract and steps, authenticates the virtual card (stubs/VirtualCard, CardKey), issues the contract's
// certificates with BouncyCastle and returns the ISO commands that write them and the PINs to the card.
// Usage: mono ActivationServer.exe http://127.0.0.1:8085/RegistrierkasseChip/v1/
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using RegistrierkasseChip.DataClasses;
using VirtualCard;

namespace ActivationServer
{
    public class Server
    {
        private static readonly string[] Steps = { "step0", "step10", "step20", "issue", "step30", "step40", "step50", "step60", "step70", "step80", "step90", "done" };
        private const string TransportPin = "2512345FFFFFFFFF";

        private class Session
        {
            public CreateContract2_Request Contract;
            public int Next;
            public byte[] AuthIfd;
            public X509Certificate SigCert, EncCert;
            public string SigPuk;
        }

        private readonly HttpListener listener = new HttpListener();
        private readonly string basePath;
        private readonly Dictionary<string, Session> sessions = new Dictionary<string, Session>();
        private readonly HashSet<string> activated = new HashSet<string>();
        private readonly SecureRandom random = new SecureRandom();
        private readonly AsymmetricCipherKeyPair caKeys;
        private readonly X509Certificate caCert;

        public Server(string prefix)
        {
            listener.Prefixes.Add(prefix);
            basePath = new Uri(prefix).AbsolutePath;
            caKeys = NewKeys();
            caCert = MakeCert("CN=RegistrierkasseChip Test CA", caKeys.Public, null, KeyUsage.KeyCertSign);
        }

        public static void Main(string[] args)
        {
            new Server(args[0]).Start();
            Console.WriteLine("Activation server stand-in on " + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                object reply;
                lock (sessions)
                {
                    reply = Handle(context.Request.HttpMethod, context.Request.Url.AbsolutePath.Substring(basePath.Length).Split('/'), body);
                }
                if (reply == null)
                {
                    context.Response.StatusCode = 404;
                }
                else
                {
                    byte[] json = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(reply));
                    context.Response.ContentType = "application/json";
                    context.Response.OutputStream.Write(json, 0, json.Length);
                }
                context.Response.Close();
            }
        }

        /// <summary>The reply to a request on Session[/id[/Contract|/cardos/step|/AcosId/step]]; null for an unknown path.</summary>
        private object Handle(string method, string[] path, string body)
        {
            if (path[0] != "Session")
            {
                return null;
            }
            if (path.Length == 1 && method == "POST")
            {
                string id = Guid.NewGuid().ToString("N");
                sessions[id] = new Session();
                return new CreateSession_Response { sessionid = id, HRef = "Session/" + id };
            }
            sessions.TryGetValue(path[1], out Session session);
            if (path.Length == 2 && method == "DELETE")
            {
                return new DeleteSession_Response { result = sessions.Remove(path[1]) };
            }
            if (path.Length == 3 && (path[2] == "Contract" || path[2] == "Contract2"))
            {
                // Contract's request holds the fields of Contract2's but the chip's type and version
                var contract = JsonConvert.DeserializeObject<CreateContract2_Request>(body);
                bool refused = session == null || contract?.extCardNr == null || activated.Contains(contract.extCardNr);
                if (!refused)
                {
                    session.Contract = contract;
                    session.Next = 0;
                }
                return new CreateContract_Response { result = refused ? 1 : 0 };
            }
            string card = path.Length == 4 && path[2] == "cardos" ? "Cardos" : path.Length == 4 && path[2] == "AcosId" ? "AcosId" : null;
            if (card == null || !Steps.Contains(path[3]))
            {
                return null;
            }
            string name = card + (path[3].StartsWith("step") ? path[3].Substring(4) : char.ToUpper(path[3][0]) + path[3].Substring(1));
            dynamic response = Activator.CreateInstance(DataClass(name + "_Response"));
            response.result = 1;
            if (session?.Contract != null && Steps[session.Next] == path[3])
            {
                Type requestType = DataClass(name + "_Request");
                dynamic request = requestType == null || body.Trim() == "" ? null : JsonConvert.DeserializeObject(body, requestType);
                if (Step(session, card == "Cardos", path[3], request, response))
                {
                    response.result = 0;
                    session.Next++;
                }
            }
            return response;
        }

        private bool Step(Session session, bool cardos, string step, dynamic request, dynamic response)
        {
            switch (step)
            {
                case "step0":
                case "step40":
                case "step70":
                    session.AuthIfd = CardKey.AuthIfd(Hex((string)request.RND_ICC), Hex((string)request.RND_IFD));
                    response.AUTH_IFD = Hex(session.AuthIfd);
                    return true;
                case "step10":
                case "step50":
                case "step80":
                    if (!Hex((string)request.AuthIcc).SequenceEqual(CardKey.AuthIcc(session.AuthIfd)))
                    {
                        return false;
                    }
                    if (step == "step10")
                    {
                        response.MacRequest = "0084000008"; // GET CHALLENGE: the card's answer comes back as SMPuKSS
                    }
                    else if (step == "step80")
                    {
                        // UPDATE BINARY of D001 by its short EF identifier: the CIN/CSN made from the chip's serial
                        response.PersData = Apdu("00D68100", Hex("4A31" + session.Contract.extCardNr));
                    }
                    return true;
                case "step20":
                    return Hex((string)request.SMPuKSS).Length == 8;
                case "issue":
                    string cn = "CN=" + session.Contract.prefix + " " + session.Contract.number;
                    session.SigCert = MakeCert(cn, NewKeys().Public, session.Contract.email, KeyUsage.NonRepudiation);
                    session.EncCert = MakeCert(cn, NewKeys().Public, null, KeyUsage.KeyEncipherment);
                    session.SigPuk = string.Concat(Enumerable.Range(0, 10).Select(i => random.Next(10)));
                    return true;
                case "step30":
                    var sig = WriteFile(new[] { "3F00", "DF01", "C000" }, session.SigCert.GetEncoded())
                        .Concat(WriteFile(new[] { "C608" }, caCert.GetEncoded())).ToList();
                    response.sig_cert_apdu = string.Join("|", sig);
                    response.sig_cert_resp = string.Join("|", sig.Select(a => "x"));
                    response.sig_set_tpin_apdu = Apdu("002401" + (cardos ? "9E" : "8A"), Hex(TransportPin));
                    response.sig_set_tpin_resp = "x";
                    response.sig_puk = session.SigPuk;
                    return true;
                case "step60":
                    var cert = WriteFile(new[] { "3F00", "DF02", "2F01" }, session.EncCert.GetEncoded());
                    var key = WriteFile(new[] { "2F02" }, caCert.GetEncoded()); // the certificate of the key's issuer
                    response.enc_cert_apdu = string.Join("|", cert);
                    response.enc_cert_resp = string.Join("|", cert.Select(a => "x"));
                    response.enc_key_apdu = string.Join("|", key);
                    response.enc_key_resp = string.Join("|", key.Select(a => "x"));
                    return true;
                case "step90":
                    response.card_set_pin = Apdu("00240101", Hex("26123456FFFFFFFF"));
                    response.card_set_puk = Apdu("00240102", Hex("28" + string.Concat(Enumerable.Range(0, 8).Select(i => random.Next(10))) + "FFFFFF"));
                    return true;
                default: // done
                    activated.Add(session.Contract.extCardNr);
                    return true;
            }
        }

        /// <summary>SELECT FILE of each id, then UPDATE BINARY of the content in steps, each expecting 9000.</summary>
        private static IEnumerable<string> WriteFile(string[] path, byte[] content)
        {
            foreach (string fid in path)
            {
                yield return Apdu("00A4000C", Hex(fid)) + ";9000";
            }
            for (int offset = 0; offset < content.Length; offset += 200)
            {
                yield return Apdu("00D6" + offset.ToString("X4"), content.Skip(offset).Take(200).ToArray()) + ";9000";
            }
        }

        private static string Apdu(string header, byte[] data)
        {
            return header + data.Length.ToString("X2") + Hex(data);
        }

        private AsymmetricCipherKeyPair NewKeys()
        {
            var generator = new RsaKeyPairGenerator();
            generator.Init(new KeyGenerationParameters(random, 1024));
            return generator.GenerateKeyPair();
        }

        /// <summary>A certificate signed by the CA (self-signed for the CA itself), with the email as subject alternative name.</summary>
        private X509Certificate MakeCert(string subject, AsymmetricKeyParameter publicKey, string email, int keyUsage)
        {
            var generator = new X509V3CertificateGenerator();
            generator.SetSerialNumber(new BigInteger(63, random));
            generator.SetSubjectDN(new X509Name(subject));
            generator.SetIssuerDN(caCert == null ? new X509Name(subject) : caCert.SubjectDN);
            generator.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            generator.SetNotAfter(DateTime.UtcNow.AddYears(5));
            generator.SetPublicKey(publicKey);
            generator.AddExtension(X509Extensions.KeyUsage, true, new KeyUsage(keyUsage));
            if (email != null)
            {
                generator.AddExtension(X509Extensions.SubjectAlternativeName, false, new GeneralNames(new GeneralName(GeneralName.Rfc822Name, email)));
            }
            return generator.Generate(new Asn1SignatureFactory("SHA256WITHRSA", caKeys.Private, random));
        }

        private static Type DataClass(string name)
        {
            return typeof(IntResult_Response).Assembly.GetType("RegistrierkasseChip.DataClasses." + name);
        }

        private static byte[] Hex(string hex)
        {
            return Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(2 * i, 2), 16)).ToArray();
        }

        private static string Hex(byte[] data)
        {
            return BitConverter.ToString(data).Replace("-", "");
        }
    }
}

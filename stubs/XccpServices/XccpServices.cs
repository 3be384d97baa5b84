// Stand-ins for the Xccp services that can't be had here, on this machine:
// - Karamel: an HTTP server at port 5018, path /Karamel, that checks the CMS signature of each posted
//   Karamel-Request, keeps each card's UPC status (UPC-Update) and answers it (UPC-Get);
// - the Xccp server: a TCP server at the XccpPort that answers each message in the framing of the XCCP stand-in
//   (stubs/Stubs/XCCP.cs), verifying a signed one and naming its signer.
// Usage: mono XccpServices.exe [Xccp port, 4567]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.Pkcs;
using System.Text;
using System.Threading;
using System.Xml;
using ATrust.Xccp;

namespace XccpServices
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            new Karamel().Start();
            new XccpServer(args.Length > 0 ? int.Parse(args[0]) : 4567).Start();
            Console.WriteLine("Karamel stand-in on http://127.0.0.1:5018/Karamel, Xccp server stand-in on 127.0.0.1," + (args.Length > 0 ? args[0] : "4567"));
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>The signer's subject and the content of CMS SignedData whose signature verifies, else null.</summary>
        internal static string Verify(byte[] cms, out byte[] content)
        {
            content = null;
            try
            {
                var signed = new SignedCms();
                signed.Decode(cms);
                signed.CheckSignature(true);
                content = signed.ContentInfo.Content;
                return signed.SignerInfos[0].Certificate.Subject;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }

    public class Karamel
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, string> upcStatus = new Dictionary<string, string>();

        public Karamel()
        {
            listener.Prefixes.Add("http://127.0.0.1:5018/");
        }

        public void Start()
        {
            listener.Start();
            new Thread(() =>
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
                    if (context.Request.Url.AbsolutePath != "/Karamel")
                    {
                        context.Response.StatusCode = 404;
                    }
                    else
                    {
                        var body = new MemoryStream();
                        context.Request.InputStream.CopyTo(body);
                        byte[] reply = Encoding.UTF8.GetBytes(Answer(body.ToArray()));
                        context.Response.ContentType = "text/xml";
                        context.Response.OutputStream.Write(reply, 0, reply.Length);
                    }
                    context.Response.Close();
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        /// <summary>StatusCode 0 with the card's status, 1 for a signature that does not verify, 2 for a card it never saw, 3 for another request.</summary>
        private string Answer(byte[] request)
        {
            var doc = new XmlDocument();
            XmlElement response = doc.CreateElement("Karamel-Response");
            doc.AppendChild(doc.CreateElement("Karamel")).AppendChild(response);
            response.AppendChild(doc.CreateElement("SID")).InnerText = Guid.NewGuid().ToString("N");
            XmlElement status = doc.CreateElement("Status");
            response.AppendChild(status);
            string code = "1";
            if (Program.Verify(request, out byte[] content) != null)
            {
                var requestDoc = new XmlDocument { XmlResolver = null };
                requestDoc.LoadXml(Encoding.UTF8.GetString(content));
                var update = (XmlElement)requestDoc.GetElementsByTagName("UPC-Update")[0];
                var get = (XmlElement)requestDoc.GetElementsByTagName("UPC-Get")[0];
                lock (upcStatus)
                {
                    if (update != null)
                    {
                        upcStatus[update.GetAttribute("ExtCardNr")] = update.GetAttribute("Status");
                        code = "0";
                    }
                    else if (get == null)
                    {
                        code = "3";
                    }
                    else if (upcStatus.TryGetValue(get.GetAttribute("ExtCardNr"), out string cardStatus))
                    {
                        XmlElement answer = doc.CreateElement("UPC-Get");
                        answer.SetAttribute("ExtCardNr", get.GetAttribute("ExtCardNr"));
                        answer.SetAttribute("Status", cardStatus);
                        response.AppendChild(answer);
                        code = "0";
                    }
                    else
                    {
                        code = "2";
                    }
                }
            }
            status.SetAttribute("StatusCode", code);
            return doc.OuterXml;
        }
    }

    public class XccpServer
    {
        private readonly TcpListener listener;

        public XccpServer(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        using (TcpClient client = listener.AcceptTcpClient())
                        {
                            try
                            {
                                NetworkStream stream = client.GetStream();
                                int kind = stream.ReadByte();
                                XCCP.WriteFrame(stream, Encoding.UTF8.GetBytes(Answer(kind, XCCP.ReadFrame(stream))));
                            }
                            catch (IOException)
                            {
                                // a client that went away
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // stopped
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
        }

        private static string Answer(int kind, byte[] payload)
        {
            if (kind == 'U')
            {
                return "ACK unsigned: " + Encoding.UTF8.GetString(payload);
            }
            string signer = Program.Verify(payload, out byte[] content);
            return signer == null ? "NACK: the signature does not verify" : "ACK signed by " + signer + ": " + Encoding.UTF8.GetString(content);
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using LibActivationClient;
using Xunit;

namespace Tests
{
    public class ServerFixture : IDisposable
    {
        public readonly string Url;
        private readonly ActivationServer.Server server;

        public ServerFixture()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://127.0.0.1:" + port + "/RegistrierkasseChip/v1/";
            server = new ActivationServer.Server(Url);
            server.Start();
        }

        public void Dispose()
        {
            server.Stop();
        }
    }

    [Collection("cards")]
    public class ActivationTests : IClassFixture<ServerFixture>
    {
        private class Progress : IProgressReporter
        {
            public readonly List<int> Values = new List<int>();

            public void setProgress(int percentFinished)
            {
                Values.Add(percentFinished);
            }
        }

        private readonly CardFixture cards;
        private readonly string url;

        public ActivationTests(CardFixture cards, ServerFixture server)
        {
            this.cards = cards;
            url = server.Url;
        }

        private void InsertFresh(int slot, string kind, string serial)
        {
            cards.Insert(slot, kind, CardFixture.DefaultFiles.Replace("0011223344556677", serial));
        }

        [Fact]
        public void ActivatesCardOs()
        {
            InsertFresh(0, "cardos", "C0C0C0C000000001");
            string reader = cards.Readers[0];
            var progress = new Progress();
            Assert.True(new IssueCardOS(reader, url, "RK", "1001", "max@example.com", progress).MyRunCardOS());
            Assert.Equal(new[] { 20, 30, 40, 50, 60, 70, 80, 90, 100 }, progress.Values);

            X509Certificate2 cert = SmartCardHelper.ReadCertificate(reader);
            Assert.Equal("RK 1001", ReportUtil.GetOrdnungsbegriff(cert));
            string report = ReportUtil.GetIssueReport(cert, "max@example.com");
            Assert.Contains("Ordnungsbegriff: RK 1001", report);
            Assert.Contains("E-Mail Adresse: max@example.com", report);
            Assert.Contains("Zertifikatsseriennummer(hex): " + cert.SerialNumber, report);
            Assert.Contains("Zertifikatsseriennummer(dec): " + new Org.BouncyCastle.Math.BigInteger(cert.SerialNumber, 16), report);
            var card = new CardOsCard();
            Assert.True(card.InitCardOS(reader));
            Assert.Equal("4A31C0C0C0C000000001", card.GetCinCsn());

            string csv = Constants.BASE_PATH + "Ausstellungen.csv";
            int before = File.Exists(csv) ? File.ReadAllLines(csv).Length : 0;
            ReportUtil.AppendSuccessToCsv(cert, "max@example.com");
            string[] lines = File.ReadAllLines(csv);
            Assert.Equal(before + 1, lines.Length);
            Assert.StartsWith("RK;1001;max@example.com;", lines.Last());
            Assert.EndsWith(";Erfolgreich", lines.Last());

            // the card is activated: a second contract for it is refused
            Assert.False(new IssueCardOS(reader, url, "RK", "1002", "max@example.com", new Progress()).MyRunCardOS());
        }

        [Fact]
        public void ActivatesAcosId()
        {
            InsertFresh(1, "acosid", "A0A0A0A000000001");
            string reader = cards.Readers[1];
            Assert.Equal(0, new IssueAcosID(reader, url, "RK", "2001", "eva@example.com", new Progress()).Run());
            X509Certificate2 cert = SmartCardHelper.ReadCertificateAcosId(reader);
            Assert.Equal("RK 2001", ReportUtil.GetOrdnungsbegriff(cert));
            Assert.Contains("Ordnungsbegriff: RK 2001", ReportUtil.GetIssueReport(cert, "eva@example.com"));

            Assert.Equal(4, new IssueAcosID(reader, url, "RK", "2002", "eva@example.com", new Progress()).Run());
        }

        [Fact]
        public void FailsWithoutServerOrReader()
        {
            InsertFresh(0, "cardos", "C0C0C0C000000002");
            InsertFresh(1, "acosid", "A0A0A0A000000002");
            string wrongPath = url.Replace("/v1/", "/v0/");
            Assert.False(new IssueCardOS(cards.Readers[0], wrongPath, "RK", "3001", "max@example.com", new Progress()).MyRunCardOS());
            Assert.Equal(3, new IssueAcosID(cards.Readers[1], wrongPath, "RK", "3002", "max@example.com", new Progress()).Run());
            Assert.False(new IssueCardOS(null, url, "RK", "3003", "max@example.com", new Progress()).MyRunCardOS());
            Assert.Equal(-1, new IssueAcosID(null, url, "RK", "3004", "max@example.com", new Progress()).Run());
        }
    }
}

using System;
using System.Security.Cryptography.X509Certificates;
using LibActivationClient;
using Xunit;

namespace Tests
{
    public class ReportTests
    {
        internal static X509Certificate2 MakeCert(string subject, long serial)
        {
            return new X509Certificate2(DbFixture.MakeCert(subject, serial, TimeSpan.FromDays(1), out _).GetEncoded());
        }

        [Fact]
        public void IssueReportShowsCertificateData()
        {
            X509Certificate2 cert = MakeCert("CN=RK 12345,O=Test", 0x1F4);
            Assert.Equal("RK 12345", ReportUtil.GetOrdnungsbegriff(cert));
            string report = ReportUtil.GetIssueReport(cert, "max@example.com");
            Assert.Contains("Ordnungsbegriff: RK 12345\r\n", report);
            Assert.Contains("E-Mail Adresse: max@example.com", report);
            Assert.Contains("Zertifikatsseriennummer(dec): 500\r\n", report);
            Assert.Contains("Zertifikatsseriennummer(hex): 01F4\r\n", report);
            Assert.Equal("", ReportUtil.GetOrdnungsbegriff(MakeCert("O=Test", 1)));
        }
    }
}

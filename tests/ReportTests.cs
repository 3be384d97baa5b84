using System;
using System.Security.Cryptography.X509Certificates;
using LibActivationClient;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Xunit;

namespace Tests
{
    public class ReportTests
    {
        internal static X509Certificate2 MakeCert(string subject, long serial)
        {
            var keys = new RsaKeyPairGenerator();
            keys.Init(new Org.BouncyCastle.Crypto.KeyGenerationParameters(new SecureRandom(), 1024));
            var pair = keys.GenerateKeyPair();
            var gen = new X509V3CertificateGenerator();
            gen.SetSerialNumber(BigInteger.ValueOf(serial));
            gen.SetSubjectDN(new X509Name(subject));
            gen.SetIssuerDN(new X509Name("CN=Test CA"));
            gen.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            gen.SetNotAfter(DateTime.UtcNow.AddDays(1));
            gen.SetPublicKey(pair.Public);
            return new X509Certificate2(gen.Generate(new Asn1SignatureFactory("SHA256WITHRSA", pair.Private)).GetEncoded());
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

using System;
using System.Linq;
using System.Reflection;
using System.Web;
using ATrust.Xml.SecurityLayer;
using LibCommon;
using LibCommon.InputCheck;
using Xunit;

namespace Tests
{
    public class InputCheckTests
    {
        [Fact]
        public void EMail()
        {
            Assert.True(EMailCheck.IsValid("max@example.com"));
            Assert.False(EMailCheck.IsValid("Max <max@example.com>"));
            Assert.False(EMailCheck.IsValid("no-at-sign"));
        }

        [Fact]
        public void GlnCheckDigit()
        {
            string gln = " 4006381 333931\t";
            GlnNumber.Format(ref gln);
            Assert.True(GlnNumber.Check(gln));
            Assert.False(GlnNumber.Check("4006381333932"));
            Assert.False(GlnNumber.Check("400638133393"));
            Assert.False(GlnNumber.Check(null));
        }

        [Fact]
        public void TaxNumber()
        {
            string nr = "12 345/6789";
            StNrNumber.Format(ref nr);
            Assert.Equal("12345/6789", nr);
            Assert.True(StNrNumber.Check(nr));
            Assert.False(StNrNumber.Check("123456789"));
            Assert.False(StNrNumber.Check("1234a/6789"));
            nr = "123";
            StNrNumber.Format(ref nr); // too short for the slash: the check fails
            Assert.False(StNrNumber.Check(nr));
        }

        [Theory]
        [InlineData("ATU12345678", true)]
        [InlineData("DE123456789", true)]
        [InlineData("CZ12345678", true)]
        [InlineData("CZ1234567890", true)]
        [InlineData("IT12345678901", true)]
        [InlineData("SK1234567890", true)]
        [InlineData("SI12345678", true)]
        [InlineData("HU12345678", true)]
        [InlineData("ATU1234567", false)]
        [InlineData("FR12345678", false)]
        [InlineData("DE12", false)]
        public void Vat(string nr, bool valid)
        {
            VatNumber.Format(ref nr);
            Assert.Equal(valid, VatNumber.Check(nr));
        }
    }

    public class StatusTests
    {
        [Fact]
        public void Messages()
        {
            Assert.Equal("Aktivieren der PINs", SessionStatus.statusMsg(eStatusMessage.statusActivatePins));
            Assert.Equal("Aktivieren der PINs", StatusMessages.GetStatusMsg(eStatusMessage.statusActivatePins));
            Assert.Equal("Fehler am Server", SessionStatus.errorMsg(4073));
            Assert.Equal("Fehler am Server", StatusMessages.GetErrorMsg(eErrorMessage.errServer));
            Assert.Equal(StatusMessages.GetErrorMsg(4073), SessionStatus.errorMsg(eErrorMessage.errServer));
            Assert.Equal("Unbekannter Fehler: 1234", SessionStatus.errorMsg(1234));
            Assert.Equal(eErrorMessage.errServer, SessionStatus.intToErrCode(4073));
            Assert.Equal(eErrorMessage.err1000, SessionStatus.intToErrCode(1234));
        }
    }

    public class HelperTests
    {
        [Fact]
        public void Asn1Reading()
        {
            // SEQUENCE (long-form length 0x81 0x08) { OID 1.2.840.113549, OCTET STRING 0xAB }
            byte[] der = { 0x30, 0x81, 0x0B, 0x06, 0x06, 0x2A, 0x86, 0x48, 0x86, 0xF7, 0x0D, 0x04, 0x01, 0xAB };
            var stream = new Asn1InputStream(Convert.ToBase64String(der));
            stream.ReadTL(out int c, out int pc, out int tag, out int len);
            Assert.Equal(new[] { 0, 1, 0x10, 11 }, new[] { c, pc, tag, len });
            stream.ReadTLV(out tag, out len, out byte[] oid);
            Assert.Equal("1.2.840.113549", Asn1InputStream.ParseOid(oid));
            stream.skip(2);
            Assert.Equal(0xAB, stream.ReadByte());
            Assert.Equal(14, stream.GetPosition());

            Assert.Equal("0.9.2342", Asn1InputStream.ParseOid(new byte[] { 0x09, 0x92, 0x26 }));
            Assert.Equal("2.5.4.3", Asn1InputStream.ParseOid(new byte[] { 0x55, 0x04, 0x03 }));
            Assert.Equal(0x0102, new Asn1InputStream(new byte[] { 0x82, 0x01, 0x02 }).ReadLength());
            Assert.Equal(-1, new Asn1InputStream(new byte[] { 0x80 }).ReadLength());
        }

        [Fact]
        public void BcdAndCompare()
        {
            Assert.Equal(new byte[] { 0x12, 0xA0 }, bcd.HexStr2BinData("12A"));
            Assert.Equal("0AFF", bcd.BinData2HexString(new byte[] { 0x0A, 0xFF }));

            int[] a = { 1, 2, 3, 4 };
            Assert.True(ArrayCompare.compare(a, new[] { 1, 2, 3, 4 }));
            Assert.False(ArrayCompare.compare(a, new[] { 1, 2, 3 }));
            Assert.False(ArrayCompare.compare(a, null));
            Assert.True(ArrayCompare.compare(a, 1, new[] { 9, 2, 3 }, 1, 2));
            Assert.False(ArrayCompare.compare(a, 1, new[] { 9, 2, 4 }, 1, 2));
            Assert.False(ArrayCompare.compare(a, 3, new[] { 4, 5 }, 0, 2));
            Assert.False(ArrayCompare.compare(a, -1, new[] { 1 }, 0, 1));
            Assert.False(ArrayCompare.compare(a, 0, a, 1, 2));
            Assert.False(ArrayCompare.compare(a, 0, a, 0, 99));
        }

        [Fact]
        public void RandomLetters()
        {
            string upper = myRandom.RandomString(40, false);
            Assert.Equal(40, upper.Length);
            Assert.True(upper.All(ch => ch >= 'A' && ch <= 'Z'));
            Assert.True(myRandom.RandomString(40, true).All(ch => ch >= 'a' && ch <= 'z'));
        }
    }

    public class BkuTests
    {
        private static bool Load(string query)
        {
            // The host page reads the XML unvalidated (<httpRuntime requestValidationMode="2.0"/>), which the test host does not apply.
            typeof(HttpRequest).GetField("validateRequestNewMode", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
            var resp = new XmlResponse();
            return BkuUtil.LoadFromResponse(new HttpRequest("", "http://localhost/", query), ref resp);
        }

        [Fact]
        public void LoadsXmlResponse()
        {
            Assert.True(Load("XMLResponse=" + HttpUtility.UrlEncode("<sl:InfoboxReadResponse xmlns:sl=\"http://www.buergerkarte.at/namespaces/securitylayer/1.2#\"/>")));
            Assert.False(Load("Other=1"));
            Assert.False(Load("XMLResponse=" + HttpUtility.UrlEncode("<broken")));
        }
    }
}

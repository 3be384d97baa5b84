using LibCommon;
using LibXccpCertManager;
using Xunit;
using static LibCommon.KaramelFunctions;

namespace Tests
{
    [Collection("db")]
    public class XccpServiceTests
    {
        private readonly DbFixture db;

        public XccpServiceTests(DbFixture db)
        {
            this.db = db;
        }

        [Fact]
        public void SetsAndGetsUpcStatus()
        {
            var karamel = new XccpServices.Karamel();
            karamel.Start();
            try
            {
                Assert.True(SetUpcStatus("EXT-100", UPC_STATUS.CERTS_ISSUED));
                Assert.True(GetUpcStatus("EXT-100", out UPC_STATUS status));
                Assert.Equal(UPC_STATUS.CERTS_ISSUED, status);
                Assert.True(SetUpcStatus("EXT-100", UPC_STATUS.FINISHED));
                Assert.True(GetUpcStatus("EXT-100", out status));
                Assert.Equal(UPC_STATUS.FINISHED, status);
                Assert.False(GetUpcStatus("EXT-UNKNOWN", out status));
            }
            finally
            {
                karamel.Stop();
            }
            Assert.False(SetUpcStatus("EXT-100", UPC_STATUS.FINISHED));
            Assert.False(GetUpcStatus("EXT-100", out UPC_STATUS none));
            Assert.Equal(UPC_STATUS.UNKNOWN, none);
        }

        [Fact]
        public void SendsMessagesToTheXccpServer()
        {
            var configured = new XccpServices.XccpServer(db.XccpPort);
            configured.Start();
            try
            {
                Assert.Equal("ACK unsigned: hello", XccpMessaging.sendUnsigned("hello"));
                Assert.Equal("ACK signed by CN=Xccp Client: <msg/>", XccpMessaging.sendSigned("<msg/>"));
            }
            finally
            {
                configured.Stop();
            }
            int otherPort = DbFixture.FreePort();
            var other = new XccpServices.XccpServer(otherPort);
            other.Start();
            try
            {
                Assert.Equal("ACK unsigned: there", XccpMessaging.sendUnsigned("there", "127.0.0.1", otherPort));
                Assert.Equal("ACK signed by CN=Xccp Client: there", XccpMessaging.sendSigned("there", "127.0.0.1", otherPort));
            }
            finally
            {
                other.Stop();
            }
        }
    }
}

using System.Security.Cryptography.X509Certificates;
using LibActivationClient;
using PCSC.Exceptions;
using Xunit;
using static LibActivationClient.SmartCardHelper;

namespace Tests
{
    [Collection("cards")]
    public class SmartCardTests
    {
        private readonly CardFixture cards;

        public SmartCardTests(CardFixture cards)
        {
            this.cards = cards;
        }

        [Fact]
        public void ListsTheVirtualReaders()
        {
            Assert.Equal(cards.Readers, GetReaderList());
        }

        [Fact]
        public void FindsTheReaderWithASupportedCard()
        {
            cards.Remove(0);
            cards.Insert(1, "acosid");
            Assert.Equal(cards.Readers[1], GetReader());
            cards.Insert(0, "cardos");
            Assert.Equal(cards.Readers[0], GetReader());
            cards.Insert(0, "other");
            cards.Remove(1);
            Assert.Null(GetReader());
            cards.Remove(0);
            Assert.Null(GetReader());
        }

        [Fact]
        public void TellsTheCardState()
        {
            cards.Insert(0, "cardos");
            cards.Insert(1, "acosid");
            Assert.Equal(CardState.NoReader, GetCardState(null));
            Assert.Equal(CardState.CardOsCard, GetCardState(cards.Readers[0]));
            Assert.Equal(CardState.AcosIdCard, GetCardState(cards.Readers[1]));
            cards.Insert(1, "other");
            Assert.Equal(CardState.NoSupportedCard, GetCardState(cards.Readers[1]));
            cards.Remove(1);
            Assert.Equal(CardState.NoCard, GetCardState(cards.Readers[1]));
        }

        [Fact]
        public void ResetsTheCard()
        {
            cards.Insert(0, "cardos");
            Reset(cards.Readers[0]);
            Assert.Equal(CardState.CardOsCard, GetCardState(cards.Readers[0]));
            cards.Remove(1);
            Assert.Throws<RemovedCardException>(() => Reset(cards.Readers[1]));
        }

        [Fact]
        public void InitReadsChipIdAndCinCsn()
        {
            cards.Insert(0, "cardos");
            cards.Insert(1, "acosid", CardFixture.DefaultFiles.Replace("0011223344556677", "8899AABBCCDDEEFF"));
            var cardOs = new CardOsCard();
            Assert.True(cardOs.InitCardOS(cards.Readers[0]));
            Assert.Equal("0011223344556677", cardOs.GetChipId());
            Assert.Equal("4A31000000000001", cardOs.GetCinCsn());
            var acosId = new AcosIdCard();
            Assert.True(acosId.Init(cards.Readers[1]));
            Assert.Equal("8899AABBCCDDEEFF", acosId.GetChipId());
            Assert.Equal("4A31000000000001", acosId.GetCinCsn());
            Assert.False(new CardOsCard().InitCardOS(null));
            Assert.False(new AcosIdCard().Init(null));
            cards.Insert(0, "cardos", "3F00/2F02 binary 01\n");
            Assert.False(new CardOsCard().InitCardOS(cards.Readers[0]));
        }

        [Fact]
        public void ReadsTheCertificateWhole()
        {
            X509Certificate2 cert = ReportTests.MakeCert("CN=RK 1,O=Test", 7);
            Assert.True(cert.RawData.Length > 256);
            string files = CardFixture.DefaultFiles.Replace("C000 binary", "C000 binary " + System.BitConverter.ToString(cert.RawData).Replace("-", ""));
            cards.Insert(0, "cardos", files);
            cards.Insert(1, "acosid", files);
            Assert.Equal(cert, ReadCertificate(cards.Readers[0]));
            Assert.Equal(cert, ReadCertificateAcosId(cards.Readers[1]));
            cards.Insert(0, "cardos");
            cards.Insert(1, "acosid");
            Assert.Null(ReadCertificate(cards.Readers[0]));
            Assert.Null(ReadCertificateAcosId(cards.Readers[1]));
        }
    }
}

using System;
using System.Linq;
using LibActivationClient;
using Xunit;

namespace Tests
{
    public class ApduTests
    {
        [Theory]
        [InlineData("00A4000C023F00", 2, 0)]        // case 3 short
        [InlineData("00B0000000", 0, 256)]          // case 2 short, Le 00 is 256
        [InlineData("0082008104112233440A", 4, 10)] // case 4 short
        [InlineData("00D60000000002AABB", 2, 0)]    // extended Lc
        [InlineData("00B000000000", 0, 65536)]      // extended Le 0000
        public void ParsesAndPrintsEachCase(string hex, int dataLen, int le)
        {
            ApduCmd cmd = ApduCmd.FromHexString(hex);
            Assert.Equal(dataLen, cmd.LcInt());
            Assert.Equal(le, cmd.LeInt());
            Assert.Equal(hex, cmd.ToString());
            cmd.AssertEqual(hex.ToLower());
            Assert.Throws<Exception>(() => cmd.AssertEqual("00"));
        }

        [Fact]
        public void RejectsShortApduAndBadLe()
        {
            Assert.Throws<Exception>(() => ApduCmd.FromHexString("00A4"));
            var cmd = new ApduCmd { le = new byte[] { 1, 2, 3, 4 } };
            Assert.Throws<Exception>(() => cmd.LeInt());
            Assert.Equal(0x0102, new ApduCmd { le = new byte[] { 0, 1, 2 } }.LeInt());
        }

        [Fact]
        public void SetDataWritesLcAndLogHidesPins()
        {
            ApduCmd cmd = ApduCmd.FromHexString("00200081");
            cmd.SetData("3132333435");
            Assert.Equal("002000810531323334 35".Replace(" ", ""), cmd.ToString());
            Assert.Equal("00200081 <data hidden>", cmd.ToLogString());

            ApduCmd big = ApduCmd.FromHexString("00D60000");
            big.SetData(new byte[300]);
            Assert.Equal(300, big.LcInt());
            Assert.StartsWith("00D6000000012C", big.ToLogString());
            big.SetData(new byte[0]);
            Assert.Equal(0, big.LcInt());
        }

        [Fact]
        public void LengthEncodings()
        {
            Assert.Equal(new byte[] { 3 }, ApduCmd.ArrLen(new byte[3]));
            Assert.Equal(new byte[] { 0 }, ApduCmd.ArrLen(new byte[256], true));
            Assert.Equal(new byte[] { 0, 1, 0 }, ApduCmd.ArrLen(new byte[256]));
            Assert.Equal(new byte[] { 0, 0 }, ApduCmd.ArrLen(new byte[65536], true));
            Assert.Equal(new byte[] { 2, 0xAB, 0xCD }, ApduCmd.ArrayWithLen("ABCD"));
            Assert.Equal(new byte[] { 0x81, 0x80 }, ApduCmd.ArrayWithLen(new byte[128]).Take(2).ToArray());
            Assert.Equal(new byte[] { 0x5A, 1, 7 }, Util.GetTaggedArray(0x5A, new byte[] { 7 }));
        }

        [Fact]
        public void ResponseAndHexHelpers()
        {
            Assert.True(new ApduResp { responseCode = new byte[] { 0x90, 0 } }.IsOK());
            Assert.False(new ApduResp { responseCode = new byte[] { 0x6A, 0x82 } }.IsOK());
            Assert.False(new ApduResp { responseCode = new byte[] { 0x90 } }.IsOK());
            Assert.False(new ApduResp().IsOK());

            Assert.Equal(new byte[] { 0xAB, 0xC0 }, Util.HexStr2BinData("ABC"));
            Assert.Equal("0x0AFF", Util.BytesToHexString(new byte[] { 0x0A, 0xFF }));
            Assert.Equal("NULL", Util.BytesToHexString(null));
            Util.Split(new[] { 1, 2, 3 }, 1, out int[] first, out int[] second);
            Assert.Equal(new[] { 1 }, first);
            Assert.Equal(new[] { 2, 3 }, second);
        }
    }
}

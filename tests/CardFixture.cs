using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using LibActivationClient;
using Xunit;

namespace Tests
{
    /// <summary>Starts pcscd with the vpcd driver if it is not running, and virtual cards on its two readers.</summary>
    public class CardFixture : IDisposable
    {
        public const string DefaultFiles = "3F00/0032 record 0530\n3F00/D001 binary 4A31000000000001\n3F00/2F02 binary 0011223344556677\n"
            + "3F00/DF01/C000 binary\n3F00/DF01/C608 binary\n3F00/DF02/2F01 binary\n3F00/DF02/2F02 binary\n";
        public readonly string[] Readers = { "Virtual PCD 00 00", "Virtual PCD 00 01" };
        private readonly VirtualCard.Card[] cards = new VirtualCard.Card[2];

        public CardFixture()
        {
            Process pidof = Process.Start(new ProcessStartInfo("pidof", "pcscd") { UseShellExecute = false });
            pidof.WaitForExit();
            if (pidof.ExitCode != 0)
            {
                Directory.CreateDirectory("/run/pcscd");
                Process.Start(new ProcessStartInfo("pcscd") { UseShellExecute = false }).WaitForExit();
            }
            Until(() => SmartCardHelper.GetReaderList().Length == 2);
        }

        /// <summary>Puts a virtual card of the kind (cardos, acosid, other) with the files into reader slot.</summary>
        public void Insert(int slot, string kind, string files = DefaultFiles)
        {
            Remove(slot);
            var card = cards[slot] = new VirtualCard.Card(kind, files);
            new Thread(() => card.Run(35963 + slot)) { IsBackground = true }.Start();
            Until(() => SmartCardHelper.GetCardState(Readers[slot]) != SmartCardHelper.CardState.NoCard);
        }

        public void Remove(int slot)
        {
            if (cards[slot] != null)
            {
                cards[slot].Stop();
                cards[slot] = null;
                Until(() => SmartCardHelper.GetCardState(Readers[slot]) == SmartCardHelper.CardState.NoCard);
            }
        }

        private static void Until(Func<bool> done)
        {
            for (int i = 0; i < 100 && !Try(done); i++)
            {
                Thread.Sleep(100);
            }
        }

        private static bool Try(Func<bool> done)
        {
            try
            {
                return done();
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void Dispose()
        {
            Remove(0);
            Remove(1);
        }
    }

    [CollectionDefinition("cards")]
    public class CardCollection : ICollectionFixture<CardFixture>
    {
    }
}

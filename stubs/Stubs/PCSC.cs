// Stand-in for pcsc-sharp (namespaces PCSC, PCSC.Iso7816, PCSC.Exceptions), which no registry serves:
// only the members the libraries call. It calls Debian's libpcsclite.so.1, whose DWORD and LONG are
// C long on 64-bit Linux, so each of them is an IntPtr here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using PCSC.Exceptions;

namespace PCSC
{
    public enum SCardScope { User = 0, Terminal = 1, System = 2 }

    public enum SCardShareMode { Exclusive = 1, Shared = 2, Direct = 3 }

    [Flags]
    public enum SCardProtocol { Unset = 0, T0 = 1, T1 = 2, Raw = 4, Any = T0 | T1 }

    public enum SCardReaderDisposition { Leave = 0, Reset = 1, Unpower = 2, Eject = 3 }

    internal static class PcscLite
    {
        private const string Lib = "libpcsclite.so.1";
        internal const long NoReadersAvailable = 0x8010002E;

        [StructLayout(LayoutKind.Sequential)]
        internal struct IoRequest
        {
            internal IntPtr Protocol;
            internal IntPtr PciLength;
        }

        [DllImport(Lib)] internal static extern IntPtr SCardEstablishContext(IntPtr scope, IntPtr reserved1, IntPtr reserved2, out IntPtr context);
        [DllImport(Lib)] internal static extern IntPtr SCardReleaseContext(IntPtr context);
        [DllImport(Lib)] internal static extern IntPtr SCardListReaders(IntPtr context, string groups, byte[] readers, ref IntPtr length);
        [DllImport(Lib)] internal static extern IntPtr SCardConnect(IntPtr context, string reader, IntPtr shareMode, IntPtr protocols, out IntPtr card, out IntPtr activeProtocol);
        [DllImport(Lib)] internal static extern IntPtr SCardDisconnect(IntPtr card, IntPtr disposition);
        [DllImport(Lib)] internal static extern IntPtr SCardStatus(IntPtr card, byte[] readerName, ref IntPtr readerLength, out IntPtr state, out IntPtr protocol, byte[] atr, ref IntPtr atrLength);
        [DllImport(Lib)] internal static extern IntPtr SCardTransmit(IntPtr card, ref IoRequest sendPci, byte[] send, IntPtr sendLength, IntPtr recvPci, byte[] recv, ref IntPtr recvLength);

        /// <summary>Throws for an error code: RemovedCardException where no card is in the reader.</summary>
        internal static long Check(IntPtr rc, string call)
        {
            long code = rc.ToInt64() & 0xFFFFFFFF;
            if (code == 0x8010000C || code == 0x80100069)
            {
                throw new RemovedCardException(call + ": no card in the reader");
            }
            if (code != 0 && code != NoReadersAvailable)
            {
                throw new Exception(string.Format("{0} failed: 0x{1:X8}", call, code));
            }
            return code;
        }
    }

    public class SCardContext : IDisposable
    {
        internal IntPtr Handle;

        public void Establish(SCardScope scope)
        {
            PcscLite.Check(PcscLite.SCardEstablishContext((IntPtr)scope, IntPtr.Zero, IntPtr.Zero, out Handle), "SCardEstablishContext");
        }

        public string[] GetReaders()
        {
            IntPtr length = IntPtr.Zero;
            if (PcscLite.Check(PcscLite.SCardListReaders(Handle, null, null, ref length), "SCardListReaders") != 0)
            {
                return new string[0];
            }
            byte[] buffer = new byte[length.ToInt64()];
            if (PcscLite.Check(PcscLite.SCardListReaders(Handle, null, buffer, ref length), "SCardListReaders") != 0)
            {
                return new string[0];
            }
            return Encoding.UTF8.GetString(buffer, 0, (int)length.ToInt64()).Split(new[] { '\0' }, StringSplitOptions.RemoveEmptyEntries);
        }

        public CardReader ConnectReader(string readerName, SCardShareMode mode, SCardProtocol protocol)
        {
            return new CardReader(this, readerName, mode, protocol);
        }

        public void Release()
        {
            if (Handle != IntPtr.Zero)
            {
                PcscLite.SCardReleaseContext(Handle);
                Handle = IntPtr.Zero;
            }
        }

        public void Dispose()
        {
            Release();
        }
    }

    /// <summary>A connection to the card in one reader.</summary>
    public class CardReader : IDisposable
    {
        private IntPtr card;
        public SCardProtocol ActiveProtocol { get; private set; }

        internal CardReader(SCardContext context, string readerName, SCardShareMode mode, SCardProtocol protocol)
        {
            PcscLite.Check(PcscLite.SCardConnect(context.Handle, readerName, (IntPtr)mode, (IntPtr)protocol, out card, out IntPtr active), "SCardConnect");
            ActiveProtocol = (SCardProtocol)active.ToInt64();
        }

        public ReaderStatus GetStatus()
        {
            byte[] name = new byte[1024];
            byte[] atr = new byte[33];
            IntPtr nameLength = (IntPtr)name.Length;
            IntPtr atrLength = (IntPtr)atr.Length;
            PcscLite.Check(PcscLite.SCardStatus(card, name, ref nameLength, out IntPtr _, out IntPtr _, atr, ref atrLength), "SCardStatus");
            return new ReaderStatus(atr.Take((int)atrLength.ToInt64()).ToArray());
        }

        internal byte[] Transmit(byte[] command)
        {
            var pci = new PcscLite.IoRequest { Protocol = (IntPtr)ActiveProtocol, PciLength = (IntPtr)(2 * IntPtr.Size) };
            byte[] response = new byte[65538];
            IntPtr length = (IntPtr)response.Length;
            PcscLite.Check(PcscLite.SCardTransmit(card, ref pci, command, (IntPtr)command.Length, IntPtr.Zero, response, ref length), "SCardTransmit");
            return response.Take((int)length.ToInt64()).ToArray();
        }

        public void Disconnect(SCardReaderDisposition disposition)
        {
            if (card != IntPtr.Zero)
            {
                PcscLite.SCardDisconnect(card, (IntPtr)disposition);
                card = IntPtr.Zero;
            }
        }

        public void Dispose()
        {
            Disconnect(SCardReaderDisposition.Leave);
        }
    }

    public class ReaderStatus
    {
        private readonly byte[] atr;

        internal ReaderStatus(byte[] atr)
        {
            this.atr = atr;
        }

        public byte[] GetAtr()
        {
            return atr;
        }
    }
}

namespace PCSC.Exceptions
{
    public class RemovedCardException : Exception
    {
        public RemovedCardException(string message) : base(message) { }
    }
}

namespace PCSC.Iso7816
{
    public enum IsoCase { Case1, Case2Short, Case3Short, Case4Short, Case2Extended, Case3Extended, Case4Extended }

    public class CommandApdu
    {
        private readonly IsoCase isoCase;
        public byte CLA { get; set; }
        public byte INS { get; set; }
        public byte P1 { get; set; }
        public byte P2 { get; set; }
        public byte[] Data { get; set; }
        /// <summary>Expected length; 0 asks for the most: 256 bytes in the short cases, 65536 in the extended.</summary>
        public int Le { get; set; }

        public CommandApdu(IsoCase isoCase, SCardProtocol protocol)
        {
            this.isoCase = isoCase;
        }

        /// <summary>The command's bytes as its case lays them out.</summary>
        internal byte[] ToArray()
        {
            var bytes = new List<byte> { CLA, INS, P1, P2 };
            int lc = Data == null ? 0 : Data.Length;
            switch (isoCase)
            {
                case IsoCase.Case2Short:
                    bytes.Add((byte)Le);
                    break;
                case IsoCase.Case3Short:
                case IsoCase.Case4Short:
                    bytes.Add((byte)lc);
                    bytes.AddRange(Data);
                    if (isoCase == IsoCase.Case4Short)
                    {
                        bytes.Add((byte)Le);
                    }
                    break;
                case IsoCase.Case2Extended:
                    bytes.AddRange(new byte[] { 0, (byte)(Le >> 8), (byte)Le });
                    break;
                case IsoCase.Case3Extended:
                case IsoCase.Case4Extended:
                    bytes.AddRange(new byte[] { 0, (byte)(lc >> 8), (byte)lc });
                    bytes.AddRange(Data);
                    if (isoCase == IsoCase.Case4Extended)
                    {
                        bytes.AddRange(new byte[] { (byte)(Le >> 8), (byte)Le });
                    }
                    break;
            }
            return bytes.ToArray();
        }
    }

    public class Response
    {
        private readonly byte[] data;
        public byte SW1 { get; }
        public byte SW2 { get; }
        public int StatusWord => (SW1 << 8) | SW2;
        public bool HasData => data.Length > 0;

        internal Response(byte[] raw)
        {
            if (raw.Length < 2)
            {
                throw new Exception("Response APDU without status word");
            }
            data = raw.Take(raw.Length - 2).ToArray();
            SW1 = raw[raw.Length - 2];
            SW2 = raw[raw.Length - 1];
        }

        public byte[] GetData()
        {
            return data;
        }
    }

    public class IsoReader
    {
        private readonly CardReader reader;
        public SCardProtocol ActiveProtocol => reader.ActiveProtocol;

        /// <summary>Connects to the card in the reader; releaseContextOnDispose is kept for the caller's signature.</summary>
        public IsoReader(SCardContext context, string readerName, SCardShareMode mode, SCardProtocol protocol, bool releaseContextOnDispose)
        {
            reader = context.ConnectReader(readerName, mode, protocol);
        }

        public Response Transmit(CommandApdu apdu)
        {
            return new Response(reader.Transmit(apdu.ToArray()));
        }

        public void Disconnect(SCardReaderDisposition disposition)
        {
            reader.Disconnect(disposition);
        }
    }
}

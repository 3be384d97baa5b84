/*
 * Finds smart-card readers and classifies their inserted cards over PC/SC, then passes certificate
 * reads on to card-specific classes. Each public method opens its own SCardContext with system
 * scope, establishes it and releases it before disposal, so no state is shared between calls.
 * GetReader and GetCardState both rely on GetAtr, which reads the card's ATR as an uppercase hex
 * string, or null on any failure. They then test that string against fixed prefix lists for two
 * card families. The two certificate readers do not check the card type, so the caller must pick
 * the one that matches, for example from GetCardState.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using ATrust.Logging;
using PCSC;
using PCSC.Exceptions;
using PCSC.Iso7816;

namespace LibActivationClient
{
    public class SmartCardHelper
    {
        /// <summary>
        /// Results of GetCardState: NoReader means only that the reader name was null, and NoCard
        /// means no ATR could be read.
        /// </summary>
        public enum CardState
        {
            NoReader = 0,
            NoCard,
            NoSupportedCard,
            AcosIdCard,
            CardOsCard
        }

        /// <summary>
        /// Connects to the named reader in shared mode with any protocol, then disconnects with the
        /// Reset disposition, which resets the card. There is no try/catch, so PC/SC errors reach
        /// the caller.
        /// </summary>
        public static void Reset(string readerName)
        {
            using (var context = new SCardContext())
            {
                context.Establish(SCardScope.System);

                var isoReader = new IsoReader(context, readerName,
                    SCardShareMode.Shared, SCardProtocol.Any, true);
                isoReader.Disconnect(SCardReaderDisposition.Reset);

                context.Release();
            }
        }

        /**
         * Returns a list of currently available readers on the system
         */
        public static string[] GetReaderList()
        {
            string[] result = null;
            using (var context = new SCardContext())
            {
                context.Establish(SCardScope.System);

                // The names returned here are the ones GetReader, GetCardState and Reset accept.
                result = context.GetReaders();

                context.Release();
            }
            return result;
        }

        /**
         *  Reads a X509 "client" certificate from the CardOS card that is inserted
         *  into the given reader
         */
        public static X509Certificate2 ReadCertificate(string readerName)
        {
            var cardOs = new CardOsCard();
            // InitCardOS must run before ReadCertificate, and any exception from either reaches
            // the caller.
            cardOs.InitCardOS(readerName);

            return cardOs.ReadCertificate();
        }

        /**
        *  Reads a X509 "client" certificate from the inserted ACOS classic card that is inserted
        *  into the given reader
        */
        public static X509Certificate2 ReadCertificateAcosId(string readerName)
        {
            var acosId = new AcosIdCard();
            // Init must run before ReadCertificate, and any exception from either reaches the
            // caller.
            acosId.Init(readerName);

            return acosId.ReadCertificate();
        }

        /**
         *  returns the card reader which has a supported card inserted
         */
        public static string GetReader()
        {
            // Holds the first reader, in enumeration order, whose card matches either family; it
            // stays null if no reader qualifies.
            string result = null;
            using (var context = new SCardContext())
            {
                context.Establish(SCardScope.System);
                var readers = context.GetReaders();
                if ((readers != null) && (readers.Length > 0))
                {
                    foreach (var reader in readers)
                    {
                        if (reader != null)
                        {
                            // GetAtr swallows its errors and returns null, so a failing reader is
                            // skipped instead of aborting the scan.
                            var atr = GetAtr(context, reader);
                            if (atr != null)
                            {
                                if (IsCardOsCard(atr))
                                {
                                    result = reader;
                                    break;
                                }
                                if (IsAcosIdCard(atr))
                                {
                                    result = reader;
                                    break;
                                }
                            }
                        }

                    }
                }

                context.Release();
            }
            return result;
        }

        /**
         *  returns the state of the card inserted into the given reader
         */
        public static CardState GetCardState(string readerName)
        {
            CardState result;
            using (var context = new SCardContext())
            {
                context.Establish(SCardScope.System);
                // The context is already established here, so even the null-reader path releases
                // it below.
                if (readerName == null)
                {
                    result = CardState.NoReader;
                }
                else
                {
                    var atr = GetAtr(context, readerName);
                    // A null ATR covers both a removed card and any other connection error, so
                    // NoCard can also mean the reader failed.
                    if (atr == null)
                    {
                        result = CardState.NoCard;
                    }
                    else
                    {
                        // CardOS is tested first, so an ATR matching both lists would be reported
                        // as CardOsCard.
                        if (IsCardOsCard(atr))
                        {
                            result = CardState.CardOsCard;
                        }
                        else if (IsAcosIdCard(atr))
                        {
                            result = CardState.AcosIdCard;
                        }
                        else
                        {
                            result = CardState.NoSupportedCard;
                        }
                    }
                }

                context.Release();
            }
            return result;
        }


        /**
         *  returns the ATR of the card inserted into the given readerName
         */
        private static string GetAtr(SCardContext context, string readerName)
        {
            string result = null;
            try
            {
                // The using block frees the card connection as soon as the status is read, and
                // shared mode leaves the card open to other applications.
                using (var card = context.ConnectReader(readerName, SCardShareMode.Shared, SCardProtocol.Any))
                {
                    result = ByteArrayToHexString(card.GetStatus().GetAtr());
                    MetaLogging.Instance().LogMessage("Reader " + readerName + " has card with ATR " + result + " inserted");
                }
            }
            catch (RemovedCardException)
            {
                // A missing card is logged as an ordinary message, not as an error.
                MetaLogging.Instance().LogMessage("Reader " + readerName + " has no card inserted");
            }
            catch (Exception e)
            {
                // Every other failure is logged as an error, and the method still returns null
                // instead of throwing.
                MetaLogging.Instance().LogError(e.Message, e);
            }
            return result;
        }

        /**
         *  returns true if the atr is one of card os card
         */
        private static Boolean IsCardOsCard(string atrHex)
        {
            var result = false;
            // Prefix matching accepts any bytes after the listed prefix, and the second, shorter
            // prefix accepts a wider range of ATRs. The comparison is case-sensitive, which works
            // because ByteArrayToHexString emits uppercase.
            if (atrHex.StartsWith("3BDF18008131FE588031B05202046405C903AC73B7B1D422"))
            {
                result = true;
            }
            else if (atrHex.StartsWith("3BDF18008131FE58803190"))
            {
                result = true;
            }
            return result;
        }

        /**
         *  returns true if the atr is one of the supported ACOS classic cards
         */
        private static Boolean IsAcosIdCard(string atrHex)
        {
            bool result = false;
            // Any one of the six prefixes is enough for a match, and the order of the tests does
            // not change the result.
            if (atrHex.StartsWith("3BDF96FF910131FE4680319052410264050200AC73D622C017"))
            {
                result = true;
            }
            else if (atrHex.StartsWith("3BDF18FF910131FE4680319052410264050200AC73D622C099"))
            {
                result = true;
            }
            else if (atrHex.StartsWith("3BDF97008131FE4680319052410364050201AC73D622C0F8"))
            {
                result = true;
            }
            else if (atrHex.StartsWith("3BDF97008131FE468031905241026405C903AC73D622C030"))
            {
                result = true;
            }
            else if (atrHex.StartsWith("3BDF96FF918131FE468031905241026405C903AC73D622C05F"))
            {
                result = true;
            }
            else if (atrHex.StartsWith("3BDF18FF918131FE468031905241026405C903AC73D622C0D1"))
            {
                result = true;
            }
            return result;
        }

        /**
         *  converts byte[] int hex-string
         */
        private static String ByteArrayToHexString(byte[] data)
        {
            // Writes two uppercase hex digits per byte with no separators: { 0x0A, 0xFF } becomes
            // "0AFF", and an empty array gives "".
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < data.Length; i++)
            {
                sb.Append(data[i].ToString("X2"));
            }

            return sb.ToString();
        }


    }
}

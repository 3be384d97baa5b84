// Example: activates the card in the reader as the activation client's caller does,
// or sets and reads a card's UPC status at Karamel with the Xccp certificate and server from the database (App.config).
// Usage: mono Example.exe <activation server URL> <prefix> <number> <email>
//        mono Example.exe upc <ExtCardNr> [status, e.g. CERTS_ISSUED]
using System;
using System.Security.Cryptography.X509Certificates;
using LibActivationClient;
using LibCommon;
using LibCommon.InputCheck;

namespace Example
{
    public class Program : IProgressReporter
    {
        public void setProgress(int percentFinished)
        {
            Console.WriteLine("Progress: " + percentFinished + "%");
        }

        public static int Main(string[] args)
        {
            if (args.Length >= 2 && args[0] == "upc")
            {
                return Upc(args[1], args.Length > 2 ? args[2] : null);
            }
            if (args.Length != 4)
            {
                Console.Error.WriteLine("Usage: Example.exe <activation server URL> <prefix> <number> <email>");
                return 2;
            }
            string url = args[0], prefix = args[1], number = args[2], email = args[3];
            if (!EMailCheck.IsValid(email))
            {
                Console.Error.WriteLine("Invalid email address: " + email);
                return 2;
            }
            string reader = SmartCardHelper.GetReader();
            SmartCardHelper.CardState state = SmartCardHelper.GetCardState(reader);
            Console.WriteLine("Reader: " + (reader ?? "none") + ", card: " + state);

            X509Certificate2 cert = null;
            if (state == SmartCardHelper.CardState.CardOsCard && new IssueCardOS(reader, url, prefix, number, email, new Program()).MyRunCardOS())
            {
                cert = SmartCardHelper.ReadCertificate(reader);
            }
            else if (state == SmartCardHelper.CardState.AcosIdCard)
            {
                int result = new IssueAcosID(reader, url, prefix, number, email, new Program()).Run();
                Console.WriteLine("IssueAcosID result: " + result);
                if (result == 0)
                {
                    cert = SmartCardHelper.ReadCertificateAcosId(reader);
                }
            }
            if (cert == null)
            {
                Console.Error.WriteLine("Activation failed");
                return 1;
            }
            Console.WriteLine(ReportUtil.GetIssueReport(cert, email));
            ReportUtil.AppendSuccessToCsv(cert, email);
            return 0;
        }

        private static int Upc(string extCardNr, string status)
        {
            if (status != null && !KaramelFunctions.SetUpcStatus(extCardNr, (KaramelFunctions.UPC_STATUS)Enum.Parse(typeof(KaramelFunctions.UPC_STATUS), status)))
            {
                Console.Error.WriteLine("Setting the UPC status failed");
                return 1;
            }
            if (!KaramelFunctions.GetUpcStatus(extCardNr, out KaramelFunctions.UPC_STATUS current))
            {
                Console.Error.WriteLine("Reading the UPC status failed");
                return 1;
            }
            Console.WriteLine("UPC status of " + extCardNr + ": " + current);
            return 0;
        }
    }
}

// Example: activates the card in the reader as the activation client's caller does.
// Usage: mono Example.exe <activation server URL> <prefix> <number> <email>
using System;
using System.Security.Cryptography.X509Certificates;
using LibActivationClient;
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
    }
}

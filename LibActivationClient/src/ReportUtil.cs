/*
 * Builds the German activation report text and a CSV statistics row from an issued certificate.
 * Both read the subject's CN value through GetOrdnungsbegriff. The report also converts the
 * certificate serial from hex to decimal, and the CSV step splits the CN at spaces into first and
 * last name.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using ATrust.Logging;
using Org.BouncyCastle.Math;

namespace LibActivationClient
{
	/// <summary>
	/// Class with helper methods for the process reporting and logging
	/// \ingroup grp_activation_client
	/// </summary>
	public class ReportUtil
	{
		public static string GetIssueReport(System.Security.Cryptography.X509Certificates.X509Certificate2 cert, string eMail)
		{
			string serialhex = cert.SerialNumber;
			// Parses the hex serial as a non-negative big integer, so long serials do not
			// overflow; for example, "0A1F" becomes "2591".
			var serialBigInt = new BigInteger(serialhex, 16);
			string serial = serialBigInt.ToString();
			string ordnungsbegriff = GetOrdnungsbegriff(cert);
			// The certificate is exported in DER form and Base64-encoded with line breaks
			// inserted.
			string certString = Convert.ToBase64String(cert.Export(X509ContentType.Cert), Base64FormattingOptions.InsertLineBreaks);
			return GetIssueReport(serialhex, serial, eMail, ordnungsbegriff, certString);
		}

		public static string GetIssueReport(string serialHex, string serial, string email, string ordnungsbegriff, string certString)
		{
			string nl = "\r\n";
			return "Ihre RK Chipkarte wurde mit folgenden Daten aktiviert:"+nl
				+nl
				+ nl+"Ordnungsbegriff: " + ordnungsbegriff+nl
				+"E-Mail Adresse: "+email+nl
				+nl
				+ nl+"Zertifikatsdaten:"+nl
				+"###################"+nl
				+"Zertifikatsseriennummer(dec): "+serial+nl
				+"Zertifikatsseriennummer(hex): "+ serialHex +nl
				+nl
				+ nl+"PIN: 123456"+nl
				+nl
				+ nl+"Bei der Einrichtung ihrer Registrierkasse,"+nl
				+ "kann ihnen nur der Hersteller selbst helfen.";
		}

		public static string GetOrdnungsbegriff(X509Certificate2 cert)
		{
			// Splits the subject at commas and returns the text after "CN=" in the first part
			// containing it. For example, "CN=First Last, O=Org" gives "First Last". Without a CN
			// it returns an empty string.
			string[] parts = cert.Subject.Split(',');
			foreach( string part in parts)
			{
				if (part.Contains("CN="))
				{
					return part.Trim().Substring("CN=".Length);
				}
			}
			return "";
		}

		/// <summary>
		/// Logs all issues to a csv file for further statistical analysis. 
		/// </summary>
		/// <param name="cert"></param>
		public static void AppendSuccessToCsv(X509Certificate2 cert, string mail)
		{
			// Any exception, such as a missing directory under BASE_PATH, is logged here and does
			// not propagate to the caller.
			try
			{
				AppendCertToCsv(cert, mail, "Erfolgreich");
			}
			catch (Exception ex)
			{
				MetaLogging.Instance().LogError("Error writing to csv " + ex.Message );
			}
		}


		/// <summary>
		/// Appends the certificate and success message to the file.
		/// </summary>
		/// <param name="cert"></param>
		/// <param name="result"></param>
		private static void AppendCertToCsv(X509Certificate2 cert, string mail, string result)
		{
			string ordnungsbegriff = GetOrdnungsbegriff(cert);
			// Only the first two space-separated tokens are kept: "A B C" gives A;B, and a single
			// token leaves the last-name column empty.
			var names = ordnungsbegriff.Split(' ');
			string vorname = names[0];
			string nachname = names.Length > 1 ? names[1] : "";
			string d = ";";
			// Semicolon-separated row of first name, last name, mail, local time in the current
			// culture's format, and the result text.
			string data = vorname + d + nachname + d + mail + d + DateTime.Now.ToString() + d + result;

			String pathFile = LibActivationClient.Constants.BASE_PATH + "Ausstellungen.csv";
			// File.AppendText creates the file if it is missing, and the using block closes it
			// after each row.
			using (StreamWriter sw = File.AppendText(pathFile))
			{
				sw.WriteLine(data);
			}
		}
	}
}

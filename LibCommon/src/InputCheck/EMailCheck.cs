namespace LibCommon.InputCheck
{
	public class EMailCheck
	{
		// http://dns.net/dnsrd/rfc/rfc2821.html
		public static bool IsValid(string email)
		{
			try 
			{
				// test if mail address is valid and does not get modified
				System.Net.Mail.MailAddress address = new System.Net.Mail.MailAddress(email);
				return (address.Address == email);
			}
			catch 
			{
				return false;
			}
		}
	}
}

using System;
using ATrust.Logging;

namespace LibActivationClient
{
	/// <summary>
	/// Wrapper class to log message either into file and to command line.
	/// Logging into the file is done via the ATrust.Logging framework
	/// \ingroup grp_activation_client
	/// </summary>
	public class Loggable
	{
		internal void LogDebug(string s)
		{
			Console.WriteLine(s);
			MetaLogging.Instance().LogDebug(s);
		}

		internal void LogError(string s)
		{
			Console.WriteLine(s);
			MetaLogging.Instance().LogError(s);
		}

		internal void LogMessage(string s)
		{
			Console.WriteLine(s);
			MetaLogging.Instance().LogMessage(s);
		}
	}
}

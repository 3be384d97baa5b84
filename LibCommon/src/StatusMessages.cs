 
/*
 * Static facade forwarding error and status lookups to SessionStatus unchanged, so callers get the
 * same texts and the same "Unbekannter" fallbacks.
 */
using System.Data.SqlClient;


namespace LibCommon
{
	public class StatusMessages
	{
		
		#region Public Methods
		// ----------------------------------------------------------------
		public static string GetErrorMsg(int code)
		{
			// The int is cast without a check, as in SessionStatus.errorMsg(int).
			return SessionStatus.errorMsg(code);
		}
		public static string GetErrorMsg(eErrorMessage code)
		{
			return SessionStatus.errorMsg(code);
		}
		// ----------------------------------------------------------------
		public static string GetStatusMsg(eStatusMessage msg)
		{
			return SessionStatus.statusMsg(msg);
		}
		// ----------------------------------------------------------------
		#endregion Public Methods
	}
}

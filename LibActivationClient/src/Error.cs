/*
 * Defines integer result codes, with zero meaning success.
 */
namespace LibActivationClient
{
	/// <summary>
	/// Explicit values keep each code's number fixed.
	/// </summary>
	internal enum Error : int
	{
		OK = 0,
		// Retry
		RECOVERABLE = 1,
		// Abort
		NOT_RECOVERABLE = 2
	}
}

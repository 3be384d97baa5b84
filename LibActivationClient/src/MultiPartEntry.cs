using System;

namespace LibActivationClient
{
	/// <summary>
	/// Multipart entry consisting of attributes name, filename, contentType and data.
	/// \ingroup grp_activation_client
	/// </summary>
	public class MultiPartEntry
	{
		public String name;
		public String fileName;
		public String contentType;
		public byte[] data;
	}
}

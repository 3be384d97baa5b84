using System;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json;

namespace LibActivationClient
{
	/// <summary>
	/// Wrapper class for Http responses
	/// \ingroup grp_activation_client
	/// </summary>
	public class HttpResponse
	{
		private readonly HttpResponseMessage message;

		public HttpResponse(HttpResponseMessage hr)
		{
			message = hr;
		}

		/// <summary>
		/// Returns the statuscode as HttpStatusCode
		/// </summary>
		/// <returns>HttpStatusCode of the response</returns>
		public HttpStatusCode GetStatusCode()
		{
			return message.StatusCode;
		}

		/// <summary>
		/// Returns the statuscode as integer
		/// </summary>
		/// <returns>Http response statuscode as int</returns>
		public int GetIntStatusCode()
		{
			return (int)message.StatusCode;
		}

		/// <summary>
		/// Convienience method for the check of the status code.
		/// In most cases the statuscode have to be in the 200 - 209 range.
		/// </summary>
		/// <returns>true if the status code is in the 200 - 209 range, otherwise false.
		/// </returns>
		public bool IsSuccessStatusCode()
		{
			return message.IsSuccessStatusCode;
		}

		public T GetJsonObject<T>()
		{
			String jsonString = GetStringData();
			return JsonConvert.DeserializeObject<T>(jsonString);
		}

		public string GetStringData()
		{
			string result;
			if (message.IsSuccessStatusCode)
			{
				HttpContent content = message.Content;
				if (content != null)
				{
					result = content.ReadAsStringAsync().Result;
				}
				else
				{
					throw new Exception("No content");
				}
			}
			else
			{
				throw new Exception("Bad status");
			}
			return result;
		}

		public byte[] GetByteArrayData()
		{
			byte[] result;
			if (message.IsSuccessStatusCode)
			{
				HttpContent content = message.Content;
				if (content != null)
				{
					result = content.ReadAsByteArrayAsync().Result;
				}
				else
				{
					throw new Exception("No content");
				}
			}
			else
			{
				throw new Exception("Bad status");
			}
			return result;
		}
	}
}

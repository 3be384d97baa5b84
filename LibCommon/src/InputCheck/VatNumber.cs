/*
 * Strips blanks from a prefixed number and checks it by prefix: each known prefix sets where the
 * digit part starts and how many digits may follow, and any other prefix fails.
 */
using System;
using System.Text.RegularExpressions;


namespace LibCommon.InputCheck
{
	public class VatNumber
	{
		public static void Format(ref string number)
		{
			if (number == null)
				return;

			number = number.Replace(" ", "");
			number = number.Replace("\r", "");
			number = number.Replace("\t", "");
			number = number.Replace("\b", "");
		}

		public static bool Check(string str)
		{
			if (str == null) return false;
			// The shortest input any branch can accept is a two-letter prefix plus eight digits,
			// so anything under five characters is rejected early.
			if (str.Length < 5) return false;

			try
			{
				int nMin = -1;
				int nMax = -1;
				int nStartPos = -1;

				if (str.StartsWith("ATU"))
				{
					nStartPos = 3;
					nMin = nMax = 8;
				}
				else if (str.StartsWith("DE"))
				{
					nStartPos = 2;
					nMin = nMax = 9;
				}
				else if (str.StartsWith("CZ"))
				{
					nStartPos = 2;
					nMin = 8;
					nMax = 10;
				}
				else if (str.StartsWith("IT"))
				{
					nStartPos = 2;
					nMin = nMax = 11;
				}
				else if (str.StartsWith("SK"))
				{
					nStartPos = 2;
					nMin = nMax = 10;
				}
				else if (str.StartsWith("SI"))
				{
					nStartPos = 2;
					nMin = nMax = 8;
				}
				else if (str.StartsWith("HU"))
				{
					nStartPos = 2;
					nMin = nMax = 8;
				}
				else
				{
					return false;
				}

				string rest_str = str.Substring(nStartPos);

				// The pattern is built per prefix; e.g. "CZ" yields ^[0-9]{8,10}$ for the rest
				// after two characters, and prefixes are matched case-sensitively by StartsWith.
				Regex reg = new Regex("^[0-9]{" + nMin + "," + nMax + "}$", RegexOptions.IgnoreCase);
				if(!reg.IsMatch(rest_str)) return false;

				return true;
			}
			catch (Exception)
			{
			}
			return false;
		}
	}
}

/*
 * Cleans a number into the form five digits, slash, four digits, which Check requires exactly;
 * Format removes blanks and slashes first, so a pre-slashed input is not slashed twice.
 */
using System;
using System.Text.RegularExpressions;


namespace LibCommon.InputCheck
{
	public class StNrNumber
	{
		public static void Format(ref string number)
		{
			if (number == null)
				return;

			number = number.Replace(" ", "");
			number = number.Replace("\r", "");
			number = number.Replace("\t", "");
			number = number.Replace("\b", "");
			number = number.Replace("/", "");
			number = number.Replace("\\", "");

			// insert slash
			if (number.Length >= 5)
				number = number.Insert(5, "/");

		}

		public static bool Check(string str)
		{
			if (str == null) return false;
			if (str.Length != 10) return false;

			try 
			{
				Regex reg = new Regex("^[0-9]{5}/[0-9]{4}$",RegexOptions.IgnoreCase);
				if(!reg.IsMatch(str)) return false;

				return true;
			}
			catch (Exception)
			{
			}
			return false;
		}
	}
}

/*
 * Strips blanks from a 13-digit number and checks its last digit against a weighted mod-10 check
 * digit; run Format first, since Check rejects any non-digit character.
 */
using System;
using System.Text.RegularExpressions;

namespace LibCommon.InputCheck
{
	public class GlnNumber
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

		public static bool Check(string input)
		{
			if (input == null) return false;

			try 
			{
				Regex reg = new Regex("^[0-9]{13}$",RegexOptions.IgnoreCase);
				if (!reg.IsMatch(input)) return false;
	
				long[] digits = new long[13];
				long sum = 0, remainder = 0;
		
				for (int i=0; i<13; i++)
				{
					digits[i] = input[i]-'0';
				}
				digits[1] *=3;
				digits[3] *=3;
				digits[5] *=3;
				digits[7] *=3;
				digits[9] *=3;
				digits[11] *=3;
			
				sum = 0;
				for (int i=0; i<12; i++)
				{
					sum += digits[i];
				}		
		
				// Digits at odd indexes weigh 3 and the others 1; e.g. a weighted sum of 87 needs
				// check digit 3, while a sum of 90 needs 0 because of the outer modulo.
				remainder = (10-(sum % 10)) % 10;
				if (digits[12] == remainder) 
				{
					return true;
				}
			} 
			catch (Exception)
			{
			}
			return false;
		}
	}
}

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
	
				long[] method = new long[13];
				long count = 0, remainder = 0;
		
				for (int i=0; i<13; i++)
				{
					method[i] = input[i]-'0';
				}
				method[1] *=3;
				method[3] *=3;
				method[5] *=3;
				method[7] *=3;
				method[9] *=3;
				method[11] *=3;
			
				count = 0;
				for (int i=0; i<12; i++)
				{
					count += method[i];
				}		
		
				remainder = (10-(count % 10)) % 10;
				if (method[12] == remainder) 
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

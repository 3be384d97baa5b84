/*
 * Parses a client's user-agent string into a program name and a Version, then looks that program
 * up in the BKU table to answer feature questions. MakeVersion turns loose version text into a
 * comparable four-part Version, and the three query methods open a default connection through
 * DbConn, compare each row's MinVersion with the given version, and close the connection before
 * returning. Failures in the try blocks yield null or false rather than an exception.
 */
using System;
using System.Data.SqlClient;
using System.Data;


namespace LibCommon
{

	public class UserAgent
	{

		public static Version MakeVersion(string sVersion)
		{
			Version vers = null;

            // E.g. "1_2-3X" becomes "1.2.3", and a bare "5" becomes "5.0" because Version needs at
            // least two parts.
            sVersion = sVersion.Replace('-', '.');
			sVersion = sVersion.Replace('_', '.');
			sVersion = sVersion.Replace("X", "");

			if (sVersion.IndexOf(".") < 0)
			{
				sVersion += ".0";
			}

			try
			{
				Version vers_temp = new Version(sVersion);

				int iMajor = vers_temp.Major;
				if (iMajor < 0) iMajor = 0;

				int iMinor = vers_temp.Minor;
				if (iMinor < 0) iMinor = 0;

				int iBuild = vers_temp.Build;
				if (iBuild < 0) iBuild = 0;

				int iRevision = vers_temp.Revision;
				if (iRevision < 0) iRevision = 0;

				vers = new Version(iMajor, iMinor, iBuild, iRevision);
			}
			catch (Exception)
			{
				vers = null;
			}

			return vers;
		}

		// ----------------------------------------------------------------
		public static bool ParseUserAgent(string useragent, out string program, out Version vers)
		{
			vers = null;
			program = "";

			string[] eles = useragent.Split(new char[] { '/', ' ' });
			if (4 != eles.Length) return false;

			if (string.Compare("citizen-card-environment", eles[0]) != 0) return false;

			program = eles[2];
			try
			{
				vers = MakeVersion(eles[3]);
			}
			catch (Exception)
			{
				return false;
			}

			// MakeVersion returns null instead of throwing, so this null check is what rejects
			// unparsable version text.
			return vers != null;
		}
		// ----------------------------------------------------------------
		public static bool IsPortable(string program, Version vers)
		{
			bool is_portable = false;
			SqlConnection conn = DbConn.OpenDefaultDbConn();

			if (null == conn) return false;

			try
			{
				SqlCommand com = new SqlCommand("SELECT MinVersion,portable FROM BKU where BkuName=@BkuName;", conn);

				SqlParameter paramBkuName = new SqlParameter("@BkuName", System.Data.SqlDbType.NVarChar, 128);
				paramBkuName.Value = program;
				com.Parameters.Add(paramBkuName);

				SqlDataReader read = com.ExecuteReader();
				// Several rows may share a name; each row whose MinVersion is not above vers
				// overwrites the result, so the last qualifying row in reader order decides.
				while (read.Read())
				{
					if (!(MakeVersion(read.GetString(0)) > vers))
					{
						is_portable = read.GetBoolean(1);
					}
				}

				read.Close();
				read.Dispose();
				read = null;
				com.Dispose();
				com = null;
			}
			catch (Exception)
			{
				is_portable = false;
			}

			DbConn.CloseDbConn(conn);
			conn = null;

			return is_portable;
		}
		// ----------------------------------------------------------------
		public static bool HasAtrustExt(string program, Version vers)
		{
			bool bHasAtrustExt = false;
			SqlConnection conn = DbConn.OpenDefaultDbConn();

			if (null == conn) return false;

			try
			{
				SqlCommand com = new SqlCommand("SELECT MinVersion,ATrustExt FROM BKU where BkuName=@BkuName;", conn);

				SqlParameter paramBkuName = new SqlParameter("@BkuName", System.Data.SqlDbType.NVarChar, 128);
				paramBkuName.Value = program;
				com.Parameters.Add(paramBkuName);

				SqlDataReader read = com.ExecuteReader();
				while (read.Read())
				{
					if (!(MakeVersion(read.GetString(0)) > vers))
					{
						bHasAtrustExt = read.GetBoolean(1);
					}
				}

				read.Close();
				read.Dispose();
				read = null;
				com.Dispose();
				com = null;
			}
			catch (Exception)
			{
				bHasAtrustExt = false;
			}

			DbConn.CloseDbConn(conn);
			conn = null;

			return bHasAtrustExt;
		}
		// ----------------------------------------------------------------
		public static bool CheckBkuOptions(string program, Version vers, bool CheckG2, bool CheckG3, bool CheckG4, bool CheckAcos)
		{
			bool bHasOption = false;
			SqlConnection conn = DbConn.OpenDefaultDbConn();

			if (null == conn) return false;

			try
			{
				SqlCommand com = new SqlCommand("SELECT MinVersion,G3,G2,ACOS,G4 FROM BKU where BkuName=@BkuName;", conn);

				SqlParameter paramBkuName = new SqlParameter("@BkuName", System.Data.SqlDbType.NVarChar, 128);
				paramBkuName.Value = program;
				com.Parameters.Add(paramBkuName);

				SqlDataReader read = com.ExecuteReader();
				while (read.Read())
				{
					// A qualifying row starts at true, then each requested flag overwrites it in
					// the order G2, G3, ACOS, G4, so with several flags set only the last one
					// checked counts; the loop stops at the first row yielding true.
					if (!(MakeVersion(read.GetString(0)) > vers))
					{
						bHasOption = true;
						if (CheckG2)
						{
							bHasOption = read.GetBoolean(2);
						}
						if (CheckG3)
						{
							bHasOption = read.GetBoolean(1);
						}
						if (CheckAcos)
						{
							bHasOption = read.GetBoolean(3);
						}
						if (CheckG4)
						{
							bHasOption = read.GetBoolean(4);
						}
						if (bHasOption)
						{
							break;
						}
					}
				}

				read.Close();
				read.Dispose();
				read = null;
				com.Dispose();
				com = null;
			}
			catch (Exception)
			{
				bHasOption = false;
			}

			DbConn.CloseDbConn(conn);
			conn = null;

			return bHasOption;
		}
		// ----------------------------------------------------------------
	}
}

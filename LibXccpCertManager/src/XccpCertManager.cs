/*
 * Caches the XCCP client certificate and server address in static fields shared by every caller.
 * getCert reloads the certificate either from the base64 PKCS#12 override or from the
 * general_config table. loadCert fills both the X509Certificate2 and the BouncyCastle Pkcs12Store
 * from the same bytes, so getCertBC returns whatever the last load produced. The server host and
 * port come from the same table, read by loadServerFromDb on first use or as a side effect of
 * loadCertFromDb.
 */
using ATrust.Logging;
using Org.BouncyCastle.Pkcs;
using System;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace LibXccpCertManager {
public class XccpCertManager {
	public static string dbConnString = "";
	public static string p12Override = "";
	public static string pwdOverride = "";

	/// <summary>
	/// Time of the last successful certificate load; failed loads do not update it, so the next
	/// getCert call tries again.
	/// </summary>
	private static DateTime lastcheck = DateTime.MinValue;

	private static X509Certificate2 cert = null;
	private static Pkcs12Store p12Store = null;
	private static string xccpServer = null;
	private static int xccpPort = 0;

	public static void getXccpServer(out string server, out int port) {
		if (xccpServer == null || xccpPort == 0) {
			loadServerFromDb();
		}
		server = xccpServer;
		port = xccpPort;
	}

	public static X509Certificate2 getCert() {
		// Reloads when nothing is cached, the last load is more than one day old, or the
		// certificate expires within 24 hours. For example, a certificate loaded at 08:00 is
		// reloaded on the first call after 08:00 the next day.
		if (cert == null || DateTime.Now - lastcheck > new TimeSpan(1, 0, 0, 0) || cert.NotAfter - DateTime.Now < new TimeSpan(24, 0, 0)) {
			if (p12Override != "" && pwdOverride != "") {
				cert = loadCert(p12Override, pwdOverride);
			} else {
				cert = loadCertFromDb();
			}

			if (cert != null) {
				lastcheck = DateTime.Now;
			}
		}

		return cert;
	}

	public static Pkcs12Store getCertBC() {
		getCert();
		return p12Store;
	}

	private static X509Certificate2 loadCert(string CertBase64, string CertPwd) {
		X509Certificate2 result = null;
		try {
			byte[] p12data = Convert.FromBase64String(CertBase64);
			result = new X509Certificate2(p12data, CertPwd, X509KeyStorageFlags.MachineKeySet);
			p12Store = new Pkcs12Store(new MemoryStream(p12data), CertPwd.ToCharArray());
		} catch (Exception ex) {
			MetaLogging.Instance().LogError("Import exception: " + ex.Message);
		}
		return result;
	}

	private static X509Certificate2 loadServerFromDb() {
		DbConnection conn = new DbConnection("");
		SqlCommand cmd = null;
		SqlDataReader reader = null;

		// Defaults are written before the query, so they remain if the connection or query fails
		// or the table lacks the keys; a port value that does not parse also keeps the default.
		xccpServer = "127.0.0.1";
		xccpPort = 4567;

		try {
			if (dbConnString == "") {
				conn.OpenFromConfig("ATrustDb");
			} else {
				conn.Open(dbConnString, DatabaseType.mssql);
			}

			cmd = new SqlCommand("SELECT [key],[value] from general_config where [key] in ('XccpServer', 'XccpPort')", conn.GetConnection_MSSQL());

			reader = cmd.ExecuteReader();
			while (reader.Read()) {
				String key = reader.GetString(0);
				String val = reader.GetString(1);
				if (key.ToLower() == "xccpserver") {
					xccpServer = val;
				} else if (key.ToLower() == "xccpport") {
					int port;
					if (Int32.TryParse(val, out port))
						xccpPort = port;
				}
			}
		} catch (Exception ex) {
			MetaLogging.Instance().LogError("loadServerFromDb: loading config table failed ", ex);
		} finally {
			close(conn, cmd, reader);
		}
		return cert;
	}

	private static X509Certificate2 loadCertFromDb() {
		X509Certificate2 result = null;
		// Cleared first so that getCertBC returns null rather than a stale store when the database
		// load fails.
		p12Store = null;

		DbConnection conn = new DbConnection("");
		SqlCommand cmd = null;
		SqlDataReader reader = null;

		string Xccpb64 = null;
		string Xccppwd = null;

		try {
			if (dbConnString == "") {
				conn.OpenFromConfig("ATrustDb");
			} else {
				conn.Open(dbConnString, DatabaseType.mssql);
			}

			cmd = new SqlCommand("SELECT [key],[value] from general_config where [key] in ('XccpB64', 'XccpPwd', 'XccpServer', 'XccpPort')", conn.GetConnection_MSSQL());

			reader = cmd.ExecuteReader();
			while (reader.Read()) {
				String key = reader.GetString(0);
				String val = reader.GetString(1);
				if (key.ToLower() == "xccpb64") {
					Xccpb64 = val;
				} else if (key.ToLower() == "xccppwd") {
					Xccppwd = val;
				} else if (key.ToLower() == "xccpserver") {
					xccpServer = val;
				} else if (key.ToLower() == "xccpport") {
					int port;
					if (Int32.TryParse(val, out port))
						xccpPort = port;
				}
			}

			// Runs after the reader loop so that both key and password are known. A missing row
			// leaves its value null, and loadCert then logs the failure and returns null.
			result = loadCert(Xccpb64, Xccppwd);
		} catch (Exception ex) {
			MetaLogging.Instance().LogError("loadCertFromDb: loading config table failed ", ex);
		} finally {
			close(conn, cmd, reader);
		}
		return result;
	}

	private static void close(DbConnection conn, SqlCommand cmd, SqlDataReader reader) {
		try {
			if (cmd != null) {
				cmd.Parameters.Clear();
				cmd.Dispose();
			}
			if (reader != null) {
				reader.Close();
				reader.Dispose();
			}
			if (conn != null) {
				conn.Close();
			}
			cmd = null;
			reader = null;
			conn = null;
		}
		catch (Exception ex) {
			MetaLogging.Instance().LogError("Exception closing DB objects: " + ex.Message);
		}
	}
}
}

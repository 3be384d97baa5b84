/*
 * Wraps one ADO.NET connection that is either a SQL Server SqlConnection or an OdbcConnection,
 * chosen by a DatabaseType. OpenFromConfig looks up a connection string and provider name in the
 * application configuration. Open(string, string) maps the provider name to a DatabaseType.
 * Open(string, DatabaseType) closes any previous connection and opens the new one. Callers get the
 * typed connection through the internal getters and must call Close, or the finalizer logs a
 * warning.
 */
using ATrust.Logging;
using System;
using System.Configuration;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.SqlClient;

namespace LibXccpCertManager {
public enum DatabaseType {
	mssql,
	odbc
}

public class DbConnection {

	private String m_ConnectionString;
	/// <summary>
	/// Set as soon as an open is attempted, even one that fails, and cleared only by Close; the
	/// finalizer reads it.
	/// </summary>
	private bool was_opend_but_not_closed;
	public int? CommandTimeout { get; set; } = null;

	public DatabaseType Type { get; protected set; }
	public System.Data.Common.DbConnection NativeConnection { get; set; }
	public string ProviderName {
		get => Type.ToString();
	}

	private string sid = "";

	public DbConnection(string sid = "") {
		this.sid = sid;
		this.was_opend_but_not_closed = false;
		CommandTimeout = null;
		NativeConnection = null;
		m_ConnectionString = "";
		Type = DatabaseType.mssql;
	}

	~DbConnection() {
		if (was_opend_but_not_closed == true) {
			MetaLogging.Instance().LogWarning(sid, "there is a connection, that wasn't closed!");
		}
	}

	/// <summary>
	/// Tries the connectionStrings section first. If that entry is missing, it falls back to
	/// appSettings and assumes SqlClient. Lookup failures are logged, not thrown, and the result
	/// comes from Open.
	/// </summary>
	public bool OpenFromConfig(string configval) {
		String connectionStr = "";
		String ProviderName = "";

		bool bOpen = false;
		try {
			connectionStr = ConfigurationManager.ConnectionStrings[configval].ConnectionString;
			bOpen = true;
		} catch (Exception ex) {
			MetaLogging.Instance().LogError("error get configstring " + configval, ex);
			bOpen = false;
		}

		try {
			ProviderName = ConfigurationManager.ConnectionStrings[configval].ProviderName;
		} catch (Exception ex) {
			MetaLogging.Instance().LogError("error get providername for connection " + configval, ex);
		}

		if (!bOpen) {
			try {
				connectionStr = ConfigurationManager.AppSettings[configval].ToString();
				ProviderName = "SqlClient";
				bOpen = true;
			} catch (Exception ex) {
				MetaLogging.Instance().LogError("error get configstring from appsettings " + configval, ex);
				bOpen = false;
			}
		}

		return Open(connectionStr, ProviderName);
	}

	/// <summary>
	/// Matching is case-insensitive. A provider name outside the four listed leaves Type as it was,
	/// which is mssql on a new object.
	/// </summary>
	public bool Open(string connStr, string ProviderName) {
		if (0 == string.Compare(ProviderName, "System.Data.SqlClient", true)) {
			Type = DatabaseType.mssql;
		} else if (0 == string.Compare(ProviderName, "SqlClient", true)) {
			Type = DatabaseType.mssql;
		} else if (0 == string.Compare(ProviderName, "mssql", true)) {
			Type = DatabaseType.mssql;
		} else if (0 == string.Compare(ProviderName, "odbc", true)) {
			Type = DatabaseType.odbc;
		}

		return Open(connStr, Type);
	}

	/// <summary>
	/// Returns false and leaves NativeConnection null when construction or Open throws; the
	/// connection string is stored only on success.
	/// </summary>
	public bool Open(string connStr, DatabaseType t) {
		if (NativeConnection != null) {
			Close();
		}

		was_opend_but_not_closed = true;
		Type = t;

		try {
			if (DatabaseType.mssql == Type) {
				NativeConnection = new SqlConnection(connStr);
			} else if (DatabaseType.odbc == Type) {
				NativeConnection = new OdbcConnection(connStr);
			}

			NativeConnection.Open();
		} catch (Exception ex) {
			MetaLogging.Instance().LogError(sid, "error open db connection", ex);
			NativeConnection = null;
			return false;
		}

		m_ConnectionString = connStr;
		return true;
	}

	public void Close() {
		was_opend_but_not_closed = false;
		if (NativeConnection == null) {
			return;
		}

		try {
			NativeConnection.Close();
			NativeConnection.Dispose();
			NativeConnection = null;
		} catch (Exception) { }
	}

	internal SqlConnection GetConnection_MSSQL() {
		return NativeConnection as SqlConnection;
	}

	internal OdbcConnection GetConnection_ODBC() {
		return NativeConnection as OdbcConnection;
	}
}
}

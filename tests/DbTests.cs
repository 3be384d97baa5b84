using System;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using LibCommon;
using LibXccpCertManager;
using Xunit;

namespace Tests
{
    [Collection("db")]
    public class ConfigValuesTests
    {
        private readonly DbFixture db;

        public ConfigValuesTests(DbFixture db)
        {
            this.db = db;
            ConfigValues.ResetConfig();
        }

        [Fact]
        public void ReadsTheConfigTableAndCachesUntilReset()
        {
            Assert.Equal("https://bku.example/online", ConfigValues.GetOnlineBkuURL());
            db.WithoutDatabase(() =>
            {
                Assert.Equal("https://bku.example/online", ConfigValues.GetOnlineBkuURL());
                ConfigValues.ResetConfig();
                Assert.Equal("https://bku.example/appsettings", ConfigValues.GetOnlineBkuURL());
            });
            ConfigValues.ResetConfig();
            Assert.Equal("from appSettings", ConfigValues.GetConfigString("OnlyInAppSettings"));
            Assert.Equal(7, ConfigValues.GetConfigInt("OnlyInAppSettings", 7));
            Assert.Equal("https://ws.example/rk", ConfigValues.GetWebServiceRegistrierkasseChip());
            Assert.Equal("https://ws.example/acos", ConfigValues.GetWebServiceAcos());
            Assert.Equal("https://ws.example/cardos", ConfigValues.GetWebServiceCardOS());
            Assert.Equal("https://ws.example/acosid", ConfigValues.GetWebServiceAcosId());
            Assert.Equal("https://ws.example/crs", ConfigValues.GetWebServiceOnlineCrs());

            // a NULL value fails the read, which leaves no connection open
            Func<int> open = () => IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpConnections()
                .Count(c => c.RemoteEndPoint.Port == db.Port && c.State == TcpState.Established);
            int before = open();
            Assert.False(ConfigValues.GetConfigFromConfigTable("NullValue", out _));
            Assert.Equal(before, open());
        }

        [Fact]
        public void ConvertsNumbersAndBooleans()
        {
            Assert.Equal(30, ConfigValues.EstimatedTimeForPinSet());
            Assert.Equal(60, ConfigValues.EstimatedTimeForCommand()); // not a number: the default
            Assert.Equal(5, ConfigValues.GetConfigInt("Missing", 5));
            Assert.Equal(0, ConfigValues.GetConfigInt("WithSemicolon", 0));
            Assert.True(ConfigValues.IsTestSystem());
            Assert.True(ConfigValues.CheckBoolean("FlagTrue", false));
            Assert.True(ConfigValues.CheckBoolean("Flag1", false));
            Assert.False(ConfigValues.CheckBoolean("FlagFalse", true));
            Assert.False(ConfigValues.CheckBoolean("FlagNo", true));
            Assert.False(ConfigValues.CheckBoolean("Flag0", true));
            Assert.True(ConfigValues.CheckBoolean("FlagOther", true));
            Assert.False(ConfigValues.CheckBoolean("Missing", false));
        }
    }

    [Collection("db")]
    public class DbConnTests
    {
        private readonly DbFixture db;

        public DbConnTests(DbFixture db)
        {
            this.db = db;
        }

        private static SqlCommand Insert(string key)
        {
            var cmd = new SqlCommand("INSERT INTO config ([key], [value]) VALUES (@key, @value)");
            cmd.Parameters.AddWithValue("@key", key);
            cmd.Parameters.AddWithValue("@value", "inserted");
            return cmd;
        }

        [Fact]
        public void ExecutesCommandsInTransactions()
        {
            Assert.True(DbConn.OpenDefaultDbConnWithTransaction(out SqlConnection conn, out SqlTransaction trans));
            SqlCommand cmd = Insert("InTransaction");
            cmd.Transaction = trans;
            Assert.True(DbConn.ExecuteCmd(cmd, conn));
            Assert.True(DbConn.Commit(trans));
            DbConn.CloseDbConn(conn);
            Assert.True(ConfigValues.GetConfigFromConfigTable("InTransaction", out string value));
            Assert.Equal("inserted", value);

            Assert.True(DbConn.ExecuteCmd(Insert("WithoutConnection")));
            Assert.True(ConfigValues.GetConfigFromConfigTable("WithoutConnection", out value));
            Assert.False(DbConn.ExecuteCmd(new SqlCommand("INSERT INTO nothing (a) VALUES ('b')")));
            Assert.False(DbConn.Commit(trans)); // already committed
        }

        [Fact]
        public void OpensNothingWithoutConnectionString()
        {
            try
            {
                db.ConnectionStrings.Remove("DefaultTable");
                db.SaveConfig();
                Assert.Null(DbConn.OpenDefaultDbConn());
                Assert.False(DbConn.ExecuteCmd(Insert("NoDb")));
            }
            finally
            {
                db.ConnectionStrings["DefaultTable"] = db.ConnectionString;
                db.SaveConfig();
            }
            db.WithoutDatabase(() => Assert.Null(DbConn.OpenDefaultDbConn()));
        }
    }

    [Collection("db")]
    public class UserAgentTests
    {
        private readonly DbFixture db;

        public UserAgentTests(DbFixture db)
        {
            this.db = db;
        }

        [Fact]
        public void ParsesUserAgents()
        {
            Assert.True(UserAgent.ParseUserAgent("citizen-card-environment/1.2 MOCCA/1.3.23", out string program, out Version vers));
            Assert.Equal("MOCCA", program);
            Assert.Equal(new Version(1, 3, 23, 0), vers);
            Assert.False(UserAgent.ParseUserAgent("citizen-card-environment/1.2 MOCCA", out program, out vers));
            Assert.False(UserAgent.ParseUserAgent("Mozilla/5.0 MOCCA/1.3", out program, out vers));
            Assert.Equal(new Version(4, 2, 0, 0), UserAgent.MakeVersion("4-2"));
            Assert.Equal(new Version(5, 0, 1, 0), UserAgent.MakeVersion("5_0_1X"));
            Assert.Equal(new Version(7, 0, 0, 0), UserAgent.MakeVersion("7"));
            Assert.Null(UserAgent.MakeVersion("a.b"));
        }

        [Fact]
        public void ChecksBkuOptionsFromVersion()
        {
            Version v13 = new Version(1, 3, 0, 0), v12 = new Version(1, 2, 9, 0), v42 = new Version(4, 2, 0, 0), v50 = new Version(5, 0, 0, 0);
            Assert.True(UserAgent.IsPortable("MOCCA", v13));
            Assert.False(UserAgent.IsPortable("MOCCA", v12));
            Assert.False(UserAgent.IsPortable("trustDesk", v50));
            Assert.True(UserAgent.HasAtrustExt("trustDesk", v42));
            Assert.False(UserAgent.HasAtrustExt("MOCCA", v13));
            Assert.False(UserAgent.HasAtrustExt("Unknown", v50));

            Assert.True(UserAgent.CheckBkuOptions("MOCCA", v13, true, false, false, false));
            Assert.False(UserAgent.CheckBkuOptions("MOCCA", v13, false, true, false, false));
            Assert.True(UserAgent.CheckBkuOptions("trustDesk", v42, false, true, false, false));
            Assert.True(UserAgent.CheckBkuOptions("trustDesk", v42, false, false, true, false));
            Assert.False(UserAgent.CheckBkuOptions("trustDesk", v42, false, false, false, true));
            Assert.True(UserAgent.CheckBkuOptions("trustDesk", v50, false, false, false, true));
            Assert.True(UserAgent.CheckBkuOptions("trustDesk", v42, false, false, false, false));
            Assert.False(UserAgent.CheckBkuOptions("MOCCA", v12, true, false, false, false));

            db.WithoutDatabase(() =>
            {
                Assert.False(UserAgent.IsPortable("MOCCA", v13));
                Assert.False(UserAgent.HasAtrustExt("trustDesk", v42));
                Assert.False(UserAgent.CheckBkuOptions("MOCCA", v13, true, false, false, false));
            });
        }
    }

    [Collection("db")]
    public class XccpDbTests
    {
        private readonly DbFixture db;

        public XccpDbTests(DbFixture db)
        {
            this.db = db;
        }

        [Fact]
        public void LoadsCertificateFromDatabaseOrOverride()
        {
            Assert.Equal("CN=Xccp Client", XccpCertManager.getCert().Subject);
            Assert.True(XccpCertManager.getCert().HasPrivateKey);
            Assert.NotNull(XccpCertManager.getCertBC());
            XccpCertManager.getXccpServer(out string server, out int port);
            Assert.Equal("127.0.0.1", server);
            Assert.Equal(db.XccpPort, port);

            try
            {
                XccpCertManager.p12Override = DbFixture.MakeP12("other");
                XccpCertManager.pwdOverride = "other";
                db.WithoutDatabase(() => Assert.Equal("CN=Xccp Client", XccpCertManager.getCert().Subject));
                XccpCertManager.pwdOverride = "wrong";
                Assert.Null(XccpCertManager.getCert());
            }
            finally
            {
                XccpCertManager.p12Override = XccpCertManager.pwdOverride = "";
            }
        }

        [Fact]
        public void OpensDbConnStringWhenSet()
        {
            try
            {
                XccpCertManager.dbConnString = db.ConnectionString;
                db.ConnectionStrings.Remove("ATrustDb");
                db.SaveConfig();
                Assert.NotNull(XccpCertManager.getCert());
                typeof(XccpCertManager).GetField("xccpServer", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
                XccpCertManager.getXccpServer(out string server, out int port); // loads the server from the database anew
                Assert.Equal(db.XccpPort, port);
            }
            finally
            {
                XccpCertManager.dbConnString = "";
                db.ConnectionStrings["ATrustDb"] = db.ConnectionString;
                db.SaveConfig();
            }
        }
    }

    [Collection("db")]
    public class DbConnectionTests
    {
        private readonly DbFixture db;

        public DbConnectionTests(DbFixture db)
        {
            this.db = db;
        }

        [Fact]
        public void OpensFromConfig()
        {
            var conn = new DbConnection("sid");
            Assert.True(conn.OpenFromConfig("ATrustDb"));
            Assert.Equal("mssql", conn.ProviderName);
            Assert.IsType<SqlConnection>(conn.NativeConnection);
            Assert.True(conn.OpenFromConfig("AppSettingsDb")); // not a connection string: appSettings
            conn.Close();
            Assert.Null(conn.NativeConnection);
            Assert.False(conn.OpenFromConfig("Missing"));
        }

        [Fact]
        public void OpensEachProvider()
        {
            var conn = new DbConnection();
            foreach (string provider in new[] { "mssql", "SqlClient", "System.Data.SqlClient" })
            {
                Assert.True(conn.Open(db.ConnectionString, provider));
                Assert.Equal(DatabaseType.mssql, conn.Type);
            }
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
            Assert.True(conn.Open("Driver=SQLite3;Database=" + file, "odbc"));
            Assert.Equal(DatabaseType.odbc, conn.Type);
            Assert.IsType<OdbcConnection>(conn.NativeConnection);
            conn.Close();
            File.Delete(file);
            Assert.False(conn.Open("Data Source=127.0.0.1," + DbFixture.FreePort() + ";Connect Timeout=2", "mssql"));
            Assert.Null(conn.NativeConnection);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Xunit;

namespace Tests
{
    /// <summary>Starts the SQL Server stand-in with the schema scripts and tests/data.sql, and points the app's config at it.</summary>
    public class DbFixture : IDisposable
    {
        public readonly string ConnectionString;
        public readonly string P12Base64;
        public readonly int XccpPort = FreePort();
        public readonly int Port = FreePort();
        private SqlServer.Server server;

        public DbFixture()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "RegistrierkasseChip.slnx")))
            {
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            }
            string[] scripts = { "LibCommon/sql/schema.sql", "LibXccpCertManager/sql/schema.sql", "tests/data.sql" };
            P12Base64 = MakeP12("xccp-secret");
            string data = Path.GetTempFileName();
            File.WriteAllText(data, "INSERT INTO general_config ([key], [value]) VALUES ('XccpB64', '" + P12Base64 + "'), ('XccpPwd', 'xccp-secret'), "
                + "('XccpServer', '127.0.0.1'), ('XccpPort', '" + XccpPort + "')");
            server = new SqlServer.Server(Port, scripts.Select(s => Path.Combine(root, s)).Concat(new[] { data }).ToArray());
            server.Start();
            ConnectionString = "Data Source=127.0.0.1," + Port + ";User ID=sa;Password=stand-in;Pooling=false;Connect Timeout=10";
            ConnectionStrings["DefaultTable"] = ConnectionString;
            ConnectionStrings["ATrustDb"] = ConnectionString;
            SaveConfig();
        }

        /// <summary>The app's connection strings (ATrustDb's provider is mssql) and its appSettings.</summary>
        public readonly Dictionary<string, string> ConnectionStrings = new Dictionary<string, string>();
        public readonly Dictionary<string, string> AppSettings = new Dictionary<string, string>
        {
            { "OnlyInAppSettings", "from appSettings" },
            { "OnlineBkuUrl", "https://bku.example/appsettings" },
        };

        /// <summary>Writes the test assembly's config file and makes it visible.</summary>
        public void SaveConfig()
        {
            AppSettings["AppSettingsDb"] = ConnectionString;
            new XElement("configuration",
                new XElement("connectionStrings", ConnectionStrings.Select(c => new XElement("add", new XAttribute("name", c.Key),
                    new XAttribute("connectionString", c.Value), new XAttribute("providerName", c.Key == "ATrustDb" ? "mssql" : "System.Data.SqlClient")))),
                new XElement("appSettings", AppSettings.Select(a => new XElement("add", new XAttribute("key", a.Key), new XAttribute("value", a.Value)))))
                .Save(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
            // Mono's RefreshSection does nothing, and System.Web's HttpRuntime (BkuTests) puts in a config system of its own
            // that does not read this file: let it do so first, then a new client config system reads the file anew.
            RuntimeHelpers.RunClassConstructor(typeof(System.Web.HttpRuntime).TypeHandle);
            Type client = typeof(ConfigurationManager).Assembly.GetType("System.Configuration.ClientConfigurationSystem");
            typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, Activator.CreateInstance(client, true));
        }

        /// <summary>Runs the action while no database answers.</summary>
        public void WithoutDatabase(Action action)
        {
            server.Stop();
            try
            {
                action();
            }
            finally
            {
                server.Start();
            }
        }

        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int free = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return free;
        }

        /// <summary>A self-issued certificate, valid from yesterday until the given time from now, and its private key.</summary>
        public static X509Certificate MakeCert(string subject, long serial, TimeSpan validFor, out AsymmetricKeyParameter privateKey)
        {
            var keys = new RsaKeyPairGenerator();
            keys.Init(new KeyGenerationParameters(new SecureRandom(), 1024));
            AsymmetricCipherKeyPair pair = keys.GenerateKeyPair();
            var gen = new X509V3CertificateGenerator();
            gen.SetSerialNumber(BigInteger.ValueOf(serial));
            gen.SetSubjectDN(new X509Name(subject));
            gen.SetIssuerDN(new X509Name(subject));
            gen.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            gen.SetNotAfter(DateTime.UtcNow.Add(validFor));
            gen.SetPublicKey(pair.Public);
            privateKey = pair.Private;
            return gen.Generate(new Asn1SignatureFactory("SHA256WITHRSA", pair.Private));
        }

        /// <summary>A PKCS#12 (BouncyCastle writes it with 3DES, which Mono imports) of a key and a certificate valid for an hour.</summary>
        public static string MakeP12(string password)
        {
            X509Certificate cert = MakeCert("CN=Xccp Client", 42, TimeSpan.FromHours(1), out AsymmetricKeyParameter key);
            var store = new Pkcs12Store();
            store.SetKeyEntry("xccp", new AsymmetricKeyEntry(key), new[] { new X509CertificateEntry(cert) });
            using (var stream = new MemoryStream())
            {
                store.Save(stream, password.ToCharArray(), new SecureRandom());
                return Convert.ToBase64String(stream.ToArray());
            }
        }

        public void Dispose()
        {
            server.Stop();
        }
    }

    [CollectionDefinition("db")]
    public class DbCollection : ICollectionFixture<DbFixture>
    {
    }
}

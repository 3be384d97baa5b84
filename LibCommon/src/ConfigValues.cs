/*
 * Resolves named settings by looking in a static in-process cache first, then in a database table
 * named config, then in the application's appSettings. Values found in the table stay cached until
 * ResetConfig clears the cache. Values taken from appSettings are not cached, so they are looked
 * up again on every call. Typed accessors parse the resulting string into ints or booleans, with
 * caller-supplied fallbacks. The database connection string itself comes only from the
 * connectionStrings section, so opening the connection does not recurse into this lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Configuration;
using System.Data.SqlClient;
using ATrust.Logging;

namespace LibCommon
{
    public class ConfigValues
    {
        /// <summary>
        /// Cache of values read from the config table, shared by all callers for the life of the
        /// process or until ResetConfig runs.
        /// </summary>
        private static Dictionary<String, String> configDic = new Dictionary<String, String>();

        private static String GetConnectionString(String db)
        {
            String connstr = "";
            try
            {
                // For a missing entry the indexer returns null, so reading ConnectionString
                // throws; the catch turns that into an empty string.
                connstr = ConfigurationManager.ConnectionStrings[db].ConnectionString;
            }
            catch (System.Exception)
            {
                connstr = "";
            }
            if (connstr == null)
            {
                connstr = "";
            }
            return connstr;
        }

        public static bool GetDefaultConnectionString(out String connstr)
        {
            // An empty string is reported as false, so DbConn.OpenDefaultDbConn returns null
            // instead of trying to connect.
            connstr = GetConnectionString("DefaultTable");
            if ((connstr == null) || (connstr.Length <= 0))
            {
                connstr = "";
                return false;
            }
            return true;
        }

        public static void ResetConfig()
        {
            configDic.Clear();    
        }

        public static String GetOnlineBkuURL()
        {
            return GetStringFromDB("OnlineBkuUrl");
        }

        public static int EstimatedTimeForPinSet()
        {
            return GetConfigInt("EstimatedTimeForPinSet", 2 * 60);
        }

        public static int EstimatedTimeForCommand()
        {
            return GetConfigInt("EstimatedTimeForCommand", 60);
        }

        public static int GetConfigInt(String name, int iDefValue)
        {
            String valueStr = GetStringFromDB(name);
            int value = 0;
            try
            {
                // An empty, missing or non-numeric value makes Parse throw, and the default is
                // used; e.g. with no EstimatedTimeForPinSet setting the result is 2 * 60 = 120.
                value = Int32.Parse(valueStr);
            }
            catch (System.Exception)
            {
                value = iDefValue;
            }
            return value;
        }

        public static bool IsTestSystem()
        {
            return CheckBoolean("TestSystem", false);
        }

        public static String GetConfigString(String name)
        {
            String value = "";
            try
            {
                // A key absent from appSettings yields null, so ToString throws and the empty
                // catch leaves the empty string.
                value = ConfigurationManager.AppSettings[name].ToString();
            }
            catch (System.Exception)
            {

            }
            return value;
        }

        public static bool CheckBoolean(String name, bool defValue)
        {
            String valueStr = GetStringFromDB(name);
            // Matching ignores case, so TRUE or Yes count as true. Any other text, including an
            // empty string, returns defValue.
            if (String.Compare(valueStr, "true", true) == 0)
            {
                return true;
            }
            if (String.Compare(valueStr, "1", true) == 0)
            {
                return true;
            }
            if (String.Compare(valueStr, "yes", true) == 0)
            {
                return true;
            }
            if (String.Compare(valueStr, "false", true) == 0)
            {
                return false;
            }
            if (String.Compare(valueStr, "no", true) == 0)
            {
                return false;
            }
            if (String.Compare(valueStr, "0", true) == 0)
            {
                return false;
            }
            return(defValue);
        }
       
        public static String GetWebServiceRegistrierkasseChip()
        {
            return GetStringFromDB("WebServiceRegistrierkasseChip");
        }

        public static String GetWebServiceAcos()
        {
            return GetStringFromDB("WebServiceACOS");
        }

        public static String GetWebServiceCardOS()
        {
            return GetStringFromDB("WebServiceCardOS");
        }

        public static String GetWebServiceAcosId()
        {
            return GetStringFromDB("WebServiceAcosId");
        }

        public static String GetWebServiceOnlineCrs()
        {
            return GetStringFromDB("WebServiceOnlineCrs");
        }

        private static String GetStringFromDB(String key)
        {
            if (configDic.ContainsKey(key))
            {
                try
                {
                    return (configDic[key]);
                }
                catch (System.Exception)
                {
                    //falls through
                }
            }
            String value;
            // Reached on a cache miss. A row found in the table is cached and returned even when
            // its value is empty.
            if (GetConfigFromConfigTable(key, out value))
            {
                try
                {
                    // Add throws if the key is already present; that error is ignored because the
                    // value is returned either way.
                    configDic.Add(key, value);
                }
                catch (System.Exception)
                {
                    //if error on adding, just ignore it and continue reading config from config table
                }
                return value;
            }
            // Either the key is not in the table or the database read failed. Fall back to
            // appSettings, which gives empty text if the key is absent there too.
            return(GetConfigString(key));
        }

        public static bool GetConfigFromConfigTable(String key, out String value)
        {
            // If the connection cannot be opened this is null, ExecuteReader then throws, and the
            // catch below returns false so the caller falls back to the config file.
            SqlConnection conn = DbConn.OpenDefaultDbConn();
            value = "";
            bool found = false;
            try
            {
                SqlCommand cmd = new SqlCommand("SELECT [value] FROM config WHERE [key]=@dbkey", conn);
                // The key is bound as a 64-character NVarChar parameter, and only the first
                // matching row is read.
                SqlParameter param = new SqlParameter("@dbkey", System.Data.SqlDbType.NVarChar, 64);
                param.Value = key;
                cmd.Parameters.Add(param);
                SqlDataReader rdr = cmd.ExecuteReader();
                if (rdr.Read())
                {
                    value = rdr.GetString(0);
                    MetaLogging.Instance().LogMessage("GetConfigFromConfigTable", key + "=" + value);
                    found = true;
                }
                rdr.Close();
                rdr.Dispose();
                rdr = null;
                cmd.Dispose();
            }
            catch (System.Exception e)
            {
                MetaLogging.Instance().LogError("GetConfigFromDb", "Exception reading from config table (will try to read from config file)", e);
                DbConn.CloseDbConn(conn);
                return false;
            }
            DbConn.CloseDbConn(conn);
            conn = null;
            if (found == false)
            {
                MetaLogging.Instance().LogWarning("GetConfigFromDb", key + " not found in config table (will try to read from config file)");
            }
            else if(String.IsNullOrWhiteSpace(value))
            {
                MetaLogging.Instance().LogWarning("GetConfigFromDb", "Value for " + key + " null or empty in config table");
            }

            return found;
        }
    }
}

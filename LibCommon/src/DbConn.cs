/*
 * Opens and closes SQL Server connections built from the default connection string, with helpers
 * for running a command and committing a transaction. The open functions log and return null or
 * false on failure instead of throwing. The caller owns any returned connection and must pass it
 * to CloseDbConn.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;
using ATrust.Logging;

namespace LibCommon
{
    public class DbConn
    {
        /// <summary>
        /// On true, the caller owns both conn and trans, must finish the transaction through
        /// Commit, and must release conn with CloseDbConn.
        /// </summary>
        public static bool OpenDefaultDbConnWithTransaction(out SqlConnection conn, out SqlTransaction trans)
        {
            trans = null;
            conn = OpenDefaultDbConn();
            if (conn == null)
            {
                return false;
            }
            trans = conn.BeginTransaction();
            if (trans == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// If Commit throws, a rollback is attempted and a failure there is only logged. The
        /// connection is left open either way.
        /// </summary>
        public static bool Commit(SqlTransaction trans)
        {
            try
            {
                trans.Commit();
            }
            catch (System.Exception exc1)
            {
                MetaLogging.Instance().LogError("Commit", "error in commit transaction", exc1);
                try
                {
                    trans.Rollback();
                }
                catch (System.Exception exc2)
                {
                    MetaLogging.Instance().LogError("Commit", "error in rollback transaction", exc2);
                }
                return false;
            }
            return true;
        }

        public static SqlConnection OpenDefaultDbConn()
        {
            String connstr;
            if(ConfigValues.GetDefaultConnectionString(out connstr) == false)
            {
                return null;
            }
            return OpenDbConn(connstr);
        }

        private static SqlConnection OpenDbConn(String connstr)
        {
            // The constructor throws on a malformed connection string and Open throws on an
            // unreachable server; both cases give null.
            SqlConnection conn = null;
            try
            {
                conn = new SqlConnection(connstr);
            }
            catch (System.Exception exc1)
            {
                MetaLogging.Instance().LogError("OpenDefaultDbConn", "error creating db connection",exc1);
                return null;
            }
            try
            {
                conn.Open();
            }
            catch (System.Exception exc2)
            {
                MetaLogging.Instance().LogError("OpenExamplecorpDbConn", "error opening examplecorp db connection", exc2);
                return null;
            }
            return conn;
        }

        /// <summary>
        /// Accepts null and swallows errors from Close and Dispose, so it can be called on any
        /// path.
        /// </summary>
        public static void CloseDbConn(SqlConnection conn)
        {
            if(conn == null)
            {
                return;
            }
            try
            {
                conn.Close();    
            }
            catch(System.Exception)
            {
            }
            try
            {
                conn.Dispose();
            }
            catch(System.Exception)
            {
            }
        }

        /// <summary>
        /// Opens its own connection for a single command and closes it afterwards. False means
        /// either no connection could be opened or the command threw.
        /// </summary>
        public static bool ExecuteCmd(SqlCommand cmd)
        {
            SqlConnection conn = OpenDefaultDbConn();
            if (conn == null)
            {
                return false;
            }
            bool rv = ExecuteCmd(cmd, conn);
            CloseDbConn(conn);
            return rv;
        }

        /// <summary>
        /// The connection is not closed here. If conn has a pending local transaction,
        /// cmd.Transaction must already be set, or SqlClient throws and false is returned.
        /// </summary>
        public static bool ExecuteCmd(SqlCommand cmd, SqlConnection conn)
        {
            try
            {
                cmd.Connection = conn;
                cmd.ExecuteNonQuery();
            }
            catch (System.Exception)
            {
                return false;
            }
            return true;
        }
    }
}

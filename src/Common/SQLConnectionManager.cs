/*
 * Hands out SQL Server connections in one of two modes: a fresh connection per call, or one
 * connection shared by all callers. BeginTransaction opens the shared connection; GetConnection
 * then returns it and ReturnConnection leaves it open; EndTransaction closes and clears it. The
 * shared state is one static field, so every thread sees the same mode.
 */
using System.Data.SqlClient;
using System.Data;

namespace BRAMETO.Common
{
    public class SQLConnectionManager
    {
        static SqlConnection sharedConnection = null;

        public static bool IsSharedConnection
        {
            get
            {
                if (sharedConnection != null)                
                    return true;                
                else                
                    return false;                
            }
        }

        /// <summary>
        /// With no shared connection, the new connection comes back unopened, and the caller must
        /// open it.
        /// </summary>
        public static SqlConnection GetConnection()
        {
            if (sharedConnection == null)
            {
                SqlConnection conn = new SqlConnection(SqlHelper.SQLConnectionString);               
                return conn;
            }
            else
            {               
                return sharedConnection;              
            }
        }

        public static void ReturnConnection(SqlConnection connection)
        {
            // While a shared connection exists, returning any connection does nothing, so the
            // shared one stays open until EndTransaction.
            if (sharedConnection == null)
            {
                if (connection.State == ConnectionState.Open)
                {
                    connection.Close();
                    connection = null;
                }
            }
        }

        public static void BeginTransaction()
        {
            if (sharedConnection == null)
            {
                sharedConnection = new SqlConnection(SqlHelper.SQLConnectionString);
                sharedConnection.Open();
            }
        }
        public static void EndTransaction()
        {
            // A shared connection that is not Open is left in place, so IsSharedConnection stays
            // true.
            if (sharedConnection != null && 
                sharedConnection.State == ConnectionState.Open)
            {
                sharedConnection.Close();
                sharedConnection = null;
            }
        }
    }
}

/*
 * Borrows a connection from SQLConnectionManager, runs one command on it and gives the connection
 * back. Each operation comes as a pair. The overload without a connection borrows one, forwards to
 * the overload that takes a connection and a transaction, and returns the connection afterwards.
 * That second overload builds its command through PrepareCommand. ExecuteReader works differently:
 * after a successful call the borrowed connection stays with the returned reader, so the caller
 * must dispose the reader to release it.
 */
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using BRAMETO.BusinessLogic;

namespace BRAMETO.Common
{
    /// <summary>
    /// Runs commands for the DAOs. Outside a transaction each call takes its own connection from
    /// SQLConnectionManager and gives it back; inside SQLConnectionManager.BeginTransaction all
    /// calls run on the shared connection, which is never closed here.
    /// </summary>
    public sealed class SqlHelper
    {
        /// <summary>
        /// Only static members are used, so the type is never instantiated.
        /// </summary>
        private SqlHelper() { }

        /// <summary>
        /// Chuỗi kết nối, đọc từ appSettings "SQLConnectionString" của chương trình gọi.
        /// </summary>
        public static string SQLConnectionString
        {
            // The AppSettings indexer gives null when the key is absent, so a missing setting
            // shows up as a null string here rather than an exception.
            get { return ConfigurationManager.AppSettings["SQLConnectionString"]; }
        }

        #region ExecuteNonQuery
        public static int ExecuteNonQuery(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            // The connection is returned in the finally block, so it goes back to the manager even
            // when the command throws.
            SqlConnection connection = SQLConnectionManager.GetConnection();
            try
            {
                return ExecuteNonQuery(connection, null, commandType, commandText, commandParameters);
            }
            finally
            {
                SQLConnectionManager.ReturnConnection(connection);
            }
        }

        public static int ExecuteNonQuery(SqlConnection connection, SqlTransaction transaction, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            using (SqlCommand cmd = PrepareCommand(connection, transaction, commandType, commandText, commandParameters))
            {
                int result = cmd.ExecuteNonQuery();
                // Clearing detaches the caller's SqlParameter objects from this command. SqlClient
                // refuses to add a parameter that still belongs to another command's collection,
                // so without this the same objects could not be passed to a second call.
                cmd.Parameters.Clear();
                return result;
            }
        }
        #endregion

        #region ExecuteReader
        /// <summary>
        /// The reader closes its own connection when it is disposed, but never the shared one.
        /// </summary>
        public static SqlDataReader ExecuteReader(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            SqlConnection connection = SQLConnectionManager.GetConnection();
            // The flag is read right after GetConnection, so it describes the connection just
            // borrowed and chooses the reader behaviour below.
            bool shared = SQLConnectionManager.IsSharedConnection;
            try
            {
                SqlCommand cmd = PrepareCommand(connection, null, commandType, commandText, commandParameters);
                return cmd.ExecuteReader(shared ? CommandBehavior.Default : CommandBehavior.CloseConnection);
            }
            catch
            {
                // The connection is returned here only on failure, because no reader exists yet to
                // close it; on success the reader owns it.
                SQLConnectionManager.ReturnConnection(connection);
                throw;
            }
        }

        public static SqlDataReader ExecuteReader(SqlConnection connection, SqlTransaction transaction, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            // Nothing is closed here: the caller keeps both the connection and the reader.
            SqlCommand cmd = PrepareCommand(connection, transaction, commandType, commandText, commandParameters);
            return cmd.ExecuteReader();
        }
        #endregion

        #region ExecuteDataset
        public static DataSet ExecuteDataset(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            SqlConnection connection = SQLConnectionManager.GetConnection();
            try
            {
                return ExecuteDataset(connection, null, commandType, commandText, commandParameters);
            }
            finally
            {
                SQLConnectionManager.ReturnConnection(connection);
            }
        }

        public static DataSet ExecuteDataset(SqlConnection connection, SqlTransaction transaction, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            using (SqlCommand cmd = PrepareCommand(connection, transaction, commandType, commandText, commandParameters))
            using (SqlDataAdapter da = new SqlDataAdapter(cmd))
            {
                DataSet ds = new DataSet();
                // PrepareCommand has already opened the connection, so Fill leaves it open, and
                // closing it is left to the caller or ReturnConnection.
                da.Fill(ds);
                cmd.Parameters.Clear();
                return ds;
            }
        }
        #endregion

        /// <summary>
        /// Opens the connection where needed, attaches the parameters (null ones are skipped, a
        /// null input value is sent as DBNull) and hands each stored-procedure call to
        /// LogBO.WriteLog before it runs.
        /// </summary>
        private static SqlCommand PrepareCommand(SqlConnection connection, SqlTransaction transaction, CommandType commandType, string commandText, SqlParameter[] commandParameters)
        {
            // Logging runs before the connection is opened, so a stored-procedure call is logged
            // even if opening or executing fails. Text commands are never logged.
            if (commandType == CommandType.StoredProcedure)
                LogBO.WriteLog(commandText, commandParameters);
            // A connection that is already open, such as the shared one, is reused as it is.
            if (connection.State != ConnectionState.Open)
                connection.Open();
            SqlCommand cmd = new SqlCommand(commandText, connection, transaction);
            cmd.CommandType = commandType;
            if (commandParameters != null)
            {
                foreach (SqlParameter p in commandParameters)
                {
                    if (p == null) continue;
                    // Without DBNull, SqlClient treats a null input value as a missing argument
                    // instead of SQL NULL. The caller's parameter object is changed in place, so
                    // its Value reads DBNull.Value after the call. Output and return-value
                    // parameters are left null for the server to fill.
                    if ((p.Direction == ParameterDirection.InputOutput || p.Direction == ParameterDirection.Input) && p.Value == null)
                        p.Value = System.DBNull.Value;
                    cmd.Parameters.Add(p);
                }
            }
            return cmd;
        }
    }
}

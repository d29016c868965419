/*
 * Runs SQL text against Oracle using the connection string read from LosConnectionString.
 * GetRecord fills a DataTable from a query, and ExecuteNonQuery runs a statement through Dapper.
 * Each call opens its own connection and closes and disposes it in finally, so nothing is held
 * between calls. Exceptions from opening or executing reach the caller.
 */
using Dapper;
using System;


using System.Data;

using Oracle.ManagedDataAccess.Client;

namespace pl_nach_kyc_console
{
    public class DbConnectionHandler
    {

        /// <summary>
        /// Created for each handler, which also rereads the app settings into AppConfigManager's
        /// shared static fields.
        /// </summary>
        AppConfigManager appConfiguration = new AppConfigManager();

        private string _connectionString = null;

        private string _ConnectionName = null;


        public DbConnectionHandler()
        {
            connectionString = appConfiguration.LosConnectionString;
        }

        public string connectionString
        {
            get
            {
                return _connectionString;
            }
            set
            {
                _connectionString = value;
            }
        }
        public string ConnectionName
        {
            get
            {
                return _ConnectionName;
            }
            set
            {
                _ConnectionName = value;
            }
        }
        /// <summary>
        /// queryName is run as the adapter's select text, and dt receives one row per result row;
        /// an empty result returns a table with no rows.
        /// </summary>
        public DataTable GetRecord(string queryName)
        {
            DataTable dt = new DataTable();
            OracleConnection sqlConnection = new OracleConnection(connectionString);
            try
            {
                sqlConnection.Open();
                OracleDataAdapter da = new OracleDataAdapter(queryName, sqlConnection);
                da.Fill(dt);
                return dt;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (sqlConnection.State == ConnectionState.Open) sqlConnection.Close();
                sqlConnection.Dispose();
            }
        }





        public int ExecuteNonQuery(string query)
        {
            int result = -1;
            OracleConnection connection = new OracleConnection();

            try
            {
                using (connection = new OracleConnection(connectionString))
                {
                    connection.Open();
                    // Dapper returns the number of rows the driver reports as affected, and that
                    // becomes the method's result.
                    result = SqlMapper.Execute(connection, query, commandType: CommandType.Text);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (connection.State == ConnectionState.Open) connection.Close();
                connection.Dispose();
            }

            return result;
        }

    }

}

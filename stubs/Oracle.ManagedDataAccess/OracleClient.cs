// Stand-in for the ODP.NET client (Oracle.ManagedDataAccess.Client), which no registry here serves
// for .NET Framework. It holds only the members the program calls and hands each call on to MariaDB
// through MySqlConnector: HOST, PORT and SERVICE_NAME of the Oracle connection string become the
// server, port and database; User Id and Password stay; Open switches the session to sql_mode=ORACLE.
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace Oracle.ManagedDataAccess.Client
{
    /// <summary>
    /// Maps only a Data Source written as a descriptor with HOST, PORT and SERVICE_NAME; a TNS
    /// alias or an EZ Connect string such as host:port/service, which ODP.NET accepts, leaves the
    /// server unset here.
    /// </summary>
    public sealed class OracleConnection : DbConnection
    {
        private readonly MySqlConnection _connection = new MySqlConnection();
        private string _connectionString;

        public OracleConnection() { }

        public OracleConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString
        {
            get { return _connectionString; }
            set
            {
                _connectionString = value;
                var builder = new MySqlConnectionStringBuilder
                {
                    Server = Find(value, @"\(HOST=([^)]*)\)"),
                    Database = Find(value, @"\(SERVICE_NAME=([^)]*)\)"),
                    UserID = Find(value, @"User Id=([^;]*)"),
                    Password = Find(value, @"Password=([^;]*)"),
                };
                var port = Find(value, @"\(PORT=([^)]*)\)");
                if (port != null) builder.Port = uint.Parse(port);
                _connection.ConnectionString = builder.ConnectionString;
            }
        }

        private static string Find(string connectionString, string pattern)
        {
            var match = Regex.Match(connectionString ?? "", pattern, RegexOptions.IgnoreCase);
            return match.Success ? match.Groups[1].Value.Trim() : null;
        }

        internal MySqlConnection Connection { get { return _connection; } }

        public override string Database { get { return _connection.Database; } }
        public override string DataSource { get { return _connection.DataSource; } }
        public override string ServerVersion { get { return _connection.ServerVersion; } }
        public override ConnectionState State { get { return _connection.State; } }

        public override void Open()
        {
            _connection.Open();
            using (var command = new MySqlCommand("SET SESSION sql_mode='ORACLE'", _connection))
                command.ExecuteNonQuery();
        }

        public override void Close() { _connection.Close(); }
        public override void ChangeDatabase(string databaseName) { _connection.ChangeDatabase(databaseName); }
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { return _connection.BeginTransaction(isolationLevel); }
        protected override DbCommand CreateDbCommand() { return _connection.CreateCommand(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _connection.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Has only the constructor and Fill(DataTable) of the ODP.NET adapter, sharing the wrapped
    /// connection.
    /// </summary>
    public sealed class OracleDataAdapter
    {
        private readonly MySqlDataAdapter _adapter;

        public OracleDataAdapter(string selectCommandText, OracleConnection selectConnection)
        {
            _adapter = new MySqlDataAdapter(selectCommandText, selectConnection.Connection);
        }

        public int Fill(DataTable dataTable) { return _adapter.Fill(dataTable); }
    }
}

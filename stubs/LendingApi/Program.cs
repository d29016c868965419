// Stand-in for the two servers the UMRN sync talks to: the lending query API (lms_query_gen), which
// runs SQL on the LOS database, and the public eNach API (enach_public), which looks up NACH sources
// and mandates. Both are served here from MariaDB (see stubs/schema.sql).
// Usage: LendingApi.exe [prefix, default http://127.0.0.1:5080/] [MySqlConnector connection string]
using System;
using System.IO;
using System.Net;
using System.Text;
using MySqlConnector;
using Newtonsoft.Json.Linq;

namespace LendingApi
{
    /// <summary>
    /// Serves each request in turn on one thread, dispatching on the URL path alone; any exception
    /// thrown while handling a request, including a database error, answers 500 with the
    /// exception's message as plain text, so a caller can read a MariaDB error in the body.
    /// </summary>
    class Program
    {
        private static string _connectionString = "Server=127.0.0.1;User ID=nach;Password=nach";

        static void Main(string[] args)
        {
            var prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:5080/";
            if (args.Length > 1) _connectionString = args[1];
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("Listening on " + prefix);
            while (true)
            {
                var context = listener.GetContext();
                try
                {
                    Handle(context);
                }
                catch (Exception ex)
                {
                    Write(context, 500, ex.Message);
                }
            }
        }

        private static void Handle(HttpListenerContext context)
        {
            string body;
            using (var reader = new StreamReader(context.Request.InputStream)) body = reader.ReadToEnd();
            switch (context.Request.Url.AbsolutePath)
            {
                case "/lms_query_gen/api/v1/QueryExecute/getQueryData":
                    Query(context, context.Request.QueryString["QUERY"], true);
                    break;
                case "/lms_query_gen/api/v1/QueryExecute":
                    Query(context, (string)JObject.Parse(body)["query"], false);
                    break;
                case "/tw/enach_public/api/v1/eNach/RetrieveSource":
                    Lookup(context, "select id, 'source' as `object`, mandate from enach.source where id = @id", (string)JObject.Parse(body)["id"]);
                    break;
                case "/tw/enach_public/api/v1/eNach/RetrieveMandate":
                    Lookup(context, "select id, 'mandate' as `object`, status, umrn from enach.mandate where id = @id", (string)JObject.Parse(body)["id"]);
                    break;
                default:
                    Write(context, 404, "Not found");
                    break;
            }
        }

        // Runs the SQL in Oracle mode; a query answers its rows' first column, a statement the rows it changed.
        private static void Query(HttpListenerContext context, string sql, bool read)
        {
            var rows = new JArray();
            using (var connection = new MySqlConnection(_connectionString))
            {
                connection.Open();
                new MySqlCommand("SET SESSION sql_mode='ORACLE'", connection).ExecuteNonQuery();
                var command = new MySqlCommand(sql, connection);
                if (read)
                {
                    using (var reader = command.ExecuteReader())
                        while (reader.Read())
                            rows.Add(new JObject { ["outputData"] = reader.IsDBNull(0) ? null : Convert.ToString(reader.GetValue(0)) });
                }
                else
                {
                    rows.Add(new JObject { ["outputData"] = command.ExecuteNonQuery().ToString() });
                }
            }
            Write(context, 200, new JObject { ["outputData"] = rows }.ToString());
        }

        private static void Lookup(HttpListenerContext context, string sql, string id)
        {
            JObject data = null;
            using (var connection = new MySqlConnection(_connectionString))
            {
                connection.Open();
                var command = new MySqlCommand(sql, connection);
                command.Parameters.AddWithValue("@id", id);
                using (var reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        data = new JObject();
                        for (int i = 0; i < reader.FieldCount; i++)
                            data[reader.GetName(i)] = reader.IsDBNull(i) ? null : reader.GetString(i);
                    }
                }
            }
            var response = data == null
                ? new JObject { ["status"] = "FAIL", ["apiStatus"] = "NOT_COMPLETED", ["responseMsg"] = "No record for id " + id }
                : new JObject { ["status"] = "SUCCESS", ["apiStatus"] = "COMPLETED", ["data"] = data };
            Write(context, 200, response.ToString());
        }

        private static void Write(HttpListenerContext context, int statusCode, string text)
        {
            var bytes = Encoding.UTF8.GetBytes(text);
            context.Response.StatusCode = statusCode;
            context.Response.ContentType = statusCode == 200 ? "application/json" : "text/plain";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}

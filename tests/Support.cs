/*
 * Starts the LendingApi stub once for every test class in the "LendingApi" collection and stops it
 * after them. Support starts the built executables under mono and rewrites the console program's
 * config. It also seeds and reads the MariaDB tables directly, outside the program, so that tests
 * can set state up and check it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using MySqlConnector;
using Xunit;

namespace pl_nach_kyc_console.Tests
{
    // Runs the API stand-in (stubs/LendingApi) on this machine while the tests of the collection run.
    public sealed class LendingApiFixture : IDisposable
    {
        /// <summary>
        /// The port must match the one that the constructor polls.
        /// </summary>
        public const string Url = "http://127.0.0.1:5081/";
        /// <summary>
        /// The field initializer starts the server before the constructor body polls for it.
        /// </summary>
        private readonly Process _process = Support.Mono("LendingApi.exe", Url);

        public LendingApiFixture()
        {
            // Waits up to 50 × 200 ms, about 10 s, for the port to accept connections; if it never
            // does, the constructor returns anyway and the tests fail on their requests.
            for (int i = 0; i < 50; i++)
            {
                try { new TcpClient("127.0.0.1", 5081).Close(); return; }
                catch (SocketException) { Thread.Sleep(200); }
            }
        }

        public void Dispose()
        {
            _process.Kill();
            _process.WaitForExit();
        }
    }

    /// <summary>
    /// xUnit runs tests of one collection one after another, so the classes sharing this shared
    /// database never clear or seed it at the same time.
    /// </summary>
    [CollectionDefinition("LendingApi")]
    public class LendingApiCollection : ICollectionFixture<LendingApiFixture> { }

    public static class Support
    {
        private const string ConnectionString = "Server=127.0.0.1;User ID=nach;Password=nach";

        public static Process Mono(string exe, string arguments)
        {
            // The path is quoted so a base directory with spaces stays one argument to mono.
            return Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe) + "\" " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            });
        }

        // Runs the built program with BaseUrl at the given server and Publicurl at publicUrl (else the same);
        // returns what it printed.
        public static string RunSync(string url, string publicUrl = null)
        {
            // Overwrites the config beside the program before each run. The two route prefixes
            // match the paths the stub serves, so url must end with a slash.
            File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "pl_nach_kyc_console.exe.config"),
                "<configuration><appSettings><add key=\"BaseUrl\" value=\"" + url + "lms_query_gen/api/v1/\" />" +
                "<add key=\"Publicurl\" value=\"" + (publicUrl ?? url) + "tw/enach_public/api/v1/\" /></appSettings></configuration>");
            var process = Mono("pl_nach_kyc_console.exe", "");
            // With standard input closed, any console read in the program returns at once instead
            // of waiting.
            process.StandardInput.Close();
            // Output is read to the end before WaitForExit, so a full output pipe cannot block the
            // child while this waits.
            var output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output;
        }

        // Values go in as @p0, @p1, ...
        public static object Execute(string sql, params object[] values)
        {
            using (var connection = new MySqlConnection(ConnectionString))
            {
                connection.Open();
                var command = new MySqlCommand(sql, connection);
                for (int i = 0; i < values.Length; i++) command.Parameters.AddWithValue("@p" + i, values[i]);
                // Gives the first column of the first row, DBNull for a NULL column, and null when
                // no row comes back, as with the deletes.
                return command.ExecuteScalar();
            }
        }

        public static void Clear()
        {
            // One command carries all five deletes as a batch, emptying every table the seeds and
            // the enach lookups use.
            Execute("delete from lms_los.Tbl_Nach_Registration; delete from lms_los.pl_loan_master; delete from lms_los.KARZA_KYC_DETAILS;" +
                " delete from enach.source; delete from enach.mandate");
        }

        // A registration whose UMRN is still empty, with its loan and its customer's KYC row.
        public static void SeedRegistration(string mandateId, string loanNo, string customerId)
        {
            // application_id takes the loan number (@p1 used twice), linking the registration to
            // its loan row; umrn_code is left unset on both the registration and the KYC row, so
            // it starts NULL.
            Execute("insert into lms_los.Tbl_Nach_Registration (mandate_id, loan_no, application_id) values (@p0, @p1, @p1);" +
                " insert into lms_los.pl_loan_master (application_id, customer_id, loan_date) values (@p1, @p2, '2024-01-15');" +
                " insert into lms_los.KARZA_KYC_DETAILS (cust_id) values (@p2)", mandateId, loanNo, customerId);
        }

        // The umrn_code of the registration and of its customer's KYC row.
        public static object[] Umrns(string mandateId, string customerId)
        {
            // A missing row gives null here, unlike a NULL column, which gives DBNull.
            return new[]
            {
                Execute("select umrn_code from lms_los.Tbl_Nach_Registration where mandate_id = @p0", mandateId),
                Execute("select umrn_code from lms_los.KARZA_KYC_DETAILS where cust_id = @p0", customerId),
            };
        }
    }
}

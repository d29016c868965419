/*
 * Calls three ApiManager request methods against the LendingApi stub. The tests check that each
 * call returns a tuple whose first item is the parsed response and whose second is the response
 * text. On an error status or a refused connection, the first item is a default response and the
 * second carries the error.
 */
using System;
using Xunit;

namespace pl_nach_kyc_console.Tests
{
    [Collection("LendingApi")]
    public class ApiManagerTests
    {
        /// <summary>
        /// The stub answers both the POST route and its getQueryData GET subroute under this base.
        /// </summary>
        private const string QueryUrl = LendingApiFixture.Url + "lms_query_gen/api/v1/QueryExecute";

        [Fact]
        public void AuthorizationRequestsPostAndGetJson()
        {
            Support.Clear();
            Support.SeedRegistration("src_1", "LN1", "C1");
            var api = new ApiManager();

            // The update hits the one seeded KYC row, so the stub's statement path answers a
            // single entry holding the count "1".
            var posted = api.InvokeGetHttpClientWithAuthorizationRequest<QueryExecuteResponse, QueryExecuteRequest>(
                new QueryExecuteRequest { query = "update lms_los.KARZA_KYC_DETAILS set umrn_code = 'U1' where cust_id = 'C1'" }, QueryUrl);
            var got = api.InvokeGetHttpClientWithAuthorizationRequestsss<QueryExecuteResponse, object>(
                null, QueryUrl + "/getQueryData?QUERY=" + Uri.EscapeDataString("select umrn_code from lms_los.KARZA_KYC_DETAILS"));

            // The GET reads back the value the POST just wrote, which proves the POST reached the
            // database.
            Assert.Equal("1", posted.Item1.outputData[0].outputData);
            Assert.Equal("U1", got.Item1.outputData[0].outputData);
            // Item2 is the raw response body, so the quoted value appears in it.
            Assert.Contains("\"U1\"", got.Item2);
        }

        [Fact]
        public void AnErrorStatusGivesADefaultResponseAndTheServersMessage()
        {
            // The unknown table makes the stub's MariaDB call throw, so it answers 500 with the
            // database message, which must reach Item2.
            var result = new ApiManager().InvokePostHttpClients<QueryExecuteResponse, QueryExecuteRequest>(
                new QueryExecuteRequest { query = "update lms_los.no_such_table set x = 1" }, QueryUrl);
            // An unknown route gets the stub's 404, so the mandate response stays at its default
            // with null data.
            var mandate = new ApiManager().InvokePostHttpClient<MandatePostResponseConsole, newCustPaymentRequest>(
                new newCustPaymentRequest { id = "src_1" }, LendingApiFixture.Url + "no/such/route");

            Assert.Null(result.Item1.outputData);
            Assert.Contains("no_such_table", result.Item2);
            Assert.Null(mandate.data);
        }

        [Fact]
        public void AnUnreachableServerGivesADefaultResponseAndTheError()
        {
            // Nothing listens on port 1, so the connection is refused before any HTTP exchange.
            const string Unreachable = "http://127.0.0.1:1/";
            var api = new ApiManager();

            foreach (var result in new[]
            {
                api.InvokeGetHttpClientWithAuthorizationRequest<QueryExecuteResponse, QueryExecuteRequest>(new QueryExecuteRequest(), Unreachable),
                api.InvokePostHttpClients<QueryExecuteResponse, QueryExecuteRequest>(new QueryExecuteRequest(), Unreachable),
                api.InvokeGetHttpClientWithAuthorizationRequestsss<QueryExecuteResponse, object>(null, Unreachable),
            })
            {
                Assert.Null(result.Item1.outputData);
                Assert.Contains("HttpRequestException", result.Item2);
            }
        }
    }
}

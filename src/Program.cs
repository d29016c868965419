/*
 * Runs a batch that copies UMRN codes from a remote mandate service into two Oracle tables. It
 * fetches pending mandate, loan and customer triples through a query-executing web API. For each
 * triple it calls RetrieveSource to get a mandate id, then RetrieveMandate to get its UMRN, and
 * sends UPDATE statements back through the same API. Request objects are reused across rows and
 * overwritten before each call. A successful run exits with code 0; an unhandled exception is
 * printed and the console waits for Enter.
 */
using pl_nach_kyc_console.DTO;
using System;
using System.Linq;
using pl_nach_kyc_console.DTO.Response;
using Newtonsoft.Json;

namespace pl_nach_kyc_console
{
    class Program
    {
        static void Main(string[] args)
        {
            int flag = 0;
            AppConfigManager appConfig = new AppConfigManager();
            DbConnectionHandler dbConnection = new DbConnectionHandler();

            var response = new DTO.Response.Response<GetEnachResponse>();
            eNachGetRequest enachget = new eNachGetRequest();

            newCustPaymentRequest newRes = new newCustPaymentRequest();
            eNachDataRequest nachRes = new eNachDataRequest();
            QueryExecuteRequest queryExecuteRequest = new QueryExecuteRequest();
            QueryExecuteResponse queryExecuteResponse = new QueryExecuteResponse();
            try
            {
                Console.WriteLine("-----Process Started-----");

                string url = appConfig.BaseUrl + "QueryExecute/getQueryData";

                // Selects mandate_id, loan_no and customer_id joined by '|' as OutputData. Only
                // loans from a fixed date onward whose KYC row has no umrn_code yet are included,
                // so customers updated below are not selected on later runs.
                queryExecuteRequest.query = "select t.mandate_id || '|' || t.loan_no || '|' || p.customer_id OutputData from lms_los.Tbl_Nach_Registration  t,lms_los.pl_loan_master p,lms_los.KARZA_KYC_DETAILS f where  p.loan_date>='1/oct/2023' and t.application_id = p.application_id  and p.customer_id=f.cust_id and  f.umrn_code is null";
                // The SQL travels URL-encoded in the QUERY parameter of a GET; for example, a
                // space becomes %20.
                url = url + "?QUERY=" + Uri.EscapeDataString(queryExecuteRequest.query);

                Console.WriteLine("-----Process API Invoke Start-----");
                QueryExecuteResponse queryExecuteResponse1 = new QueryExecuteResponse();
                try
                {
                    queryExecuteResponse1 = new ApiManager().InvokeGetHttpClientWithoutRequest<QueryExecuteResponse>(url, null);
                }
                catch (Exception ex)
                {
                    // On failure queryExecuteResponse1 stays the fresh instance with null
                    // outputData, so no rows are processed and the run still reports completion.
                    Console.WriteLine((ex.InnerException ?? ex).ToString());
                }
                Console.WriteLine("-----Process API Invoke Completed-----");

                if (queryExecuteResponse1.outputData != null)
                {
                    string url2 = appConfig.Publicurl + "eNach/RetrieveSource";
                    string url3 = appConfig.Publicurl + "eNach/RetrieveMandate";

                    for (int i = 0; i < queryExecuteResponse1.outputData.Count; i++)
                    {
                        // A row such as "M1|L7|C3" splits into mandate M1, loan L7 and customer
                        // C3. A row with fewer than three fields throws, and the outer catch then
                        // ends the whole run.
                        string[] inputString = queryExecuteResponse1.outputData[i].outputData.Split('|');

                        Console.WriteLine(i);
                        Console.WriteLine("-----API call 1-----");

                        enachget.MandateCode = inputString[0];
                        enachget.LoanNo = inputString[1];
                        enachget.customer_id = inputString[2];

                        Console.WriteLine("-----API Call 2-----");

                        newRes.id = enachget.MandateCode;

                        // InvokePostHttpClient returns an empty instance on a non-success status,
                        // so data is null and the else branch prints Not Completed. A network or
                        // JSON error propagates to the outer catch instead.
                        MandatePostResponseConsole newResponse = new ApiManager().InvokePostHttpClient<MandatePostResponseConsole, newCustPaymentRequest>(newRes, url2);
                        if (newResponse.data != null)
                        {
                            nachRes.id = newResponse.data.mandate;
                            if (nachRes.id != null)
                            {
                                int count = 0;
                                string url4 = appConfig.BaseUrl + "QueryExecute";
                                // The mandate id from RetrieveSource is the id sent here, and the
                                // response's umrn is the value written to both tables.
                                eNachDataResponse nachResult = new ApiManager().InvokePostHttpClient<eNachDataResponse, eNachDataRequest>(nachRes, url3);

                                if (nachResult.data != null)
                                {
                                    string update1 = "update lms_los.Tbl_Nach_Registration t set t.umrn_code='" + EscapeSql(nachResult.data.umrn) + "' where t.mandate_id='" + EscapeSql(enachget.MandateCode) + "' and t.loan_no='" + EscapeSql(enachget.LoanNo) + "'";
                                    queryExecuteRequest.query = update1;
                                    // InvokePostHttpClients returns failures as text in Item2
                                    // rather than throwing, and only Item1 is kept, so a failed
                                    // update does not stop the loop.
                                    queryExecuteResponse = new ApiManager().InvokePostHttpClients<QueryExecuteResponse, QueryExecuteRequest>(queryExecuteRequest, url4).Item1;

                                    string count1 = "select count(*) OutputData from lms_los.KARZA_KYC_DETAILS t where t.CUST_ID='" + EscapeSql(enachget.customer_id) + "' ";
                                    string url5 = appConfig.BaseUrl + "QueryExecute/getQueryData";
                                    url = url5 + "?QUERY=" + Uri.EscapeDataString(count1);

                                    QueryExecuteResponse queryExecuteResponse2 = new QueryExecuteResponse();

                                    try
                                    {
                                        queryExecuteResponse2 = new ApiManager().InvokeGetHttpClientWithoutRequest<QueryExecuteResponse>(url, null);
                                        // The error is printed and count stays 0, so the second
                                        // update is skipped, if the GET fails, outputData is null
                                        // or empty, or the text is not an integer.
                                        count = Convert.ToInt32(queryExecuteResponse2.outputData[0].outputData);
                                    }
                                    catch (Exception ex)
                                    {
                                        Console.WriteLine((ex.InnerException ?? ex).ToString());
                                    }

                                    if (count > 0)
                                    {
                                        // Sets umrn_code on every KYC row of this customer, which
                                        // removes the customer from the initial selection on the
                                        // next run.
                                        string update2 = "update lms_los.KARZA_KYC_DETAILS t set t.umrn_code='" + EscapeSql(nachResult.data.umrn) + "' where t.CUST_ID='" + EscapeSql(enachget.customer_id) + "'";
                                        queryExecuteRequest.query = update2;
                                        queryExecuteResponse = new ApiManager().InvokePostHttpClients<QueryExecuteResponse, QueryExecuteRequest>(queryExecuteRequest, url4).Item1;
                                    }
                                }
                            }
                        }
                        else
                        {
                            flag = 0;
                            Console.WriteLine("-----Not Completed-----");
                        }
                    }
                }
                Console.WriteLine("-----Process Completed-----");
                // Exit ends the process here, so Console.ReadLine below is reached only after an
                // exception.
                Environment.Exit(0);
            }
            catch (Exception ex)
            {
                response.status = ResponseTypeContants.ERROR;
                response.apiStatus = ApiStatusConstants.NOT_COMPLETED;
                response.responseMsg = ex.ToString();
                Console.WriteLine(response.responseMsg);
            }

            Console.ReadLine();
        }

        /// <summary>
        /// Doubles each single quote so a value stays inside its quoted SQL literal; for example,
        /// O'Neil becomes O''Neil. null stays null and concatenates as an empty literal ''.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}

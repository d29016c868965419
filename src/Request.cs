/*
 * Request payload types, serialized by Json.NET with their property names as JSON keys. Program
 * sends newCustPaymentRequest, eNachDataRequest and QueryExecuteRequest, and uses eNachGetRequest
 * to hold one row's parsed fields.
 */
using pl_nach_kyc_console.DTO;
using System;

namespace pl_nach_kyc_console
{
    class Request
    {

    }


    public class ConsoleRequest
    {
        public eNachGetRequest enachget { get; set; }

        public newCustPaymentRequest newCustPayment { get; set; }
    }

    /// <summary>
    /// Program sets only MandateCode, LoanNo and customer_id, overwriting them for each row; the
    /// int members keep 0.
    /// </summary>
    public class eNachGetRequest
    {
        public string MandateCode { get; set; }
        public int ApplicationId { get; set; }
        public string LoanNo { get; set; }

        public string customer_id { get; set; }
        public int statusId { get; set; }
        public int flag { get; set; }

    }

    public class newCustPaymentRequest
    {
        /// <summary>
        /// Posted to RetrieveSource as {"id": mandate code}.
        /// </summary>
        public string id { get; set; }       

    }

    public class enachDebitRequest
    {
        public string debtor_account_name { get; set; }
        public string debtor_agent_code { get; set; }
        public string debtor_account_number { get; set; }
        public string date_first_collection { get; set; }
        public string frequency { get; set; }
        public string amount_maximum { get; set; }
        public string debtor_account_type { get; set; }
        public string reference1 { get; set; }
        public string date_final_collection { get; set; }
        public string amount_collection { get; set; }
        public string creditor_agent_code { get; set; }
        public string creditor_utility_code { get; set; }
        public string category_code { get; set; }
        public string debtor_email { get; set; }
        public string debtor_mobile { get; set; }
    }
    public class eNachDataRequest
    {
        /// <summary>
        /// Carries the mandate id taken from RetrieveSource's data.mandate when posting to
        /// RetrieveMandate.
        /// </summary>
        public string id { get; set; }
    }

    public class SmsRequest
    {
        public string clientID { get; set; }
        public int messageType { get; set; }
        public string receipientNo { get; set; }
        public string message { get; set; }
    }

    public class QueryExecuteRequest
    {
        /// <summary>
        /// Holds SQL text, sent as the JSON body {"query": ...} for POSTs to QueryExecute.
        /// </summary>
        public string query { get; set; }
    }
}

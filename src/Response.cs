/*
 * Response shapes that Json.NET fills from the services' JSON. Matching is by property name and
 * case-insensitive, JSON keys with no matching property are ignored, and absent keys leave
 * defaults. A null reference such as data or outputData is therefore the usual sign that a reply
 * carried nothing usable. Program reads MandatePostResponseConsole.data.mandate,
 * eNachDataResponse.data.umrn and QueryExecuteResponse.outputData. Value-typed members such as
 * int, bool and DateTime make deserialization throw when the JSON holds null there.
 */
using Newtonsoft.Json;
using pl_nach_kyc_console.DTO;
using System;
using System.Collections.Generic;

namespace pl_nach_kyc_console
{
    /// <summary>
    /// Serves as the type argument of the status envelope Program builds for error reporting;
    /// Program never sets its lists.
    /// </summary>
    public class GetEnachResponse
    {
        public List<eNachUpdate> updateList { get; set; }

        public List<enachDtl> dtlList { get; set; }

    }


    /// <summary>
    /// Json.NET's case-insensitive matching binds keys such as mandate_code as well as
    /// MANDATE_CODE. A JSON null in APPLICATION_ID, MANDATE_TYPE or either DateTime member makes
    /// deserialization fail.
    /// </summary>
    public class eNachUpdate
    {
        public string MANDATE_CODE { get; set; }
        public int APPLICATION_ID { get; set; }
        public string MANDATE_ID { get; set; }
        public string MCUST_ID { get; set; }
        public string MBANK_ID { get; set; }
        public int MANDATE_TYPE { get; set; }
        public string BANK_CODE { get; set; }
        public DateTime REGISTER_DATE { get; set; }
        public DateTime ACKNOWLEDGE_DATE { get; set; }
        public string STATUS_ID { get; set; }
        public string LOAN_NO { get; set; }
        public string REGISTER_BY { get; set; }

    }

    /// <summary>
    /// ProductId, amounts, BankId and AccountType are int, so a JSON null in any of them throws;
    /// dates and contact fields are strings.
    /// </summary>
    public class enachDtl
    {
        public string MandateCode { get; set; }
        public string CustomerId { get; set; }
        public int ProductId { get; set; }
        public int CollectionAmt { get; set; }
        public int MaximumAmt { get; set; }
        public string FirstDate { get; set; }
        public string Finaldate { get; set; }
        public string Frequency { get; set; }
        public int BankId { get; set; }
        public string bankAccNo { get; set; }
        public string IFSC { get; set; }
        public string CustomerName { get; set; }
        public int AccountType { get; set; }
        public string ContactNo { get; set; }
        public string EmailId { get; set; }

    }

    public class NewCustPayment
    {
        public string id { get; set; }
        /// <summary>
        /// JsonProperty maps the JSON key "object", a C# keyword, onto _object.
        /// </summary>
        [JsonProperty("object")]
        public string _object { get; set; }
        /// <summary>
        /// int, so a created value outside Int32 range, or null, makes deserialization throw.
        /// </summary>
        public int created { get; set; }
        public bool livemode { get; set; }
        public Metadatares1 metadata { get; set; }
        public string client_secret { get; set; }
        public string flow { get; set; }
        /// <summary>
        /// EmailId belongs to this type only, not to Data.
        /// </summary>
        public string EmailId { get; set; }
        public NachDebiters1 nach_debit { get; set; }
        public string origin { get; set; }
        public Redirectres1 redirect { get; set; }
        public string type { get; set; }
        public string status { get; set; }
        public string agent { get; set; }
        public string bank_account { get; set; }
        public string customer { get; set; }
        public string mandate { get; set; }
    }
    /// <summary>
    /// Empty, so any JSON object given for metadata deserializes into it with all its keys dropped.
    /// </summary>
    public class Metadatares1
    {
    }

    public class NachDebiters1
    {
        public string debtor_account_name { get; set; }
        public string debtor_agent_code { get; set; }
        public string debtor_account_number { get; set; }
        public string date_first_collection { get; set; }
        public string frequency { get; set; }
        /// <summary>
        /// amount_maximum is int here, while enachDebitRequest and NachDebitres keep it as a
        /// string.
        /// </summary>
        public int amount_maximum { get; set; }
        public string debtor_account_type { get; set; }
        public string reference1 { get; set; }
        public string date_final_collection { get; set; }
        public string creditor_agent_code { get; set; }
        public string creditor_utility_code { get; set; }
        public string debtor_agent_mmbid { get; set; }
        public string debtor_agent_name { get; set; }
        public string debtor_email { get; set; }
        public string debtor_mobile { get; set; }
        public string debtor_pan { get; set; }
        public string amount_collection { get; set; }
        public string category_code { get; set; }
        public string category_description { get; set; }
        public string creditor_agent_mmbid { get; set; }
        public string creditor_agent_name { get; set; }
        public string creditor_name { get; set; }
        public string debtor_phone { get; set; }
        public string instrument { get; set; }
        public string occurrence_sequence_type { get; set; }
        public string reference2 { get; set; }
        public string variant { get; set; }
    }

    /// <summary>
    /// Same four string members as Redirect and Redirectres.
    /// </summary>
    public class Redirectres1
    {
        public string url { get; set; }
        public string auth_mode { get; set; }
        public string return_url { get; set; }
        public string short_url { get; set; }
    }
    /// <summary>
    /// Reply envelope of RetrieveSource; Program checks only that data is non-null and then reads
    /// data.mandate.
    /// </summary>
    public class MandatePostResponseConsole
    {
        public string status { get; set; }
        public string apiStatus { get; set; }
        public string responseMsg { get; set; }
        public Data data { get; set; }
        /// <summary>
        /// Each element is this namespace's ErrorList with errorCode, errorMessage and errorType.
        /// It is not the List&lt;Error&gt; type of the same name in DTO.Response, since that
        /// namespace is not imported here.
        /// </summary>
        public List<ErrorList> errorList { get; set; }

    }
    public class Data
    {
        public string id { get; set; }
        public string @object { get; set; }
        /// <summary>
        /// int here but string in Data1. A null or out-of-range value throws inside
        /// InvokePostHttpClient, which has no catch, so the exception reaches Main's outer catch
        /// and ends the run.
        /// </summary>
        public int created { get; set; }
        public bool livemode { get; set; }
        public Metadata metadata { get; set; }
        public string client_secret { get; set; }
        public string flow { get; set; }
        public NachDebit nach_debit { get; set; }
        public string origin { get; set; }
        public Redirect redirect { get; set; }
        public string type { get; set; }
        public string status { get; set; }
        public string agent { get; set; }
        public string bank_account { get; set; }
        public string customer { get; set; }
        /// <summary>
        /// Program treats a null mandate as nothing to retrieve and moves on to the next row.
        /// </summary>
        public string mandate { get; set; }
    }

    public class ErrorList
    {
        public string errorCode { get; set; }
        public string errorMessage { get; set; }
        public string errorType { get; set; }
    }

    /// <summary>
    /// Same members as NachDebiters1, including int amount_maximum.
    /// </summary>
    public class NachDebit
    {
        public string debtor_account_name { get; set; }
        public string debtor_agent_code { get; set; }
        public string debtor_account_number { get; set; }
        public string date_first_collection { get; set; }
        public string frequency { get; set; }
        public int amount_maximum { get; set; }
        public string debtor_account_type { get; set; }
        public string reference1 { get; set; }
        public string date_final_collection { get; set; }
        public string creditor_agent_code { get; set; }
        public string creditor_utility_code { get; set; }
        public string debtor_agent_mmbid { get; set; }
        public string debtor_agent_name { get; set; }
        public string debtor_email { get; set; }
        public string debtor_mobile { get; set; }
        public string debtor_pan { get; set; }
        public string amount_collection { get; set; }
        public string category_code { get; set; }
        public string category_description { get; set; }
        public string creditor_agent_mmbid { get; set; }
        public string creditor_agent_name { get; set; }
        public string creditor_name { get; set; }
        public string debtor_phone { get; set; }
        public string instrument { get; set; }
        public string occurrence_sequence_type { get; set; }
        public string reference2 { get; set; }
        public string variant { get; set; }
    }

    public class Redirect
    {
        public string url { get; set; }
        public string auth_mode { get; set; }
        public string return_url { get; set; }
        public string short_url { get; set; }
    }
    public class Metadatares
    {
    }

    /// <summary>
    /// Same member names as NachDebit but every one a string, so numeric JSON values are kept as
    /// their text.
    /// </summary>
    public class NachDebitres
    {
        public string amount_collection { get; set; }
        public string amount_maximum { get; set; }
        public string category_code { get; set; }
        public string category_description { get; set; }
        public string creditor_agent_code { get; set; }
        public string creditor_agent_mmbid { get; set; }
        public string creditor_agent_name { get; set; }
        public string creditor_name { get; set; }
        public string creditor_utility_code { get; set; }
        public string date_final_collection { get; set; }
        public string date_first_collection { get; set; }
        public string debtor_account_name { get; set; }
        public string debtor_account_number { get; set; }
        public string debtor_account_type { get; set; }
        public string debtor_agent_code { get; set; }
        public string debtor_agent_name { get; set; }
        public string debtor_agent_mmbid { get; set; }
        public string debtor_email { get; set; }
        public string debtor_mobile { get; set; }
        public string debtor_pan { get; set; }
        public string debtor_phone { get; set; }
        public string frequency { get; set; }
        public string instrument { get; set; }
        public string occurrence_sequence_type { get; set; }
        public string reference1 { get; set; }
        public string reference2 { get; set; }
        public string variant { get; set; }
    }

    public class Redirectres
    {
        public string url { get; set; }
        public string auth_mode { get; set; }
        public string return_url { get; set; }
        public string short_url { get; set; }
    }


    /// <summary>
    /// Reply envelope of RetrieveMandate; Program uses data.umrn when data is non-null.
    /// </summary>
    public class eNachDataResponse
    {
        public string status { get; set; }
        public string apiStatus { get; set; }
        public string responseMsg { get; set; }
        public Data1 data { get; set; }
        /// <summary>
        /// Typed object, so any JSON shape is accepted: an object becomes a JObject, an array
        /// becomes a JArray, and null stays null.
        /// </summary>
        public object errorList { get; set; }
    }

    public class Data1
    {
        public string id { get; set; }
        public string @object { get; set; }
        /// <summary>
        /// Members typed object take whatever JSON value arrives: primitives as boxed values, and
        /// objects or arrays as JObject or JArray. Their shape therefore never causes a failure.
        /// </summary>
        public object account_bank_code { get; set; }
        public object account_holder_name { get; set; }
        public object account_last4 { get; set; }
        public object account_type { get; set; }
        public object amend_status { get; set; }
        public string bank_account { get; set; }
        public object cancel_status { get; set; }
        public object cancel_reason { get; set; }
        public string category_code { get; set; }
        public object client_secret { get; set; }
        public object collection_amount { get; set; }
        /// <summary>
        /// Kept as a string, so a numeric timestamp is stored as its digits rather than failing on
        /// range.
        /// </summary>
        public string created { get; set; }
        public object creditor { get; set; }
        public object creditor_agent { get; set; }
        public string creditor_agent_mmbid { get; set; }
        public string customer { get; set; }
        public object customer_email { get; set; }
        public object customer_mobile { get; set; }
        public object customer_identification { get; set; }
        public object customer_phone { get; set; }
        public string date_acknowledged { get; set; }
        public object date_amended { get; set; }
        public object date_cancelled { get; set; }
        public string date_responded { get; set; }
        public object date_submitted { get; set; }
        public object debtor_agent { get; set; }
        public string debtor_agent_mmbid { get; set; }
        public object failure_reason { get; set; }
        public object first_collection_date { get; set; }
        public object final_collection_date { get; set; }
        public string frequency { get; set; }
        /// <summary>
        /// bool members, so a JSON null here throws during deserialization.
        /// </summary>
        public bool is_external { get; set; }
        public bool livemode { get; set; }
        public string mandate_request_id { get; set; }
        public object maximum_amount { get; set; }
        public string message_id { get; set; }
        public Metadata metadata { get; set; }
        public object nach_utility_code { get; set; }
        public string occurrence_sequence_type { get; set; }
        public object onmags_response { get; set; }
        public string reference1 { get; set; }
        public object reference2 { get; set; }
        public object return_url { get; set; }
        public string status { get; set; }
        public object subscription { get; set; }
        /// <summary>
        /// Program passes this through EscapeSql into both UPDATE statements; a null umrn becomes
        /// the empty literal ''.
        /// </summary>
        public string umrn { get; set; }
        public object url { get; set; }
        public string variant { get; set; }
    }

    /// <summary>
    /// Empty, so metadata content is discarded on read.
    /// </summary>
    public class Metadata
    {
    }

   
    /// <summary>
    /// Holds a status and responsemsg pair; responsemsg also binds a responseMsg key through
    /// case-insensitive matching.
    /// </summary>
    public class SMSApiResponse
    {
        public string status { get; set; }
        public string responsemsg { get; set; }
    }

    /// <summary>
    /// Reply of the query API, with one element per result row. The inner outputData holds that
    /// row's OutputData column text, which is why Program reads outputData[i].outputData.
    /// </summary>
    public class QueryExecuteResponse
    {
        /// <summary>
        /// null when the reply lacks the key or the call failed, and Program then processes no
        /// rows; an empty list likewise runs the loop zero times.
        /// </summary>
        public List<QueryExecuteProperties> outputData { get; set; }
    }
    public class QueryExecuteProperties
    {
        /// <summary>
        /// For the count query this holds the count's digits, for example "1", which Program parses
        /// with Convert.ToInt32.
        /// </summary>
        public string outputData { get; set; }
    }
}

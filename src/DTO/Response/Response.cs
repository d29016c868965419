/*
 * Defines error records, a status envelope carrying status, apiStatus and message text, and string
 * constants for the apiStatus values.
 */
using System.Collections.Generic;

namespace pl_nach_kyc_console.DTO.Response
{
    public class Error
    {
        public string ErrorCode { get; set; }
        public string ErrorMessage { get; set; }
        public string ErrorType { get; set; }
    }

    public class ErrorList : List<Error>
    {

    }

    /// <summary>
    /// Program fills this only in its outer catch, with ERROR, NOT_COMPLETED and the exception
    /// text.
    /// </summary>
    public class Response<T>
    {
        public string status { get; set; }
        public string apiStatus { get; set; }
        public string responseMsg { get; set; }
    }

    public class ApiStatusConstants
    {
        public static string COMPLETED="COMPLETED";
        public static string NOT_COMPLETED = "NOT_COMPLETED";
    }
}

/*
 * Holds the status strings SUCCESS, ERROR, FAIL and SUCCESS_WITH_ERROR as static fields; Program
 * uses ERROR when a run fails.
 */
namespace pl_nach_kyc_console.DTO
{
    public class ResponseTypeContants
    {
        public ResponseTypeContants()


        { }
            public static string SUCCESS = "SUCCESS";
            public static string ERROR = "ERROR"; 
            public static string FAIL = "FAIL";
            public static string SUCCESS_WITH_ERROR = "SUCCESS_WITH_ERROR";

       
    }
}

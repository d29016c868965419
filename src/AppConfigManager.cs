/*
 * Loads three app settings into static fields: the service base URL, a public URL and an Oracle
 * connection string. Every instance therefore shares one copy, and each new instance rereads the
 * configuration.
 */
using System;
using System.Configuration;

namespace pl_nach_kyc_console
{
    class AppConfigManager
    {
        public static string _baseurl;
        public static string _publicurl;
        public static string _losconnectionstring;

        /// <summary>
        /// A key missing from appSettings yields null. Any exception is caught, the fields keep
        /// their earlier values and construction still completes.
        /// </summary>
        public AppConfigManager()
        {
            try
            {
                _baseurl = ConfigurationManager.AppSettings["BaseUrl"];
                _publicurl = ConfigurationManager.AppSettings["Publicurl"];
                _losconnectionstring = ConfigurationManager.AppSettings["LosConnectionString"];
            }
            catch (Exception ex)
            {

                String stackTrace = ex.StackTrace;
            }
        }

        #region Properties

        public string BaseUrl { get { return _baseurl; } set { _baseurl = value; } }
        public string Publicurl { get { return _publicurl; } set { _publicurl = value; } }
        public string LosConnectionString { get { return _losconnectionstring; } set { _losconnectionstring = value; } }

        #endregion
    }
}

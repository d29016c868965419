using Newtonsoft.Json;
using pl_nach_kyc_console.DTO;
using pl_nach_kyc_console.DTO.Response;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace pl_nach_kyc_console
{
    /// <summary>
    /// Synchronous wrappers over HttpClient. Each call creates and disposes its own client and
    /// blocks on .Result, so the caller's thread waits for the whole round trip.
    /// </summary>
    public class ApiManager
    {
        private AppConfigManager appConfigManager;

        public ApiManager()
        {
            // This only loads appSettings into AppConfigManager's static fields. Every method here
            // takes a complete URL from its caller.
            appConfigManager = new AppConfigManager();
            
          
        }


        /// <summary>
        /// This method is Used to Invoke Get Http Client
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="url"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        public T InvokeGetHttpClientWithoutRequest<T>(string url, string token = null)
        {
            // On a non-success status, obj stays a plain object, so the final cast throws
            // InvalidCastException for any T other than object. Callers see that as an exception,
            // not a default value. A JSON body of "null" casts to null.
            var response = new HttpResponseMessage() { StatusCode = HttpStatusCode.BadRequest };
            var rObj = string.Empty;
            var obj = new object();
            using (var client = new HttpClient())
            {
                // The whole token string becomes the Authorization scheme, with no parameter part.
                if (token != null)
                    client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue(token);

                // SecurityProtocol is process-wide and each assignment replaces the previous one.
                // Only the value set last is in force for this and every later connection in the
                // process.
                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Ssl3;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;


                // Blocking on .Result wraps network failures in AggregateException. This is why
                // Program prints InnerException when it is present.
                response = client.GetAsync(url).Result;
                if (response.IsSuccessStatusCode)
                {
                    rObj = response.Content.ReadAsStringAsync().Result;
                    obj = JsonConvert.DeserializeObject<T>(rObj);
                }
            }
            return (T)obj;
        }


        /// <summary>
        /// This method is used to invoke Post Http Client (JSON-Request and JSON-Response) and returns Tuple<<T,Response>>
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="F"></typeparam>
        /// <param name="obj"></param>
        /// <param name="url"></param>
        /// <returns></returns>
        public Tuple<T, string> InvokeGetHttpClientWithAuthorizationRequest<T, F>(F obj, string url)
        {


            // Despite its name, this method POSTs the serialized obj as JSON and adds no
            // Authorization header. It returns the parsed T with the raw body. On a non-success
            // status it returns a new T with the error body.
            string json = JsonConvert.SerializeObject(obj);
            var response = new HttpResponseMessage() { StatusCode = HttpStatusCode.BadRequest };
            var rObj = string.Empty;
            var resultObject = new object();

            try
            {

                using (var client = new HttpClient())
                {
                    response = client.PostAsync(url, new StringContent(json, Encoding.UTF8, "application/json")).Result;
                    if (response.IsSuccessStatusCode)
                    {
                        rObj = response.Content.ReadAsStringAsync().Result;
                        resultObject = JsonConvert.DeserializeObject<T>(rObj);

                        return Tuple.Create((T)resultObject, rObj);
                    }
                    else
                    {
                        // T must have a public parameterless constructor, or CreateInstance throws
                        // MissingMethodException.
                        T defaultObj = Activator.CreateInstance<T>();
                        rObj = response.Content.ReadAsStringAsync().Result;
                        return Tuple.Create(defaultObj, rObj);

                    }
                }

            }
            catch (Exception ex)
            {
                T defaultObj = Activator.CreateInstance<T>();
                // If the exception came before any response, response is still the BadRequest
                // placeholder. When its Content is null, the exception text is returned in place
                // of a body.
                rObj = response.Content == null ? ex.ToString() : response.Content.ReadAsStringAsync().Result;
                return Tuple.Create(defaultObj, rObj);

            }
        }

        /// <summary>
        /// This method is used for POST HTTP Client API (JSON-Request and JSON-Response)
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="F"></typeparam>
        /// <param name="obj"></param>
        /// <param name="url"></param>
        /// <returns></returns>
        public T InvokePostHttpClient<T, F>(F obj, string url)
        {
            //using System.Net.Http; as reference
            var response = new HttpResponseMessage() { StatusCode = HttpStatusCode.BadRequest };

            //We use Newtonsoft.Json at the top of the code
            //The serialized value
            // Now the parameter obj's all members, properties and public fields are converted to JSON
            //and stored in serializedJson
            var serializedJson = JsonConvert.SerializeObject(obj);
            var rObj = string.Empty;
            // Starting from a new T means a non-success status returns that empty instance rather
            // than throwing. There is no try block, so network and JSON errors propagate to the
            // caller.
            object resultObject = Activator.CreateInstance<T>();
            using (var client = new HttpClient())
            {
                client.DefaultRequestHeaders.Clear();
                response = client.PostAsync(url, new StringContent(serializedJson, Encoding.UTF8, "application/json")).Result;
                if (response.IsSuccessStatusCode)
                {
                    rObj = response.Content.ReadAsStringAsync().Result;
                    resultObject = JsonConvert.DeserializeObject<T>(rObj);

                }
            }
            return (T)resultObject;
        }

        /// <summary>
        /// This method is used for POST HTTP Client API (JSON-Request and JSON-Response) and returns Tuple<<T,Response>>
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="F"></typeparam>
        /// <param name="obj"></param>
        /// <param name="url"></param>
        /// <returns></returns>
        public Tuple<T, string> InvokePostHttpClients<T, F>(F obj, string url)

        {
            //using System.Net.Http; as reference
            var response = new HttpResponseMessage() { StatusCode = HttpStatusCode.BadRequest };

            //We use Newtonsoft.Json at the top of the code
            //The serialized value
            // Now the parameter obj's all members, properties and public fields are converted to JSON and stored in serializedJson
            var serializedJson = JsonConvert.SerializeObject(obj);
            var rObj = string.Empty;
            var resultObject = new object();
            // The token and client.Timeout both use the same span, so a request can never outlive
            // it whichever one fires first.
            CancellationTokenSource token = new CancellationTokenSource();
            try
            {
                using (var client = new HttpClient())
                {
                    // HttpClient's default timeout is 100 seconds. This call allows up to 10
                    // minutes.
                    client.Timeout = TimeSpan.FromMinutes(10); // Set the timeout for the entire HTTP request (including the response)
                    token.CancelAfter(client.Timeout);

                    // Every failure from this blocking call ends in one of the two catch blocks
                    // below. Both return a new T plus either the response body or the exception
                    // text.
                    response = client.PostAsync(url, new StringContent(serializedJson, Encoding.UTF8, "application/json"), token.Token).Result;
                    if (response.IsSuccessStatusCode)
                    {
                        rObj = response.Content.ReadAsStringAsync().Result;
                        resultObject = JsonConvert.DeserializeObject<T>(rObj);

                        return Tuple.Create((T)resultObject, rObj);
                    }
                    else
                    {
                        T defaultObj = Activator.CreateInstance<T>();
                        rObj = response.Content.ReadAsStringAsync().Result;
                        return Tuple.Create(defaultObj, rObj);
                    }
                }
            }
            catch (TaskCanceledException ex)
            {
                if (ex.CancellationToken == token.Token)
                {
                    // Request was canceled due to timeout

                }
                else
                {
                }
                T defaultObj = Activator.CreateInstance<T>();
                // Same fallback as the general catch: the body if a response exists, otherwise the
                // exception text.
                rObj = response.Content == null ? ex.ToString() : response.Content.ReadAsStringAsync().Result;
                return Tuple.Create(defaultObj, rObj);
            }
            catch (Exception ex)
            {
                // Handle other exceptions

                T defaultObj = Activator.CreateInstance<T>();
                rObj = response.Content == null ? ex.ToString() : response.Content.ReadAsStringAsync().Result;
                return Tuple.Create(defaultObj, rObj);
            }
            finally
            {
                // Disposing the source also releases the timer started by CancelAfter.
                token.Dispose();
            }
        }

        /// <summary>
        ///  This method is used for GET HTTP Client API (JSON-Response) and returns Tuple<<T,Response>>
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="F"></typeparam>
        /// <param name="obj"></param>
        /// <param name="url"></param>
        /// <returns></returns>
        public Tuple<T, string> InvokeGetHttpClientWithAuthorizationRequestsss<T, F>(F obj, string url)
        {


            // Issues a plain GET with a 60-second timeout. It returns the parsed T with the raw
            // body, or a new T with the error body or exception text.
            var response = new HttpResponseMessage() { StatusCode = HttpStatusCode.BadRequest };
            var rObj = string.Empty;
            var resultObject = new object();

            try
            {

                using (var client = new HttpClient())
                {
                    client.Timeout = System.TimeSpan.FromSeconds(60);
                    response = client.GetAsync(url).Result;
                    if (response.IsSuccessStatusCode)
                    {
                        rObj = response.Content.ReadAsStringAsync().Result;
                        resultObject = JsonConvert.DeserializeObject<T>(rObj);

                        return Tuple.Create((T)resultObject, rObj);
                    }
                    else
                    {
                        T defaultObj = Activator.CreateInstance<T>();
                        rObj = response.Content.ReadAsStringAsync().Result;
                        return Tuple.Create(defaultObj, rObj);

                    }
                }

            }
            catch (Exception ex)
            {
                T defaultObj = Activator.CreateInstance<T>();
                rObj = response.Content == null ? ex.ToString() : response.Content.ReadAsStringAsync().Result;
                return Tuple.Create(defaultObj, rObj);

            }
        }

    }
}

/*
 * GetRequest builds a GET with a JSON content type, six fixed headers from Constants and one
 * optional extra header. It sends the request to whatever endPoint holds at call time, so callers
 * set endPoint first. Each failure path sets error, fills message and appends a log line built
 * from one of the three prefixes plus "(Get)". An OK reply with an empty body returns "" with
 * error false, so an empty result alone does not mean failure.
 */
using System;
using System.IO;
using System.Net;
using MMLibL;

namespace EvroNo
{
    /// <summary>
    /// Raw HTTP client for the web service. Errors are reported through out parameters and a log
    /// file line, never thrown to the caller.
    /// </summary>
    public class WebServiceRestClient
    {
        private const string myClass = "WebServiceRestClient";
        private string responseNull = "Null service request ";
        private string responseBad = "Bad service request ";
        private string responseFailed = "Failed service request ";

        public string endPoint
        {
            get;
            set;
        }

        public WebServiceRestClient()
        {
            // Left empty, this makes WebRequest.Create throw UriFormatException, which the catch
            // turns into an error result.
            endPoint = string.Empty;
        }

        /// <summary>
        /// Sends the API key and client headers, and headerKey with headerValue when headerKey is
        /// not empty. Returns the body only on status OK with a stream.
        /// </summary>
        public string GetRequest(string headerKey, string headerValue, out bool error, out string message)
        {
            // The null-stream, non-OK and exception paths all return this empty value.
            string json = string.Empty;
            error = false;
            message = "";
            try
            {
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(endPoint);
                httpWebRequest.ContentType = "application/json";
                httpWebRequest.Method = Constants.httpVerb.GET.ToString();
                httpWebRequest.Headers.Add(Constants.apiKey, Constants.apiKeyValue);
                httpWebRequest.Headers.Add(Constants.companyKey, Constants.companyValue);
                httpWebRequest.Headers.Add(Constants.licenseKey, Constants.licenseValue);
                httpWebRequest.Headers.Add(Constants.accessKey, Constants.accessValue);
                httpWebRequest.Headers.Add(Constants.ipAddressKey, Constants.ipAddressValue);
                httpWebRequest.Headers.Add(Constants.hostNameKey, Constants.hostNameValue);
                // Only the empty string skips the extra header; a null key reaches Headers.Add,
                // which throws, and the catch reports it.
                if (headerKey != "")
                {
                    httpWebRequest.Headers.Add(headerKey, headerValue);
                }
                // GetResponse throws WebException for 4xx and 5xx replies, so those reach the
                // catch with e.Message. The else branch only sees other statuses, such as 204.
                using (HttpWebResponse response = (HttpWebResponse)httpWebRequest.GetResponse())
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        using (Stream responseStream = response.GetResponseStream())
                        {
                            if (responseStream == null)
                            {
                                message = "GetRequest: error -- null response";
                                error = true;
                                LogToFile.LogActivity(responseNull + "(Get)");
                            }
                            else
                            {
                                using (StreamReader streamReader = new StreamReader(responseStream))
                                {
                                    json = streamReader.ReadToEnd();
                                }
                            }
                        }
                    }
                    else
                    {
                        // The status name follows "error" with no space, giving for example
                        // "GetRequest: errorNoContent" for status 204.
                        message = "GetRequest: error" + response.StatusCode.ToString();
                        error = true;
                        LogToFile.LogActivity(responseBad + "(Get)");
                    }
                }
            }
            catch (Exception e)
            {
                message = "GetRequest: error: " + e.Message;
                error = true;
                LogToFile.LogActivity(responseFailed + "(Get)");
            }

            return json;
        }
    }
}

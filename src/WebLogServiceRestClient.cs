/*
 * Wraps HttpWebRequest for calls to the log service: the caller sets endPoint, then calls
 * GetRequest, PostRequest or PutRequest. Each of these builds a JSON request, attaches an API
 * header, reads the whole response body and reports problems through the error and message out
 * parameters instead of throwing. Every exception is caught and turned into error true with the
 * exception text, and each failure also writes a short fixed note through LogToFile. Get and Post
 * return the raw body, while Put returns the message from the deserialized reply.
 */
using Newtonsoft.Json; 
using System; 
using System.IO; 
using System.Net; 
using MMLibD; 
using MMLibL; 

namespace EvroNo 
{ 
    public class WebLogServiceRestClient 
    { 
        private const string myClass = "WebLogServiceRestClient"; 
        /// <summary>
        /// Fixed texts for the file log; the method name is appended in parentheses, and the
        /// detailed reason goes only to the message out parameter.
        /// </summary>
        private string responseNull = "Null service request "; 
        private string responseBad = "Bad service request "; 
        private string responseFailed = "Failed service request "; 

        public string endPoint 
        { 
            get; 
            set; 
        } 

        public WebLogServiceRestClient() 
        { 
            // An empty endpoint makes WebRequest.Create throw UriFormatException, which the
            // methods catch and report as an error, so endPoint must be set before any request.
            endPoint = string.Empty; 
        } 

        public string GetRequest(out bool error, out string message) 
        { 
            // In GetRequest json stays empty on every failure path, so callers can test the
            // returned string as well as the error flag.
            string json = string.Empty; 
            error = false; 
            message = ""; 
            try 
            { 
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(endPoint); 
                httpWebRequest.ContentType = "application/json"; 
                httpWebRequest.Method = Constants.httpVerb.GET.ToString(); 
                // GET uses the general API key header rather than the log key that PostRequest
                // sends.
                httpWebRequest.Headers.Add(Constants.apiKey, Constants.apiKeyValue); 
                using (HttpWebResponse response = (HttpWebResponse)httpWebRequest.GetResponse()) 
                { 
                    // GetResponse throws WebException for 4xx and 5xx statuses, so those land in
                    // the catch block; this branch only sees other non-200 statuses.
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

        public string PostRequest(string inJson, out bool error, out string message) 
        { 
            // The reply model is only filled when the body is non-empty and is used only to build
            // the non-OK error message.
            WebServiceCallReturnModel model = new WebServiceCallReturnModel(); 
            string json = string.Empty; 
            error = false; 
            message = ""; 

            try 
            { 
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(endPoint); 
                httpWebRequest.ContentType = "application/json"; 
                httpWebRequest.Method = Constants.httpVerb.POST.ToString(); 
                httpWebRequest.Headers.Add(Constants.logKey, Constants.logKeyValue); 

                // The body must be written and the request stream closed before GetResponse sends
                // the request.
                using (StreamWriter streamWriter = new StreamWriter(httpWebRequest.GetRequestStream())) 
                { 
                    streamWriter.Write(inJson); 
                    streamWriter.Flush(); 
                    streamWriter.Close(); 
                } 

                using (HttpWebResponse response = (HttpWebResponse)httpWebRequest.GetResponse()) 
                { 
                    using (Stream responseStream = response.GetResponseStream()) 
                    { 
                        if (responseStream == null) 
                        { 
                            message = "PostRequest: error -- null response"; 
                            error = true; 
                            LogToFile.LogActivity(responseNull + "(Post)"); 
                        } 
                        else 
                        { 
                            using (StreamReader streamReader = new StreamReader(responseStream)) 
                            { 
                                json = streamReader.ReadToEnd(); 
                                // Post returns the raw body it read, and json is already set when
                                // the status check runs, so on a non-OK status the caller gets
                                // both the body and error true.
                                if (json != "") 
                                { 
                                    model = JsonConvert.DeserializeObject<WebServiceCallReturnModel>(json); 
                                } 
                            } 
                        } 
                    } 

                    // The status is checked after the body is read so the service's own message
                    // can be added to the error text.
                    if (response.StatusCode != HttpStatusCode.OK) 
                    { 
                        message = "PostRequest: error (" + response.StatusCode.ToString() + ") -- " + model.CommonSession.Message; 
                        error = true; 
                        LogToFile.LogActivity(responseBad + "(Post)"); 
                    } 
                } 
            } 
            catch (Exception e) 
            { 
                message = "PostRequest: error: " + e.Message; 
                error = true; 
                LogToFile.LogActivity(responseFailed + "(Post)"); 
            } 

            return json; 
        } 

        public string PutRequest(string inJson, out bool error, out string message) 
        { 
            WebServiceCallReturnModel model = new WebServiceCallReturnModel(); 
            string json = string.Empty; 
            error = false; 
            message = ""; 

            try 
            { 
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(endPoint); 
                httpWebRequest.ContentType = "application/json"; 
                httpWebRequest.Method = Constants.httpVerb.PUT.ToString(); 
                httpWebRequest.Headers.Add(Constants.apiKey, Constants.apiKeyValue); 

                using (StreamWriter streamWriter = new StreamWriter(httpWebRequest.GetRequestStream())) 
                { 
                    streamWriter.Write(inJson); 
                    streamWriter.Flush(); 
                    streamWriter.Close(); 
                } 

                using (HttpWebResponse response = (HttpWebResponse)httpWebRequest.GetResponse()) 
                { 
                    using (Stream responseStream = response.GetResponseStream()) 
                    { 
                        if (responseStream == null) 
                        { 
                            message = "PutRequest: error -- null response"; 
                            error = true; 
                            LogToFile.LogActivity(responseNull + "(Put)"); 
                        } 
                        else 
                        { 
                            using (StreamReader streamReader = new StreamReader(responseStream)) 
                            { 
                                // Put reads the body into a separate variable because its return
                                // value is the reply's CommonSession.Message, not the raw JSON.
                                string responseJson = streamReader.ReadToEnd(); 
                                if (responseJson != "") 
                                { 
                                    model = JsonConvert.DeserializeObject<WebServiceCallReturnModel>(responseJson); 
                                }
                            }
                        }
                    }

                    // On any status other than 200 the returned string stays empty and the reason
                    // is in message.
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        json = model.CommonSession.Message;
                    }
                    else
                    {
                        message = "PutRequest: error (" + response.StatusCode.ToString() + ") -- " + model.CommonSession.Message;
                        error = true; 
                        LogToFile.LogActivity(responseBad + "(Put)"); 
                    } 
                } 
            } 
            catch (Exception e) 
            { 
                message = "PutRequest: error: " + e.Message; 
                error = true; 
                LogToFile.LogActivity(responseFailed + "(Put)"); 
            } 

            return json; 
        } 
    } 
} 

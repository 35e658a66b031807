/*
 * Posts one page or domain hit record to the log service after bounding its text fields, and
 * returns the service's reply through outModel. Every string field is first turned from null into
 * empty and then cut to a fixed maximum length before the model is serialized and sent with
 * WebLogServiceRestClient.PostRequest.
 */
using Newtonsoft.Json; 
using MMLibD; 
using MMLibL; 
using System; 

namespace EvroNo 
{ 
    public class WebLogDomainHits 
    { 
        private const string myClass = "WebLogDomainHits"; 

        public Boolean Log(LogServiceDomainModel inModel, out LogServiceReturnModel outModel) 
        { 
            // outModel is built before any work so a failed post still returns the caller's
            // session id with the transport message.
            outModel = new LogServiceReturnModel(); 
            outModel.SessionIdent = inModel.SessionIdent; 

            Boolean Error = false; 
            string message = ""; 

            if (inModel.DomainName == null) inModel.DomainName = ""; 
            if (inModel.PageName == null) inModel.PageName = ""; 
            if (inModel.BrowserName == null) inModel.BrowserName = ""; 
            if (inModel.ServerName == null) inModel.ServerName = ""; 
            if (inModel.IPAddress == null) inModel.IPAddress = ""; 
            if (inModel.WebPage == null) inModel.WebPage = ""; 
            if (inModel.Referrer == null) inModel.Referrer = ""; 
            if (inModel.UserAgent == null) inModel.UserAgent = ""; 
            if (inModel.QueryString == null) inModel.QueryString = ""; 

            // The null checks must come first because Length on a null string would throw. Limits
            // are 90 characters for names and the query string and 900 for the IP, page, referrer
            // and user agent; a 1000-character referrer keeps its first 900.
            if (inModel.DomainName.Length > 90) inModel.DomainName = inModel.DomainName.Substring(0, 90); 
            if (inModel.PageName.Length > 90) inModel.PageName = inModel.PageName.Substring(0, 90); 
            if (inModel.BrowserName.Length > 90) inModel.BrowserName = inModel.BrowserName.Substring(0, 90); 
            if (inModel.ServerName.Length > 90) inModel.ServerName = inModel.ServerName.Substring(0, 90); 
            if (inModel.IPAddress.Length > 900) inModel.IPAddress = inModel.IPAddress.Substring(0, 900); 
            if (inModel.WebPage.Length > 900) inModel.WebPage = inModel.WebPage.Substring(0, 900); 
            if (inModel.Referrer.Length > 900) inModel.Referrer = inModel.Referrer.Substring(0, 900); 
            if (inModel.UserAgent.Length > 900) inModel.UserAgent = inModel.UserAgent.Substring(0, 900); 
            if (inModel.QueryString.Length > 90) inModel.QueryString = inModel.QueryString.Substring(0, 90); 

            string modelString = JsonConvert.SerializeObject(inModel); 
            WebLogServiceRestClient client = new WebLogServiceRestClient(); 
            client.endPoint = Constants.webLogEndpoint; 
            // The escaped JSON goes into the URL query, and PostRequest also writes the same JSON
            // as the request body.
            client.endPoint += "/Domain?Json=" + Uri.EscapeDataString(modelString); 
            string json = client.PostRequest(modelString, out Error, out message); 

            if (Error || json == "") 
            { 
                outModel.Message = message; 
                return false; 
            } 

            // On success outModel is replaced by the server's reply, so the session id set above
            // survives only if the reply carries it.
            outModel = JsonConvert.DeserializeObject<LogServiceReturnModel>(json); 
            return true; 
        } 
    } 
} 

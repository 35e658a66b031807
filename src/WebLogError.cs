/*
 * Sends one error record to the log service's error route, following the same steps as
 * WebLogDomainHits with a wider set of fields. Each string is defaulted from null to empty,
 * truncated to its limit, serialized, and posted through WebLogServiceRestClient; the reply or the
 * transport message comes back in outModel.
 */
using Newtonsoft.Json; 
using MMLibD; 
using MMLibL; 
using System; 

namespace EvroNo 
{ 
    public class WebLogError 
    { 
        private const string myClass = "WebLogError"; 

        public Boolean Log(LogServiceErrorModel inModel, out LogServiceReturnModel outModel) 
        { 
            outModel = new LogServiceReturnModel(); 
            // The session id is copied before the null defaulting below, so a null SessionIdent
            // stays null in outModel on the failure path.
            outModel.SessionIdent = inModel.SessionIdent; 
            
            Boolean Error = false; 
            string message = ""; 

            // Every field listed here is later read through Length, so each one needs this default
            // to keep the truncation from throwing.
            if (inModel.SessionIdent == null) inModel.SessionIdent = ""; 
            if (inModel.ErrorCode == null) inModel.ErrorCode = ""; 
            if (inModel.Message == null) inModel.Message = ""; 
            if (inModel.HostName == null) inModel.HostName = ""; 
            if (inModel.DomainName == null) inModel.DomainName = ""; 
            if (inModel.Class == null) inModel.Class = ""; 
            if (inModel.Method == null) inModel.Method = ""; 
            if (inModel.Type == null) inModel.Type = ""; 
            if (inModel.SQLQuery == null) inModel.SQLQuery = ""; 
            if (inModel.IPAddress == null) inModel.IPAddress = ""; 
            if (inModel.WebPage == null) inModel.WebPage = ""; 
            if (inModel.Referrer == null) inModel.Referrer = ""; 
            if (inModel.UserAgent == null) inModel.UserAgent = ""; 
            if (inModel.ServerName == null) inModel.ServerName = ""; 
            if (inModel.QueryString == null) inModel.QueryString = ""; 
            if (inModel.BrowserName == null) inModel.BrowserName = ""; 

            // Limits differ by field: 20 for ErrorCode and Type; 90 for the session, domain,
            // class, method, query string and browser; 200 for HostName; 900 for the message and
            // request details including ServerName; and 4000 for SQLQuery. For example, a
            // 25-character ErrorCode keeps its first 20.
            if (inModel.SessionIdent.Length > 90) inModel.SessionIdent = inModel.SessionIdent.Substring(0, 90); 
            if (inModel.ErrorCode.Length > 20) inModel.ErrorCode = inModel.ErrorCode.Substring(0, 20); 
            if (inModel.Message.Length > 900) inModel.Message = inModel.Message.Substring(0, 900); 
            if (inModel.HostName.Length > 200) inModel.HostName = inModel.HostName.Substring(0, 200); 
            if (inModel.DomainName.Length > 90) inModel.DomainName = inModel.DomainName.Substring(0, 90); 
            if (inModel.Class.Length > 90) inModel.Class = inModel.Class.Substring(0, 90); 
            if (inModel.Method.Length > 90) inModel.Method = inModel.Method.Substring(0, 90); 
            if (inModel.Type.Length > 20) inModel.Type = inModel.Type.Substring(0, 20); 
            if (inModel.SQLQuery.Length > 4000) inModel.SQLQuery = inModel.SQLQuery.Substring(0, 4000); 
            if (inModel.IPAddress.Length > 900) inModel.IPAddress = inModel.IPAddress.Substring(0, 900); 
            if (inModel.WebPage.Length > 900) inModel.WebPage = inModel.WebPage.Substring(0, 900); 
            if (inModel.Referrer.Length > 900) inModel.Referrer = inModel.Referrer.Substring(0, 900); 
            if (inModel.UserAgent.Length > 900) inModel.UserAgent = inModel.UserAgent.Substring(0, 900); 
            if (inModel.ServerName.Length > 900) inModel.ServerName = inModel.ServerName.Substring(0, 900); 
            if (inModel.QueryString.Length > 90) inModel.QueryString = inModel.QueryString.Substring(0, 90); 
            if (inModel.BrowserName.Length > 90) inModel.BrowserName = inModel.BrowserName.Substring(0, 90); 

            string modelString = JsonConvert.SerializeObject(inModel); 
            WebLogServiceRestClient client = new WebLogServiceRestClient(); 
            client.endPoint = Constants.webLogEndpoint; 
            // The JSON is put in the URL query as well as written as the request body by
            // PostRequest, which also attaches the log key header.
            client.endPoint += "/Error?Json=" + Uri.EscapeDataString(modelString); 
            string json = client.PostRequest(modelString, out Error, out message); 

            // An empty reply counts as failure even when the transport reported no error.
            if (Error || json == "") 
            { 
                outModel.Message = message; 
                return false; 
            } 

            outModel = JsonConvert.DeserializeObject<LogServiceReturnModel>(json); 
            return true; 
        } 
    } 
} 

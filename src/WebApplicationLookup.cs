/*
 * Resolves an application and executable keyword pair through the web service and, on success,
 * stores the returned names, ids and keywords in the shared Variables. The request model carries
 * the shared session and is sent as escaped JSON in the query string. The reply is read back into
 * the same model type, and failures only set Variables.WebToLocalMessage.
 */
using Newtonsoft.Json; 
using MMLibD; 
using MMLibL; 
using System; 

namespace EvroNo 
{ 
    public class WebApplicationLookup 
    { 
        private const string myClass = "WebApplicationLookup"; 

        public Boolean Lookup(string applicationKeyword, string executableKeyword) 
        { 
            Boolean Error = false; 
            string message = ""; 

            ApplicationLookupModel applicationModel = new ApplicationLookupModel(); 
            applicationModel.CommonSession = Variables.sessionCommon; 
            applicationModel.ApplicationKeyword = applicationKeyword; 
            applicationModel.ExecutableKeyword = executableKeyword; 

            string modelString = JsonConvert.SerializeObject(applicationModel); 
            WebServiceRestClient client = new WebServiceRestClient(); 
            client.endPoint = Constants.webEndpoint + "/ApplicationLookup?Json=" + Uri.EscapeDataString(modelString); 
            string json = client.GetRequest("", "", out Error, out message); 

            // A transport error and an empty body are both treated as failure, and nothing else in
            // Variables is changed on any failure path.
            if (Error || json == "") 
            { 
                Variables.WebToLocalMessage = "Web DB select for application failed"; 
                return false; 
            } 
            // Deserializing builds a new model, so the shared session object sent in the request
            // is not replaced by the reply's session.
            applicationModel = JsonConvert.DeserializeObject<ApplicationLookupModel>(json); 
            if (applicationModel.CommonSession.ExceptionInd || !applicationModel.CommonSession.CallSuccessInd) 
            { 
                Variables.WebToLocalMessage = applicationModel.CommonSession.Message; 
                return false; 
            } 

            Variables.applicationKeyword = applicationModel.ApplicationKeyword; 
            Variables.applicationName = applicationModel.ApplicationName; 
            Variables.applicationId = applicationModel.ApplicationId; 
            Variables.executableKeyword = applicationModel.ExecutableKeyword; 
            // The keyword is also copied into the MMLibL library's own Variables so code there
            // sees the same executable.
            MMLibL.Variables.executableKeyword = applicationModel.ExecutableKeyword; 
            Variables.executableName = applicationModel.ExecutableName; 
            Variables.executableId = applicationModel.ExecutableId; 
            return true; 
        } 
    } 
} 

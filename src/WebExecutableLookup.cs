/*
 * Looks up one executable by keyword through the web service and copies the returned application
 * and executable details into a RefApplicationJoinModel for the caller. Unlike
 * WebApplicationLookup it leaves the shared Variables alone except for the failure message, so the
 * caller decides what to keep.
 */
using Newtonsoft.Json; 
using MMLibD; 
using MMLibL; 
using System; 

namespace EvroNo 
{ 
    public class WebExecutableLookup 
    { 
        private const string myClass = "WebExecutableLookup"; 

        public Boolean Lookup(string executableKeyword, ref RefApplicationJoinModel joinModel) 
        { 
            // The caller's model is replaced before any call, so on failure it receives a fresh
            // empty model instead of its previous values.
            joinModel = new RefApplicationJoinModel(); 

            Boolean Error = false; 
            string message = ""; 

            ExecutableLookupModel executableModel = new ExecutableLookupModel(); 
            executableModel.CommonSession = Variables.sessionCommon; 
            executableModel.ExecutableKeyword = executableKeyword; 

            string modelString = JsonConvert.SerializeObject(executableModel); 
            WebServiceRestClient client = new WebServiceRestClient(); 
            // The serialized model is URL encoded into the query string.
            client.endPoint = Constants.webEndpoint + "/ExecutableLookup?Json=" + Uri.EscapeDataString(modelString); 
            string json = client.GetRequest("", "", out Error, out message); 

            // Failure covers a transport error or an empty body; the session flags in the reply
            // are checked next.
            if (Error || json == "") 
            { 
                Variables.WebToLocalMessage = "Web DB select for application failed"; 
                return false; 
            } 
            executableModel = JsonConvert.DeserializeObject<ExecutableLookupModel>(json); 
            // A reply is rejected if the service reported an exception or did not mark the call
            // successful; either way its message becomes the shared failure message.
            if (executableModel.CommonSession.ExceptionInd || !executableModel.CommonSession.CallSuccessInd) 
            { 
                Variables.WebToLocalMessage = executableModel.CommonSession.Message; 
                return false; 
            } 

            // Fields are copied one by one, so a property added to the lookup model reaches the
            // join model only if a line is added here.
            joinModel.ApplicationId = executableModel.ApplicationId; 
            joinModel.ExecutableId = executableModel.ExecutableId; 
            joinModel.ApplicationName = executableModel.ApplicationName; 
            joinModel.ApplicationKeyword = executableModel.ApplicationKeyword; 
            joinModel.ApplicationDescription = executableModel.ApplicationDescription; 
            joinModel.ApplicationDisabledInd = executableModel.ApplicationDisabledInd; 
            joinModel.ExecutableName = executableModel.ExecutableName; 
            joinModel.ShortName = executableModel.ShortName; 
            joinModel.ExecutableKeyword = executableModel.ExecutableKeyword; 
            joinModel.ExecutableDescription = executableModel.ExecutableDescription; 
            joinModel.FileOrURL = executableModel.FileOrURL; 
            joinModel.WebsiteInd = executableModel.WebsiteInd; 
            joinModel.BatchFriendlyInd = executableModel.BatchFriendlyInd; 
            joinModel.AssistAvailInd = executableModel.AssistAvailInd; 
            joinModel.ExecutableDisabledInd = executableModel.ExecutableDisabledInd; 

            return true; 
        } 
    } 
} 

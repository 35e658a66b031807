/*
 * Fetches the server's UTC time once and stores it in Variables.WebUTCDateTime, returning whether
 * a valid date was read. Unlike WebFunctions.CompareUTCDateTime it makes a single request, sets no
 * messages and leaves the mismatch and slow flags unchanged.
 */
using Newtonsoft.Json; 
using MMLibD; 
using System; 

namespace EvroNo 
{ 
    public static class WebServiceFunctions 
    { 
        private const string myClass = "WebServiceFunctions"; 

        public static Boolean GetWebUTCDateTime() 
        { 
            Variables.WebConnectionChecked = false; 
            Variables.WebUTCDateTime = MMLibD.Constants.emptyDate; 
            string json;

            Boolean Error = false; 
            string message = ""; 

            WebServiceRestClient client = new WebServiceRestClient(); 
            client.endPoint = Constants.webEndpoint + "/UTCDate"; 
            json = client.GetRequest("", "", out Error, out message); 

            // An empty body deserializes to null and fails like an invalid date below.
            if (Error) 
            { 
                return false; 
            } 

            UTCDateModel dateModel = JsonConvert.DeserializeObject<UTCDateModel>(json); 
            // A failed TryParse leaves DateTime.MinValue in the shared field, so it is put back to
            // emptyDate to match the reset at the start.
            if (dateModel == null || !DateTime.TryParse(dateModel.uTCDate, out Variables.WebUTCDateTime)) 
            { 
                Variables.WebUTCDateTime = MMLibD.Constants.emptyDate; 
                return false; 
            } 
            return true; 
        } 
    } 
} 

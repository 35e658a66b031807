/*
 * Fetches the country list from the web service and hands it back through a ref parameter, using
 * the same request, transport check and session-flag check as the other lookups.
 */
using Newtonsoft.Json; 
using MMLibD; 
using MMLibL; 
using System; 
using System.Collections.Generic; 

namespace EvroNo 
{ 
    public class WebCountryList 
    { 
        private const string myClass = "WebCountryList"; 

        public Boolean List(ref List<CountryModel> countries) 
        { 
            Boolean Error = false; 
            string message = ""; 

            // The caller's list is emptied first, so on any failure it comes back empty rather
            // than holding stale countries.
            countries.Clear(); 

            CountryListModel countryModel = new CountryListModel(); 
            countryModel.CommonSession = Variables.sessionCommon; 

            string modelString = JsonConvert.SerializeObject(countryModel); 
            WebServiceRestClient client = new WebServiceRestClient(); 
            client.endPoint = Constants.webEndpoint + "/CountryList?Json=" + Uri.EscapeDataString(modelString); 
            string json = client.GetRequest("", "", out Error, out message); 

            if (Error || json == "") 
            { 
                Variables.WebToLocalMessage = "Web DB select for countries list failed"; 
                return false; 
            } 
            countryModel = JsonConvert.DeserializeObject<CountryListModel>(json); 
            if (countryModel.CommonSession.ExceptionInd || !countryModel.CommonSession.CallSuccessInd) 
            { 
                Variables.WebToLocalMessage = countryModel.CommonSession.Message; 
                return false; 
            } 

            // On success the ref variable is pointed at the deserialized list, so the list object
            // cleared above is not the one returned.
            countries = countryModel.Countries; 
            return true; 
        } 
    } 
} 

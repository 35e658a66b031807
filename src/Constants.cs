/*
 * Holds the shared constants and process-wide static settings used by the web service clients:
 * HTTP header names paired with their values, service base URLs, error type labels and the verb
 * enum. The log client reads the header pairs and endpoints directly when it builds each request,
 * so changing a name or value here changes every request it sends.
 */
using System.Collections.Specialized; 
using System.Windows.Forms; 

namespace EvroNo 
{ 
    public static class Constants 
    { 
        public const string evroNoVersion = "2024.0.1.0"; 
        
        /// <summary>
        /// Unlike the web endpoints below this is a const, so it cannot be reassigned at run time,
        /// and any assembly using it must be rebuilt to see a new value.
        /// </summary>
        public const string localEndpoint = "http://localhost:59861/api"; 
        public const string apiKey = "APIKey"; 
        public const string apiKeyValue = "YOUR_API_KEY"; 
        public const string clientKey = "Client"; 
        public const string clientKeyValue = "YOUR_CLIENT_KEY"; 
        public const string adminKey = "Admin"; 
        public const string adminKeyValue = "YOUR_ADMIN_KEY"; 
        public const string traceKey = "Snoop"; 
        public const string traceKeyValue = "YOUR_TRACE_KEY";
        // for log post
        public const string logKey = "APIKey"; 
        /// <summary>
        /// The log key uses the same header name as apiKey, so log posts and other requests differ
        /// only in the header value.
        /// </summary>
        public const string logKeyValue = "YOUR_LOG_KEY"; 

        public const string companyKey = "Company"; 
        public const string licenseKey = "License"; 
        public const string accessKey = "Access"; 
        public const string ipAddressKey = "Location"; 
        public const string hostNameKey = "Origin"; 
        public static string iPAddress; 
        public static string queryString;
        public const string emailReasonSendValidation = "SendValidation";
        public const string emailReasonResendValidation = "ResendValidation"; 
        public const string errorTypeSecurity = "Security"; 
        public const string errorTypeLogic = "Logic"; 
        public const string errorTypeApi = "API"; 
        public const string errorTypeDB = "DB"; 
        public const string errorTypeEmail = "Email"; 
        public const string errorTypeJson = "Json"; 
        public const string errorTypeXML = "XML"; 
        public const string errorTypeFile = "File";

        /// <summary>
        /// These endpoints are static fields, not consts, so startup code can point them elsewhere
        /// before any request builds its URL.
        /// </summary>
        public static string webEndpoint = "https://service.brightfield.example/api"; 
        public static string webLogEndpoint = "https://log.brightfield.example/api"; 

        public static string webP2pEndpoint = "https://service.linkbridge.example/api"; 

        // for client http header
        public static string companyValue = ""; 
        public static string licenseValue = ""; 
        public static string accessValue = ""; 
        public static string ipAddressValue = ""; 
        public static string hostNameValue = ""; 
        public static NameValueCollection queryStringValues = new NameValueCollection(); 

        #region Rest Enums 
        /// <summary>
        /// WebLogServiceRestClient sends each member's ToString() as the HTTP method, so the names
        /// must stay uppercase verb spellings.
        /// </summary>
        public enum httpVerb { GET, POST, PUT, DELETE } 
        #endregion Rest Enums 
    } 
} 

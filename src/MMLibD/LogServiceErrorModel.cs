/*
 * Error record for the logging service, all strings. After WebLogError.Log the tests find Message
 * cut to 900 characters and an unset Referrer turned into an empty string.
 */
namespace MMLibD
{
    public class LogServiceErrorModel
    {
        public string SessionIdent;
        public string ErrorCode;
        public string Message;
        public string HostName;
        public string DomainName;
        public string Class;
        public string Method;
        public string Type;
        public string SQLQuery;
        public string IPAddress;
        public string WebPage;
        public string Referrer;
        public string UserAgent;
        public string ServerName;
        public string QueryString;
        public string BrowserName;
    }
}

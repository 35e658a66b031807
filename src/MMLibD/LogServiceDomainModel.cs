/*
 * Page-hit record for the logging service, all strings; the example fills only DomainName and
 * PageName and leaves the rest null.
 */
namespace MMLibD
{
    public class LogServiceDomainModel
    {
        public string SessionIdent;
        public string DomainName;
        public string PageName;
        public string BrowserName;
        public string ServerName;
        public string IPAddress;
        public string WebPage;
        public string Referrer;
        public string UserAgent;
        public string QueryString;
    }
}

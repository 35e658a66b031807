/*
 * Holds application and executable keywords, their names and integer ids, and the shared session
 * fields.
 */
namespace MMLibD
{
    public class ApplicationLookupModel
    {
        public WebServiceCommonModel CommonSession;
        public string ApplicationKeyword;
        public string ApplicationName;
        public int ApplicationId;
        public string ExecutableKeyword;
        public string ExecutableName;
        public int ExecutableId;
    }
}

/*
 * Flat record holding both ids, the names, keywords and descriptions of an application and one of
 * its executables, and their flags. The executable lookup fills one through ref, and the tests
 * read FileOrURL, BatchFriendlyInd and ExecutableDisabledInd from it.
 */
namespace MMLibD
{
    /// <summary>
    /// One application and executable record, as the web service joins them.
    /// </summary>
    public class RefApplicationJoinModel
    {
        public int ApplicationId;
        public int ExecutableId;
        public string ApplicationName;
        public string ApplicationKeyword;
        public string ApplicationDescription;
        public bool ApplicationDisabledInd;
        public string ExecutableName;
        public string ShortName;
        public string ExecutableKeyword;
        public string ExecutableDescription;
        public string FileOrURL;
        public bool WebsiteInd;
        public bool BatchFriendlyInd;
        public bool AssistAvailInd;
        public bool ExecutableDisabledInd;
    }
}

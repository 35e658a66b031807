namespace MMLibD
{
    /// <summary>
    /// Session part of every web service request and reply.
    /// </summary>
    public class WebServiceCommonModel
    {
        public bool ExceptionInd;
        public bool CallSuccessInd;
        public string Message;
    }
}

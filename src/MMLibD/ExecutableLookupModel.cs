namespace MMLibD
{
    /// <summary>
    /// Request and reply of the executable lookup: the record's fields and the session.
    /// </summary>
    public class ExecutableLookupModel : RefApplicationJoinModel
    {
        public WebServiceCommonModel CommonSession;
    }
}

/*
 * Reply wrapper whose CommonSession is created up front, so it starts non-null.
 */
namespace MMLibD
{
    public class WebServiceCallReturnModel
    {
        public WebServiceCommonModel CommonSession = new WebServiceCommonModel();
    }
}

/*
 * Pairs the shared session fields with a list of country records.
 */
using System.Collections.Generic;

namespace MMLibD
{
    public class CountryListModel
    {
        public WebServiceCommonModel CommonSession;
        public List<CountryModel> Countries;
    }
}

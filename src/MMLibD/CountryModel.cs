/*
 * One country record: a code and a name, both strings.
 */
namespace MMLibD
{
    public class CountryModel
    {
        public string CountryCode;
        public string CountryName;
    }
}

/*
 * Server time reply holding the UTC time as text, not as a DateTime.
 */
namespace MMLibD
{
    public class UTCDateModel
    {
        public string uTCDate;
    }
}

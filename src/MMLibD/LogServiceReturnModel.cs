/*
 * Log service reply: the session identifier and a message.
 */
namespace MMLibD
{
    public class LogServiceReturnModel
    {
        public string SessionIdent;
        public string Message;
    }
}

/*
 * Checks that the web service is reachable and that the local clock agrees with the server's UTC
 * time, by requesting the server time twice and comparing. It resets the shared Variables flags
 * first, then records the local UTC time, reads the server time, reads it again, and from those
 * derives a clock mismatch flag and a slow connection flag with messages for display. Callers read
 * the outcome from Variables; the return value only says whether both requests produced a
 * parseable date.
 */
using Newtonsoft.Json; 
using MMLibD; 
using MMLibL; 
using System; 
using EvroNo;

namespace EvroNo
{
    public class WebFunctions
    {
        private const string myClass = "WebFunctions";
        #region message_constants

        private const string noWebMessage = "Web connection not established";
        #endregion message_constants

        /// <summary>
        /// Defaults in seconds, used when a caller passes a negative threshold, which is what the
        /// optional parameters default to.
        /// </summary>
        private int defaultTriggerTimeGap = 30;
        private int defaultTriggerSlowSpeed = 5;

        public bool CompareUTCDateTime(int triggerTimeGap = -1, int triggerSlowSpeed = -1)
        {
            if (triggerTimeGap < 0)
            {
                triggerTimeGap = defaultTriggerTimeGap;
            }

            if (triggerSlowSpeed < 0)
            {
                triggerSlowSpeed = defaultTriggerSlowSpeed;
            }

            Variables.WebConnectionChecked = false;
            Variables.WebUTCDateTime = MMLibD.Constants.emptyDate;
            Variables.LocalUTCDateTime = MMLibD.Constants.emptyDate;
            Variables.WebToLocalUTCDifference = Variables.WebUTCDateTime - Variables.LocalUTCDateTime;

            // Both flags start true so that an early failure leaves them reporting a problem, and
            // WebConnectionChecked stays false until both calls succeed.
            Variables.WebToLocalTimeMismatch = true;
            Variables.WebConnectionSlow = true;
            Variables.WebToLocalMessage = "";
            Variables.WebToLocalMessage2 = "";
            Variables.WebToLocalException = "";

            #region local_variables 
            DateTime secondUTCDateTime = MMLibD.Constants.emptyDate;
            TimeSpan timeSpanOfInterest = Variables.WebToLocalUTCDifference;
            int totalTimeDifference;
            Boolean Error = false;
            string message = "";
            #endregion local_variables 

            string json;

            WebServiceRestClient client = new WebServiceRestClient();
            client.endPoint = Constants.webEndpoint + "/UTCDate";

            // Local time is taken just before the first request, so the measured offset also
            // contains the time that request takes to reach the server.
            Variables.LocalUTCDateTime = System.DateTime.UtcNow;
            // call 1
            json = client.GetRequest("", "", out Error, out message);

            if (Error)
            {
                Variables.WebToLocalMessage = "Web lookup failed";
                Variables.WebToLocalException = "GetUTCDateTime for Web DB DateTime failed";
                return false;
            }
            else
            {
                UTCDateModel dateModel = JsonConvert.DeserializeObject<UTCDateModel>(json);

                // TryParse writes straight into the shared field and sets it to DateTime.MinValue
                // on failure, so it is reset to emptyDate before returning.
                if (dateModel == null || !DateTime.TryParse(dateModel.uTCDate, out Variables.WebUTCDateTime))
                {
                    Variables.WebUTCDateTime = MMLibD.Constants.emptyDate;
                    Variables.WebToLocalMessage = noWebMessage;
                    Variables.WebToLocalException = "Web Service UTC DateTime lookup is invalid";
                    return false;
                }
            }

            // loading and first call time gap prep
            json = client.GetRequest("", "", out Error, out message);
            if (Error)
            {
                Variables.WebToLocalMessage = noWebMessage;
                Variables.WebToLocalException = "GetUTCDateTime for Web DB DateTime failed";
                return false;
            }
            else
            {
                UTCDateModel dateModel = JsonConvert.DeserializeObject<UTCDateModel>(json);

                if (dateModel == null || !DateTime.TryParse(dateModel.uTCDate, out secondUTCDateTime))
                {
                    Variables.WebUTCDateTime = MMLibD.Constants.emptyDate;
                    Variables.WebToLocalMessage = noWebMessage;
                    Variables.WebToLocalException = "Web Service UTC DateTime lookup is invalid";
                    return false;
                }
            }

            Variables.WebConnectionChecked = true;
            Variables.WebToLocalUTCDifference = Variables.WebUTCDateTime - Variables.LocalUTCDateTime;

            // Casts truncate toward zero, and any full hour or day of difference counts as a
            // mismatch even when triggerTimeGap is larger. Example: server 12:00:45 and local
            // 12:00:00 give secs 45, over the default 30, so the clocks are flagged.
            int days = (int)Variables.WebToLocalUTCDifference.TotalDays;
            int hours = (int)Variables.WebToLocalUTCDifference.TotalHours;
            int secs = (int)Variables.WebToLocalUTCDifference.TotalSeconds;

            if (days != 0 || hours != 0 || secs > triggerTimeGap || secs < (-1 * triggerTimeGap))
            {
                Variables.WebToLocalTimeMismatch = true;

                // Splits the threshold for the message: 90 gives gapMins 1 and gapSecs 30,
                // building " 1 minutes 30 seconds ", while the default 30 skips the minutes part.
                int gapMins = triggerTimeGap / 60;
                int gapSecs = triggerTimeGap - (gapMins * 60);

                string gap = " ";
                if (gapMins > 0)
                {
                    gap += gapMins.ToString() + " minutes ";
                }
                gap += gapSecs.ToString() + " seconds ";

                Variables.WebToLocalMessage = "Local and Web time difference is";
                Variables.WebToLocalMessage2 = "more than " + gap;
            }
            else
            {
                Variables.WebToLocalTimeMismatch = false;
            }

            // Slowness is the gap between the two server timestamps in whole seconds; 6.8 seconds
            // truncates to 6, which exceeds the default 5. When this trips, its messages overwrite
            // any mismatch messages set above.
            timeSpanOfInterest = secondUTCDateTime - Variables.WebUTCDateTime;
            totalTimeDifference = (int)timeSpanOfInterest.TotalSeconds;
            if (totalTimeDifference > triggerSlowSpeed)
            {
                Variables.WebConnectionSlow = true;
                Variables.WebToLocalMessage = "Local and Web time difference is more than " + triggerSlowSpeed.ToString() + " seconds";
                Variables.WebToLocalMessage2 = "Local and Web time gap is too wide";
            }
            else
            {
                Variables.WebConnectionSlow = false;
            }

            return true;
        }

    }
}

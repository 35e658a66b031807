/*
 * Takes an application keyword and an executable keyword and points both endpoints at the local
 * address. It then calls, in turn, the server time read, the clock comparison, both lookups, the
 * country list and both log jobs, printing what each gives back. Results arrive through return
 * flags, ref and out parameters and the static Variables fields. Each print therefore has to come
 * right after its own call, before the next job can overwrite those fields.
 */
using System;
using System.Collections.Generic;
using MMLibD;
using Newtonsoft.Json;

namespace EvroNo.Example
{
    /// <summary>
    /// Runs each job of the library once against the services at Constants.localEndpoint and
    /// prints what came back.
    /// </summary>
    public static class Program
    {
        private const string myClass = "Program";

        public static void Main(string[] args)
        {
            // Both keywords are needed: args[0] goes to the application lookup, and args[1] goes
            // to both lookups.
            if (args.Length < 2)
            {
                Console.WriteLine("Usage: Example.exe applicationKeyword executableKeyword");
                return;
            }
            // Set before the first call, so every job here goes to the local address rather than
            // to whatever the endpoints held before.
            Constants.webEndpoint = Constants.localEndpoint;
            Constants.webLogEndpoint = Constants.localEndpoint;

            bool done = WebServiceFunctions.GetWebUTCDateTime();
            Console.WriteLine("GetWebUTCDateTime: " + done + ", server UTC " + Variables.WebUTCDateTime.ToString("yyyy-MM-dd HH:mm:ss.fff"));

            done = new WebFunctions().CompareUTCDateTime();
            Console.WriteLine("CompareUTCDateTime: " + done + ", checked " + Variables.WebConnectionChecked + ", time mismatch " + Variables.WebToLocalTimeMismatch + ", slow " + Variables.WebConnectionSlow
                + ", messages '" + Variables.WebToLocalMessage + "' '" + Variables.WebToLocalMessage2 + "' '" + Variables.WebToLocalException + "'");

            if (new WebApplicationLookup().Lookup(args[0], args[1]))
            {
                Console.WriteLine("WebApplicationLookup: application " + Variables.applicationName + " (" + Variables.applicationId + "), executable " + Variables.executableName + " (" + Variables.executableId + ")");
            }
            else
            {
                // On failure the shared message field is printed in place of the application names
                // and ids.
                Console.WriteLine("WebApplicationLookup: " + Variables.WebToLocalMessage);
            }

            // Starts null and is passed by ref, so the lookup can hand back a new record in its
            // place.
            RefApplicationJoinModel joinModel = null;
            if (new WebExecutableLookup().Lookup(args[1], ref joinModel))
            {
                Console.WriteLine("WebExecutableLookup: " + JsonConvert.SerializeObject(joinModel));
            }
            else
            {
                Console.WriteLine("WebExecutableLookup: " + Variables.WebToLocalMessage);
            }

            List<CountryModel> countries = new List<CountryModel>();
            done = new WebCountryList().List(ref countries);
            Console.WriteLine("WebCountryList: " + done);
            foreach (CountryModel country in countries)
            {
                Console.WriteLine("  " + country.CountryCode + " " + country.CountryName);
            }

            LogServiceReturnModel reply;
            LogServiceErrorModel errorModel = new LogServiceErrorModel();
            errorModel.ErrorCode = "E100";
            errorModel.Message = "Example error";
            // myClass names this class in the error record sent to the log job.
            errorModel.Class = myClass;
            errorModel.Type = Constants.errorTypeLogic;
            done = new WebLogError().Log(errorModel, out reply);
            Console.WriteLine("WebLogError: " + done + ", session " + reply.SessionIdent + ", " + reply.Message);

            LogServiceDomainModel domainModel = new LogServiceDomainModel();
            domainModel.DomainName = "localhost";
            domainModel.PageName = "Example";
            done = new WebLogDomainHits().Log(domainModel, out reply);
            Console.WriteLine("WebLogDomainHits: " + done + ", session " + reply.SessionIdent + ", " + reply.Message);
        }
    }
}

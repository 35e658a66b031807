/*
 * xUnit tests that run the library's jobs against a StubServer started once in the static
 * constructor. They check return flags, ref and out results, and the static Variables fields the
 * jobs fill. Each test gets a new instance whose constructor points both endpoints back at the
 * stub, so a test that aims them elsewhere does not carry over. Expected names and ids come from
 * ServiceData.json in the test's base directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using MMLibD;
using ServiceStub;
using Xunit;

namespace EvroNo.Tests
{
    /// <summary>
    /// Runs the library's jobs against ServiceStub, started once on Constants.localEndpoint with
    /// the rows of its ServiceData.json.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// A static constructor runs once per process, so the prefix is registered only once; a
        /// second Start on the same prefix would fail.
        /// </summary>
        static JobTests()
        {
            new StubServer(Constants.localEndpoint, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ServiceData.json")).Start();
        }

        public JobTests()
        {
            Constants.webEndpoint = Constants.localEndpoint;
            Constants.webLogEndpoint = Constants.localEndpoint;
        }

        [Fact]
        public void ClosedServiceFailsAndLogsALine()
        {
            // Nothing normally listens on port 1, so the connection is refused and the job takes
            // its failure path.
            Constants.webEndpoint = "http://localhost:1/api";
            string logFile = Path.Combine(Path.GetTempPath(), "EvroNo.log");
            // The log file persists between runs, so the test counts its lines first and expects
            // exactly one more after the failed lookup.
            int before = File.Exists(logFile) ? File.ReadAllLines(logFile).Length : 0;

            Assert.False(new WebApplicationLookup().Lookup("LEDGER", "LEDGERDESK"));
            Assert.Equal("Web DB select for application failed", Variables.WebToLocalMessage);
            Assert.Equal(before + 1, File.ReadAllLines(logFile).Length);

            // The same closed endpoint makes the clock comparison fail with WebConnectionChecked
            // false.
            Assert.False(new WebFunctions().CompareUTCDateTime());
            Assert.False(Variables.WebConnectionChecked);
            Assert.Equal("Web lookup failed", Variables.WebToLocalMessage);
        }

        [Fact]
        public void GetWebUTCDateTimeReadsServerTime()
        {
            Assert.True(WebServiceFunctions.GetWebUTCDateTime());
            // Stub and test share one machine clock, so five seconds either side covers the round
            // trip.
            Assert.InRange(Variables.WebUTCDateTime, DateTime.UtcNow.AddSeconds(-5), DateTime.UtcNow.AddSeconds(5));

            // A reply with status OK and an empty body is a failed read, not a crash.
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://localhost:59862/api/");
            listener.Start();
            // Answers one request by closing the response: status 200, the HttpListener default,
            // with an empty body.
            listener.BeginGetContext(result => listener.EndGetContext(result).Response.Close(), null);
            Constants.webEndpoint = "http://localhost:59862/api";
            Assert.False(WebServiceFunctions.GetWebUTCDateTime());
            // The failed read resets the time to emptyDate instead of keeping the value from the
            // first call.
            Assert.Equal(MMLibD.Constants.emptyDate, Variables.WebUTCDateTime);
            listener.Stop();
        }

        [Fact]
        public void CompareUTCDateTimeFindsClocksInStep()
        {
            Assert.True(new WebFunctions().CompareUTCDateTime());
            Assert.True(Variables.WebConnectionChecked);
            Assert.False(Variables.WebToLocalTimeMismatch);
            Assert.False(Variables.WebConnectionSlow);
        }

        [Fact]
        public void ApplicationLookupFillsVariables()
        {
            Assert.True(new WebApplicationLookup().Lookup("LEDGER", "LEDGERWEB"));
            Assert.Equal("Ledger", Variables.applicationName);
            Assert.Equal(1, Variables.applicationId);
            Assert.Equal("Ledger Online", Variables.executableName);
            Assert.Equal(12, Variables.executableId);
            // The lookup also sets the MMLibL keyword that LogToFile writes into each line.
            Assert.Equal("LEDGERWEB", MMLibL.Variables.executableKeyword);
        }

        [Fact]
        public void ExecutableLookupFillsRecord()
        {
            RefApplicationJoinModel joinModel = null;
            Assert.True(new WebExecutableLookup().Lookup("ROSTERBATCH", ref joinModel));
            Assert.Equal("Roster", joinModel.ApplicationName);
            Assert.Equal(21, joinModel.ExecutableId);
            Assert.Equal("RosterBatch.exe", joinModel.FileOrURL);
            Assert.True(joinModel.BatchFriendlyInd);
            // The ROSTERBATCH row is marked disabled, yet the lookup still succeeds and returns
            // it.
            Assert.True(joinModel.ExecutableDisabledInd);
        }

        [Fact]
        public void UnknownKeywordGivesServiceMessageAndKeepsVariables()
        {
            // A first successful lookup fills Variables with LEDGERDESK (id 11), so the test can
            // see that the failed lookup leaves them unchanged.
            Assert.True(new WebApplicationLookup().Lookup("LEDGER", "LEDGERDESK"));
            Assert.False(new WebApplicationLookup().Lookup("LEDGER", "NOSUCH"));
            Assert.Equal("Application keyword LEDGER with executable keyword NOSUCH not found", Variables.WebToLocalMessage);
            Assert.Equal("LEDGERDESK", Variables.executableKeyword);
            Assert.Equal(11, Variables.executableId);

            RefApplicationJoinModel joinModel = null;
            Assert.False(new WebExecutableLookup().Lookup("NOSUCH", ref joinModel));
            Assert.Equal("Executable keyword NOSUCH not found", Variables.WebToLocalMessage);
        }

        [Fact]
        public void CountryListReturnsServiceCountries()
        {
            List<CountryModel> countries = new List<CountryModel>();
            Assert.True(new WebCountryList().List(ref countries));
            Assert.Equal(new[] { "NO", "SE", "DK" }, countries.Select(c => c.CountryCode));
        }

        [Fact]
        public void LogErrorSendsCleanedRecord()
        {
            LogServiceErrorModel error = new LogServiceErrorModel();
            error.SessionIdent = "S1";
            error.Message = new string('m', 1000);
            // Characters with meaning in URLs (%, &, #, +) and 3000 extra characters check that
            // the record still reaches the stub in a form it can parse.
            error.SQLQuery = "SELECT Name FROM Client WHERE Name LIKE '%A&B #1+' " + new string('x', 3000);
            LogServiceReturnModel reply;

            Assert.True(new WebLogError().Log(error, out reply));
            Assert.Equal("S1", reply.SessionIdent);
            Assert.Equal("Error record logged", reply.Message);
            // The job changes the model passed in: Message is cut from 1000 to 900 characters, and
            // the unset Referrer becomes an empty string.
            Assert.Equal(900, error.Message.Length);
            Assert.Equal("", error.Referrer);
        }

        [Fact]
        public void LogDomainHitGetsNewSession()
        {
            LogServiceDomainModel hit = new LogServiceDomainModel();
            hit.DomainName = "localhost";
            hit.QueryString = "id=1&page=2#top";
            LogServiceReturnModel reply;

            Assert.True(new WebLogDomainHits().Log(hit, out reply));
            // No SessionIdent is sent, so the stub makes a new Guid for the reply.
            Assert.False(string.IsNullOrEmpty(reply.SessionIdent));
            Assert.Equal("Domain record logged", reply.Message);
        }

        [Fact]
        public void LogClientGetsAndPuts()
        {
            bool error;
            string message;
            WebLogServiceRestClient client = new WebLogServiceRestClient();
            client.endPoint = Constants.webLogEndpoint + "/UTCDate";
            Assert.Contains("uTCDate", client.GetRequest(out error, out message));
            Assert.False(error);

            // With an empty Json query the stub logs the request body, so the record has to arrive
            // in the body of the request.
            client.endPoint = Constants.webLogEndpoint + "/Error?Json=";
            Assert.Equal("Error record logged", client.PutRequest("{\"SessionIdent\":\"S2\"}", out error, out message));
            Assert.False(error);
        }
    }
}

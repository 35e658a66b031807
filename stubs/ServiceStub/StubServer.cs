// Stand-in for the maker's web service (Constants.webEndpoint) and logging service
// (Constants.webLogEndpoint), which can't be had here. It answers only the routes that EvroNo
// calls, from the rows of ServiceData.json, and appends logged records (the query's Json, or the
// body when the query has none) to ServiceStub.log in the temp folder.
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using MMLibD;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ServiceStub
{
    public class StubServer
    {
        private const string myClass = "StubServer";
        private readonly HttpListener listener = new HttpListener();
        private readonly string basePath;
        private readonly JObject data;
        private readonly string logFile = Path.Combine(Path.GetTempPath(), "ServiceStub.log");

        public StubServer(string endpoint, string dataFile)
        {
            data = JObject.Parse(File.ReadAllText(dataFile));
            basePath = new Uri(endpoint).AbsolutePath.TrimEnd('/');
            listener.Prefixes.Add(endpoint.TrimEnd('/') + "/");
        }

        /// <summary>
        /// Starts listening and answers each request on a background thread.
        /// </summary>
        public void Start()
        {
            listener.Start();
            Thread thread = new Thread(Listen);
            thread.IsBackground = true;
            thread.Start();
        }

        private void Listen()
        {
            while (listener.IsListening)
            {
                Answer(listener.GetContext());
            }
        }

        private void Answer(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string route = request.Url.AbsolutePath.Substring(basePath.Length);
            int status = 200;
            JObject reply;
            try
            {
                switch (route)
                {
                    case "/UTCDate":
                        UTCDateModel dateModel = new UTCDateModel();
                        dateModel.uTCDate = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                        reply = JObject.FromObject(dateModel);
                        break;
                    case "/ApplicationLookup":
                        reply = Lookup(JObject.Parse(request.QueryString["Json"]), true);
                        break;
                    case "/ExecutableLookup":
                        reply = Lookup(JObject.Parse(request.QueryString["Json"]), false);
                        break;
                    case "/CountryList":
                        reply = new JObject();
                        reply["CommonSession"] = Common(true, "");
                        reply["Countries"] = data["Countries"];
                        break;
                    case "/Error":
                    case "/Domain":
                        if (request.HttpMethod == "POST" || request.HttpMethod == "PUT")
                        {
                            string record = new StreamReader(request.InputStream).ReadToEnd();
                            reply = Log(route.Substring(1), string.IsNullOrEmpty(request.QueryString["Json"]) ? record : request.QueryString["Json"]);
                            break;
                        }
                        goto default;
                    default:
                        status = 404;
                        reply = new JObject();
                        reply["CommonSession"] = Common(false, "No route " + request.HttpMethod + " " + route);
                        break;
                }
            }
            catch (Exception e)
            {
                status = 500;
                reply = new JObject();
                reply["CommonSession"] = Common(false, e.Message);
                reply["CommonSession"]["ExceptionInd"] = true;
            }

            byte[] body = Encoding.UTF8.GetBytes(reply.ToString(Formatting.None));
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        /// <summary>
        /// Finds the row with the asked executable keyword (and application keyword, when
        /// byApplication) and answers all its fields.
        /// </summary>
        private JObject Lookup(JObject query, bool byApplication)
        {
            string applicationKeyword = (string)query["ApplicationKeyword"];
            string executableKeyword = (string)query["ExecutableKeyword"];
            foreach (JObject row in data["Executables"])
            {
                if ((string)row["ExecutableKeyword"] == executableKeyword && (!byApplication || (string)row["ApplicationKeyword"] == applicationKeyword))
                {
                    JObject reply = (JObject)row.DeepClone();
                    reply["CommonSession"] = Common(true, "");
                    return reply;
                }
            }

            string missing = byApplication ? "Application keyword " + applicationKeyword + " with executable keyword " + executableKeyword : "Executable keyword " + executableKeyword;
            query["CommonSession"] = Common(false, missing + " not found");
            return query;
        }

        private JObject Log(string kind, string record)
        {
            LogServiceReturnModel returnModel = new LogServiceReturnModel();
            returnModel.SessionIdent = (string)JObject.Parse(record)["SessionIdent"];
            if (string.IsNullOrEmpty(returnModel.SessionIdent))
            {
                returnModel.SessionIdent = Guid.NewGuid().ToString();
            }
            File.AppendAllText(logFile, DateTime.UtcNow.ToString("o") + " " + kind + " " + record + Environment.NewLine);
            returnModel.Message = kind + " record logged";

            JObject reply = JObject.FromObject(returnModel);
            reply["CommonSession"] = Common(true, returnModel.Message);
            return reply;
        }

        private static JObject Common(bool callSuccess, string message)
        {
            WebServiceCommonModel common = new WebServiceCommonModel();
            common.CallSuccessInd = callSuccess;
            common.Message = message;
            return JObject.FromObject(common);
        }
    }
}

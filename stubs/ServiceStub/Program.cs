// Stand-in for the maker's web and logging services (see StubServer.cs): starts the stub and
// keeps it running until the process is stopped.
using System;
using System.IO;
using System.Threading;
using EvroNo;

namespace ServiceStub
{
    public static class Program
    {
        private const string myClass = "Program";

        /// <summary>
        /// args[0], when given, is the base address to listen on; the default is
        /// Constants.localEndpoint.
        /// </summary>
        public static void Main(string[] args)
        {
            string endpoint = args.Length > 0 ? args[0] : Constants.localEndpoint;
            StubServer server = new StubServer(endpoint, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ServiceData.json"));
            server.Start();
            Console.WriteLine("ServiceStub listening on " + endpoint);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}

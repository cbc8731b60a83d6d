// Starts the Digital Highway Server stand-in (see StandInServer.cs) until Enter or end of input.
using System;
using System.Linq;
using System.ServiceModel;
using System.Threading;

namespace DigitalHighwayStandIn
{
    public static class Program
    {
        /// <summary>
        /// DigitalHighwayStandIn.exe [url] [broker address] [practice type name ...]
        /// </summary>
        public static void Main(string[] args)
        {
            string url = args.Length > 0 ? args[0] : "net.tcp://localhost:8794/BRIVINO/DigitalHighway.svc";
            string address = args.Length > 1 ? args[1] : "DIGITALHIGHWAY.PRACTICE1";
            string[] practiceTypes = args.Length > 2 ? args.Skip(2).ToArray() : new[] { "Pelnero 6.1", "Pelnero 6.2" };
            var server = new StandInServer(address, practiceTypes);
            using (var host = Open(server, url))
            {
                Console.WriteLine("Digital Highway stand-in " + address + " listening on " + url);
                if (Console.ReadLine() == null) Thread.Sleep(Timeout.Infinite);
                host.Close();
            }
        }

        public static ServiceHost Open(StandInServer server, string url)
        {
            var host = new ServiceHost(server);
            host.AddServiceEndpoint(typeof(IBrokerService), new NetTcpBinding(SecurityMode.None), url);
            host.Open();
            return host;
        }
    }
}

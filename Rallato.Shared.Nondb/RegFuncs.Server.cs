using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace Rallato.Shared.Nondb
{
    public partial class RegFuncs
    {
        /// <summary>
        /// The name of the database server machine (General\ServerMachineName, this machine when unset).
        /// </summary>
        public static string GetServerMachine()
        {
            return GetAppSettingsString("General", "ServerMachineName", "localhost");
        }

        /// <summary>
        /// The address of the database server machine that the suite's settings name
        /// (General\ServerMachineName, this machine when unset): its first IPv4 address, or the
        /// name itself when it does not resolve.
        /// </summary>
        public static string GetServerIpAddress()
        {
            string serverName = GetServerMachine();
            try
            {
                IPAddress address = Dns.GetHostAddresses(serverName).FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork);
                if (address != null)
                    return address.ToString();
            }
            catch (Exception ex)
            {
                Console.WriteLine("the server name " + serverName + " could not be resolved : " + ex.Message);
            }
            return serverName;
        }
    }
}

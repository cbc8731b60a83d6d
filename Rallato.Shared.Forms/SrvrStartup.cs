using System;
using Rallato.Persist.Core;

namespace Rallato.Shared.Forms
{
    /// <summary>
    /// The modules' server start check (278's ServerStartupWrapper): whether the practice database server
    /// answers a connection. The server runs as its own service; the module goes on only when it answers.
    /// </summary>
    public static class SrvrStartup
    {
        public static bool StartUpServer()
        {
            try
            {
                using (Connection connection = Manager.GetNewConnection())
                {
                    connection.Open();
                    return connection.IsConnectionOpen();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("The practice database server did not answer: " + ex.Message);
                return false;
            }
        }
    }
}

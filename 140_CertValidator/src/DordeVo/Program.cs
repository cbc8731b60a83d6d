using System;
using System.ServiceProcess;

namespace DordeVo
{
    internal class Program
    {
        /// <summary>
        /// Runs under the service control manager when not interactive. Interactively, only a first
        /// argument of /c (any case) starts the service in the console; any other invocation exits
        /// doing nothing.
        /// </summary>
        private static void Main(string[] args)
        {
            if (!Environment.UserInteractive)                  // this is how we know that we're being run as a service.
            {
                ServiceBase.Run(new DordeVo());
            }

            // If running interactively, and they passed the /c flag, then step through service
            else if (args.Length > 0 && string.Compare(args[0], "/c", ignoreCase: true) == 0) // combined with may allow the user to test/debug it from visual studio by running as a console program.
            {
                var dordeVo = new DordeVo();
                dordeVo.ManualStart(args);
                // Blocks until console input arrives, then stops the service the same way the
                // service control manager would.
                Console.Read();
                dordeVo.ManualStop();
            }
        }
    }

}

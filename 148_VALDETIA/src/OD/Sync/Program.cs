/*
 * Starts the sync tool. It registers an assembly resolver, calls VALDETIA.Common.Security.Load,
 * then loads the core assembly by name and runs its Main through reflection, passing the arguments
 * on and returning the result as the exit code. Any failure is written to standard error as a
 * single-line JSON object and gives exit code 1.
 */
using VALDETIA.Common;
using VALDETIA.Shared;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace VALDETIA.OD.Sync
{
    class Program
    {
        #region Main

        static int Main(string[] args)
        {
            // Must run before the core assembly is loaded, so its references to OpenDental or
            // shared VALDETIA assemblies can be found through the registered handler.
            Resolver.Load();

            VALDETIA.Common.Security.Load();

            try
            {
                Assembly core = System.Reflection.Assembly.Load("VALDETIA.OD.Sync.Core");
                var coreProgram = core.GetType("VALDETIA.OD.Sync.Core.Program");
                MethodInfo method = coreProgram.GetMethod("Main");
                // A null result, as from a void Main, converts to 0. Exceptions thrown inside the
                // invoked Main arrive wrapped in TargetInvocationException, so the reported
                // message is the wrapper's and the inner error appears only in the ToString text.
                return Convert.ToInt32(method.Invoke(null, new object[] { args }));
            }
            catch (Exception ex)
            {
                PrintError(ex);
                return 1;
            }
        }

        #endregion

        #region Print

        private static void Print(object o)
        {
            // Formatting.None keeps each report on one line of standard error.
            string json = JsonConvert.SerializeObject(o, Formatting.None);
            Console.Error.WriteLine(json);
        }

        private static void PrintInfo(string message)
        {
            Dictionary<string, string> json = new Dictionary<string, string>()
            {
                { "info", message }
            };

            Print(json);
        }

        private static void PrintError(Exception ex)
        {
            Dictionary<string, string> json = new Dictionary<string, string>()
            {
                { "error", ex.Message }, { "exception", ex.ToString() }
            };

            Print(json);
        }

        private static void PrintError(string error)
        {
            Dictionary<string, string> json = new Dictionary<string, string>()
            {
                { "error", error }
            };

            Print(json);
        }

        #endregion
    }
}

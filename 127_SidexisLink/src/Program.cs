using System;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Net;
using System.Security.Principal;
using System.Threading;
using Microsoft.Win32;
using SidexisLinkServer;
using SidexisLinkServer.API;

namespace SidexisLink
{
    class Program
    {
        private static Mutex _proxyToServerMutex;
        private const string PipeName = "SidexisLinkPipe";

        static void Main(string[] args)
        {
            try
            {
                if (!CheckUsage(args))
                {
                    return;
                }

                // The raw process arguments are checked rather than args, and any argument
                // containing the text matches. CheckUsage has already required exactly one
                // argument, so the server launch only works because "/proxycall" is that single
                // argument.
                if (Environment.GetCommandLineArgs().Any(item => item.Contains("proxycall")))
                {
                    // At this point we are running inside the Sidexis intercom process context.
                    if (!EnsureSingleServerInstance())
                    {
                        // Another instance has been found so we have no work to do.
                        return;
                    }

                    DoSidexisLinkActions();

                    return;
                }

                // A configured pass-through application takes precedence over the pipe server; a
                // missing value or an empty string falls through to the server path.
                string passthroughApplicationPath = CheckPassthroughApplication();

                if (!string.IsNullOrEmpty(passthroughApplicationPath))
                {
                    DoPassthroughActions(passthroughApplicationPath, args[0]);
                    return;
                }

                if (!CheckAndStartSidexisLinkInstance())
                {
                    return;
                }

                DoProxyActions();
            }
            catch (Exception exception)
            {
                // Every failure is still reported as a JSON status on standard output, so the
                // caller always gets a parseable answer.
                Console.WriteLine(ApiHelpers.CreateStatusResult(HttpStatusCode.InternalServerError,
                   $"SidexisLinkProxy error. Exception was '{exception.Message}'."));
            }
        }

        /// <summary>
        /// Exactly one argument, the command file, is required; otherwise a 400 JSON status is
        /// printed and nothing else runs.
        /// </summary>
        private static bool CheckUsage(string[] args)
        {
            if (args.Length != 1)
            {
                Console.WriteLine(ApiHelpers.CreateStatusResult(HttpStatusCode.BadRequest,
                                                                "Invalid SidexisLink calling syntax. JSON command file is missing."));
                return false;
            }
            return true;
        }

        private static void DoPassthroughActions(string passthroughApplicationPath, string argument)
        {
            try
            {
                var process = new Process
                {
                    StartInfo =
                    {
                        UseShellExecute = false,
                        RedirectStandardOutput = true,
                        CreateNoWindow = true,
                        FileName = passthroughApplicationPath,
                        Arguments = argument
                    }
                };

                process.Start();

                // Standard output is read to the end before waiting for exit, so a child writing
                // more than the pipe buffer cannot block while this process waits on it.
                var result = process.StandardOutput.ReadToEnd();

                process.WaitForExit();

                process.Close();

                Console.WriteLine(result);
            }
            catch (Exception exception)
            {
                Console.WriteLine(ApiHelpers.CreateStatusResult(HttpStatusCode.InternalServerError,
                    $"SidexisLinkProxy passthrough error. Exception was '{exception.Message}'."));
            }
        }

        private static void DoProxyActions()
        {
            // We have a running instance: act as a proxy forwarding the command line to the existing instance
            ConnectBackendServerAndHandleCommand();
        }

        private static void DoSidexisLinkActions()
        {
            Console.WriteLine("Server");
            new SidexisLinkServer.SidexisLinkServer().Run();
        }

        /// <summary>
        /// The mutex is stored in a static field so it stays referenced and held for the lifetime
        /// of the server process.
        /// </summary>
        private static bool EnsureSingleServerInstance()
        {
            try
            {
                _proxyToServerMutex = new Mutex(false, "{897FD8F8-5790-4D50-99B6-1EC503F64B31}");

                // Zero timeout: the call never blocks, so a held mutex means a server already owns
                // it. If a previous owner exited without releasing it, WaitOne throws
                // AbandonedMutexException, which the catch turns into false.
                if (!_proxyToServerMutex.WaitOne(0, true))
                {
                    // No access on the mutex: already in use therefore another instance is running
                    return false;
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static string CheckPassthroughApplication()
        {
            object path = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Evvovik\SidexisLink", 
                                            "PassThrough", null);

            if (path == null)
            {
                return null;
            }

            // The cast throws InvalidCastException if the registry value is not a string value,
            // which the outer handler in Main reports as a 500 status.
            return (string)path;
        }

        private static bool CheckAndStartSidexisLinkInstance()
        {
            if (!EnsureSingleServerInstance())
            {
                // Another instance has been found so we have no work to do.
                // At this point we call the proxy action to communicate with the started instance 
                // so doing nothing is fine.
                return true;
            }

            // Release mutex so second instance we are going to start will not fail.
            _proxyToServerMutex.ReleaseMutex();

            // No process running: start one and open pipe for communication
            return StartSidexisLink(System.Reflection.Assembly.GetEntryAssembly().Location, "/proxycall");
        }

        private static bool StartSidexisLink(string path, string arguments)
        {
            try
            {
                // The server's standard streams are pipes of its own, not this console's, so a
                // caller reading the proxy's output or error is not held open by the server, and
                // the proxy can exit while the server keeps running.
                Process.Start(new ProcessStartInfo(path)
                {
                    Arguments = arguments,
                    CreateNoWindow = true,
                    UseShellExecute = false,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    WindowStyle = ProcessWindowStyle.Hidden
                });;

                return true;
            }
            catch (Exception exception)
            {
                Console.WriteLine(ApiHelpers.CreateStatusResult(HttpStatusCode.InternalServerError,
                    $"Error during server start. Exception was '{exception.Message}'."));
            }

            return false;
        }

        /// <summary>
        /// Sends the absolute path of the command file to the background instance over the named
        /// pipe and prints its reply verbatim. The path is made absolute because the server process
        /// may run with a different working directory.
        /// </summary>
        private static void ConnectBackendServerAndHandleCommand()
        {
            // Get the command file
            string commandFileName = Path.GetFullPath((string)Environment.GetCommandLineArgs().GetValue(1));

            try
            {
                var pipeClient = new NamedPipeClientStream(".", PipeName, PipeDirection.InOut,
                                    PipeOptions.None, TokenImpersonationLevel.Impersonation);

                // Fifteen seconds covers a freshly started server that has not yet created the
                // pipe; expiry ends up in the TimeoutException handler below.
                pipeClient.Connect(15000);

                var client = new StreamString(pipeClient);

                client.WriteString(commandFileName);

                Console.Write(client.ReadString());

                pipeClient.Close();
            }
            catch (TimeoutException)
            {
                Console.WriteLine(ApiHelpers.CreateStatusResult(HttpStatusCode.InternalServerError,
                                                                $"A timeout was reached while waiting for SidexisLink pipe server connection."));
            }
            catch (Exception exception)
            {
                Console.WriteLine(ApiHelpers.CreateStatusResult(HttpStatusCode.InternalServerError,
                    $"Error during proxy to server communication. Exception was '{exception.Message}'."));
            }
        }
    }
}

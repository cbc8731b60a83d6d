/*
 * Pushes a single routed file into the install folder of the Windows service "Digital Highway
 * Server". That service has to be stopped while its files are replaced, so the work is done by a
 * separate Updater.exe compiled from embedded C# source. Execute checks the path, compiles the
 * updater, starts it hidden with a per-instance token and the file path, and returns at once. The
 * updater stops the service, copies the file over the same-named file in the service folder and
 * restarts the service.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using BRIVINO.eServices.DigitalHighway.Brokering;
using BRIVINO.eServices.DigitalHighway.Commands.Model;
using BRIVINO.eServices.DigitalHighway.Interfaces;
using BRIVINO.eServices.DigitalHighway.Utilities;
using Microsoft.CSharp;

namespace BRIVINO.eServices.DigitalHighway.Commands
{
    /// <summary>
    /// Command that is pushed down the Digital Highway to clients.
    /// </summary>
    public class RouteStreamedAssemblyUpdate : ICommand
    {
        #region Members

        /// <summary>
        /// A fresh GUID for each command instance. It is compiled into the updater and also passed
        /// as its first argument, and the updater exits unless the two match, so only a launch from
        /// this instance proceeds.
        /// </summary>
        private Guid token = Guid.NewGuid();

        #endregion

        #region Implementation

        public string Execute(string parameters, IBroker broker, string transactionId)
        {
            // Sets the current directory to the temp path, and the updater, started without a
            // WorkingDirectory, inherits it.
            SetupEnvironment();

            RouteUpdateParameters updateParameters = Serialization.XmlDeserialize<RouteUpdateParameters>(parameters);

            // The response carries only Type; Execute neither waits for nor reports the outcome of
            // the update.
            InstallFilesLocally(updateParameters.RoutingSourceFolder);

            return Serialization.XmlSerialize<CommandResponse>(
                                new CommandResponse()
                                {
                                    Type = GetType().ToString()
                                });
        }

        private static void SetupEnvironment()
        {
            Environment.CurrentDirectory = System.IO.Path.GetTempPath();
        }

        /// <summary>
        /// Updater.exe is written to and started from this application's base folder, so each
        /// deployment recompiles over the previous copy.
        /// </summary>
        private static string GetUpdaterPath()
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Updater.exe");
        }

        private void InstallFilesLocally(string tempFile)
        {
            // Only a file that the highway delivered into the temp folder is copied into the program folder.
            if (!string.IsNullOrEmpty(tempFile) && !Path.GetFullPath(tempFile).StartsWith(Path.GetFullPath(Path.GetTempPath()), StringComparison.OrdinalIgnoreCase))
                throw new UnauthorizedAccessException("Access to the path is denied: " + tempFile);

            // A null or empty path skips the check above and reaches DeployFiles unchanged.
            DeployFiles(tempFile);
        }

        private void DeployFiles(string tempFile)
        {
            CreateUpdater();

            // Nothing waits for the updater, so the service is stopped and restarted after Execute
            // has already returned.
            Process.Start(new ProcessStartInfo
            {
                FileName = GetUpdaterPath(),
                Arguments = token.ToString() + " \"" + (tempFile ?? string.Empty).Replace("\"", string.Empty) + "\"",
                WindowStyle = ProcessWindowStyle.Hidden,
                UseShellExecute = false
            });
        }

        private void CreateUpdater()       
        {
            // The generated program needs exactly two arguments: a token equal to the one spliced
            // in here and a non-empty path. If the service is running and can stop, it stops it
            // and waits for Stopped. It finds the service executable through WMI Win32_Service by
            // DisplayName, stripping quotes from PathName. It copies the file into that folder,
            // overwriting a same-named file and printing any error to the console, then starts the
            // service if it is stopped. Quotes are doubled because this is a verbatim string.
            string[] source = { @"using System;
                                                using System.Collections.Generic;
                                                using System.Text;
                                                using System.ServiceProcess;
                                                using System.Management;
                                                using System.IO;
                                                using System.Diagnostics;
                                                using System.Threading;

                                                namespace Updater
                                                {
                                                    class Program
                                                    {
                                                        static void Main(string[] args)
                                                        {
                                                            string serviceName = ""Digital Highway Server"";

                                                            if (args.Length != 2)
                                                                return;

                                                            string token = args[0];
                                                            string tempFile = args[1];

                                                            if (token != """ + token.ToString() +@""" || tempFile.Length <= 0)
                                                                return;

                                                            ShutdownService(serviceName);
                                                            UpdateFiles(tempFile, serviceName);
                                                            StartupService(serviceName);
                                                        }

                                                        private static void StartupService(string serviceName)
                                                        {
                                                            ServiceController service = new ServiceController(serviceName);
                                                            if (service.Status == ServiceControllerStatus.Stopped)
                                                                service.Start();
                                                        }

                                                        private static void UpdateFiles(string tempFile, string serviceName)
                                                        {
                                                            try
                                                            {
                                                                FileInfo serviceFile = new FileInfo(GetServicePath(serviceName));
                                                                FileInfo tempFileInfo = new FileInfo(tempFile);

                                                                tempFileInfo.CopyTo(Path.Combine(serviceFile.DirectoryName, tempFileInfo.Name), true);
                                                            }
                                                            catch(Exception exception)
                                                            {
                                                                Console.WriteLine(exception.Message);
                                                            }
                                                        }

                                                        private static void ShutdownService(string serviceName)
                                                        {
                                                            ServiceController service = new ServiceController(serviceName);
                                                            if (service.Status == ServiceControllerStatus.Running && service.CanStop)
                                                            {
                                                                service.Stop();
                                                                service.WaitForStatus(ServiceControllerStatus.Stopped);
                                                            }
                                                        }
                                                        private static string GetServicePath(string serviceName)
                                                        {
                                                            string path = string.Empty;
                                                            using(ManagementObjectSearcher searcher = new ManagementObjectSearcher(@""SELECT PathName from Win32_Service where DisplayName ="" + ""\"""" + serviceName + ""\""""))
                                                            {
                                                                foreach(ManagementObject service in searcher.Get())
                                                                {
                                                                    path = service[""PathName""].ToString().Replace(""\"""", """");
                                                                }
                                                            }

                                                            Console.WriteLine(""Service Path: ""+path);
                                                            return path;
                                                        }
                                                    }
                                                }
                                                " };
            // Compiles to an executable on disk at the updater path, referencing System,
            // System.Management for the WMI query and System.ServiceProcess for ServiceController.
            CodeDomProvider codeDomProvider = new CSharpCodeProvider();
            CompilerParameters compilerParameters = new CompilerParameters();
            compilerParameters.GenerateExecutable = true;
            compilerParameters.OutputAssembly = GetUpdaterPath();
            compilerParameters.GenerateInMemory = false;
            compilerParameters.IncludeDebugInformation = false;
            compilerParameters.ReferencedAssemblies.Add("System.Management.dll");
            compilerParameters.ReferencedAssemblies.Add("System.ServiceProcess.dll");
            compilerParameters.ReferencedAssemblies.Add("System.dll");
            CompilerResults results = codeDomProvider.CompileAssemblyFromSource(compilerParameters, source);
            // Errors also holds warnings, so any entry at all stops the update. Entries are joined
            // with no separator, e.g. "Compiler Error: Line:5 Error:CS0103 '...'Line:9 ...", and
            // nothing is launched.
            if (results.Errors.Count > 0)
            {
                string compilerErrors = "Compiler Error: ";
                foreach (CompilerError error in results.Errors)
                {
                    compilerErrors += string.Format("Line:{0} Error:{1} '{2}'", error.Line, error.ErrorNumber, error.ErrorText);
                }
                throw new System.Exception(compilerErrors);
            }
        }

        #endregion
    }
}

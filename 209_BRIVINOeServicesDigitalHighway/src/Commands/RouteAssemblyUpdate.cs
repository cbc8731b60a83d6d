using System;
using System.Collections.Generic;
using System.IO;
using System.Management;

using BRIVINO.eServices.DigitalHighway.Commands.Model;
using BRIVINO.eServices.DigitalHighway.Interfaces;
using BRIVINO.eServices.DigitalHighway.Utilities;
using BRIVINO.eServices.DigitalHighway.Brokering;

namespace BRIVINO.eServices.DigitalHighway.Commands
{
    /// <summary>
    /// Update any server files that have been updated. This update reloads the command router binary, therefore
    /// except for breaking issues it is better to update the individual files as that provides more granular control
    /// over whether the update fails and how to recover from it.
    /// </summary>
    public class RouteAssemblyUpdate : ICommand
    {
        System.Guid token = System.Guid.NewGuid();

        public string Execute(string parameters, IBroker broker, string transactionId)
        {
            // Don't communicate with outside application or services that have NOT specified their working directory, 
            // because the working directory for non-initial commands is a temp directory that will not contain the updater.exe.
            // Must also match the namespace of the Updater assembly!
            SetupEnvironment();

            // Deserialize RouteUpdateParameters to get the working directory of the update files which
            // will server as the source for the update process.
            RouteUpdateParameters routeUpdateParameters = Serialization.XmlDeserialize<RouteUpdateParameters>(parameters);
            // Only a file that the highway delivered into the temp folder is unpacked and installed.
            if (!string.IsNullOrEmpty(routeUpdateParameters.RoutingSourceFolder) && !Path.GetFullPath(routeUpdateParameters.RoutingSourceFolder).StartsWith(Path.GetFullPath(Path.GetTempPath()), StringComparison.OrdinalIgnoreCase))
                throw new UnauthorizedAccessException("Access to the path is denied: " + routeUpdateParameters.RoutingSourceFolder);

            ///Create a temp folder for unpacking the package into it.
            string tempWorkingFolder = Path.Combine(Environment.CurrentDirectory, System.Guid.NewGuid().ToString());

            //Unpackage the files into tempWorkingFolder and catch any error that may occur.
            string unpackageResponseString = UnpackageFiles(routeUpdateParameters.RoutingSourceFolder, broker, tempWorkingFolder);

            // The dilemma becomes what to do with the return value from the unpacking of the the files.
            // If any files failed to unpack, then of necessity the individual file reality checks fail as not all files are ready to be checked
            CommandResponse response = Serialization.XmlDeserialize<CommandResponse>(unpackageResponseString);
            
            if (response.Status != CommandResponseStatus.Success)
                return unpackageResponseString;

            // At this point the temp folder exists everything is unpacked and we should compile the updater program
            DeployFiles(tempWorkingFolder);

            return Serialization.XmlSerialize(new CommandResponse() { Type = GetType().ToString() });
        }

        /// <summary>
        /// Create the Updater.cs program, by compiling it with the system CodeDom compiler and run it. 
        /// The updater will shutdown this service, update the service files, and then restart the service. 
        /// </summary>
        /// <param name="tempWorkingFolder"></param>
        private void DeployFiles(string tempWorkingFolder)
        {
            // We need to create a program in memory using CodeDom, relaunch it with both the token and the
            // root folder for the unpacked files. That program has to restart the service with the files
            // unpacked into the root folder and report any errors (that can be reported) to the log. Errors
            // include that the files are not found (they should be), that the service will not stop or start,
            // and any other errors that may occur in the case where the parameters are correct and the files
            // are present.

            CreateUpdater();
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo()
            {
                FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Updater.exe"),
                Arguments = token.ToString() + " \"" + tempWorkingFolder + "\"",
                WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden, UseShellExecute = false
            });
        }

        private void CreateUpdater()
        {
            // The source of the updater program
            string[] sourceFiles =
            {
                @"using System;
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
                                                            string tempWorkingDirectory = args[1];

                                                            if (token != """ + token.ToString() + @""" || tempWorkingDirectory.Length <= 0)
                                                                return;

                                                            ShutdownService(serviceName);
                                                            UpdateFiles(tempWorkingDirectory, serviceName);
                                                            StartupService(serviceName);
                                                        }

                                                        private static void StartupService(string serviceName)
                                                        {
                                                            ServiceController service = new ServiceController(serviceName);
                                                            if (service.Status == ServiceControllerStatus.Stopped)
                                                                service.Start();
                                                        }

                                                        private static void UpdateFiles(string tempWorkingDirectory, string serviceName)
                                                        {
                                                            try
                                                            {
                                                                FileInfo serviceFile = new FileInfo(GetServicePath(serviceName));
                                                                DirectoryInfo tempDirectoryInfo = new DirectoryInfo(tempWorkingDirectory);

                                                                FileInfo[] files = tempDirectoryInfo.GetFiles();
                                                                foreach (FileInfo file in files)
                                                                {
                                                                    file.CopyTo(Path.Combine(serviceFile.DirectoryName, file.Name), true);
                                                                }
                                                            }
                                                            catch(Exception exception)
                                                            {
                                                                Console.WriteLine(exception.Message);
                                                                EventLog.WriteEntry(serviceName, exception.ToString(), EventLogEntryType.Error);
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
                                                "
            };

            // Instantiate a parameter object
            var cp = new System.CodeDom.Compiler.CompilerParameters();

            // Configure parameters
            cp.GenerateExecutable = true;
            cp.OutputAssembly = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Updater.exe");
            cp.GenerateInMemory = false;
            cp.IncludeDebugInformation = false;

            // Compiler reads System.dll by default
            cp.ReferencedAssemblies.Add("System.Management.dll");
            cp.ReferencedAssemblies.Add("System.ServiceProcess.dll");
            cp.ReferencedAssemblies.Add("System.dll");

            Microsoft.CSharp.CSharpCodeProvider provider = new Microsoft.CSharp.CSharpCodeProvider();

            var resVal = provider.CompileAssemblyFromSource(cp, sourceFiles);

            // Check if there are any errors
            if (resVal.Errors.Count > 0)
            {
                string Output = "Compiler Error: ";
                // Show the errors
                foreach (System.CodeDom.Compiler.CompilerError err in resVal.Errors)
                {
                    Output += string.Format("Line:{0} Error:{1} '{2}'", err.Line, err.ErrorNumber, err.ErrorText);
                }
                throw new Exception(Output);
            }
        }

        private static void SetupEnvironment()
        {
            System.Environment.CurrentDirectory = System.IO.Path.GetTempPath();
        }

        private string UnpackageFiles(string parameters, IBroker broker, string tempWorkingFolder)
        {
            PackagingParameters unpackagingParameters = new PackagingParameters();
            unpackagingParameters.Input = parameters;
            unpackagingParameters.Output = tempWorkingFolder;

            CommandRequest commandRequest = new CommandRequest();
            commandRequest.Type = "BRIVINO.eServices.DigitalHighway.Commands.UnpackageFiles, BRIVINO.eServices.DigitalHighway, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";
            commandRequest.Parameters = Serialization.XmlSerialize(unpackagingParameters);

            return broker.ExecuteCommand(Serialization.XmlSerialize(commandRequest));
        }
    }
}

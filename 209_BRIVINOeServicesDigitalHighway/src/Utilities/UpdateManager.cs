/*
 * Runs the startup commands recorded in CommandBrokerStartupCommandSettings.xml through the
 * broker. Once all of them succeed, it hands any files waiting in the service's Install folder to
 * a helper executable that it compiles at run time. ApplyPendingUpdates drives the work:
 * GetListOfCommandRequests loads the settings, each command's CommandResponse is checked,
 * successful run-once commands are removed, and a RestartWindowsService request follows when any
 * run-once command succeeded. The helper, PendingInstallFilesCopy.exe, is written next to this
 * assembly and started hidden. It stops the Digital Highway Server service, copies newer or
 * missing files into the service directory, and starts the service again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.CodeDom.Compiler;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using BRIVINO.eServices.DigitalHighway.Interfaces;
using BRIVINO.eServices.DigitalHighway.Brokering;
using BRIVINO.eServices.DigitalHighway.Settings;
using BRIVINO.eServices.DigitalHighway.Logging;
using BRIVINO.eServices.DigitalHighway.Settings.Model;

namespace BRIVINO.eServices.DigitalHighway.Utilities
{
    public class UpdateManager
    {
        private IBroker broker;
        /// <summary>
        /// Assigned by GetListOfCommandRequests, which must run before ApplyPendingUpdates writes
        /// the pruned command list back to it.
        /// </summary>
        private StartupCommandSettings startupCommandSettings;

        public UpdateManager(IBroker broker)
        {
            this.broker = broker;            
        }

        public void Init()
        {
        }

        /// <summary>
        /// Returns true only when at least one startup command exists and every one returned
        /// Success. An empty list, a failed command or any exception gives false. A restart is
        /// still requested when a run-once command succeeded, even if others failed.
        /// </summary>
        public bool ApplyPendingUpdates()
        {
            bool success = false;
            bool restart = false;
            // This is null when no commands are configured. The Any() call below then throws
            // ArgumentNullException, which the catch logs as no startup commands, and the method
            // returns false.
            List<StartUpCommand> startUpCommandRequests = GetListOfCommandRequests();
            List<StartUpCommand> remainingStartUpCommands = new List<StartUpCommand>();

            try
            {
                if (startUpCommandRequests.Any())
                {
                    // Commands run from the last entry to the first. Enumerable.Reverse buffers
                    // the list before yielding, so removing a run-once command from
                    // startUpCommandRequests inside the loop does not disturb the enumeration.
                    foreach (StartUpCommand startUpCommandRequest in startUpCommandRequests.Reverse<StartUpCommand>())
                    {
                        string commandResponseXml = broker.ExecuteCommand(startUpCommandRequest.Command);
                        CommandResponse commandResponse = Serialization.XmlDeserialize<CommandResponse>(commandResponseXml);

                        if (commandResponse.Status == CommandResponseStatus.Success)
                        {
                            // A successful run-once command is dropped from the list and sets the
                            // restart flag; a successful repeatable command stays in the list.
                            if (startUpCommandRequest.RunOnce)
                            {
                                Logger.Warn("UpdateManager restart required.");
                                restart = true;
                                startUpCommandRequests.Remove(startUpCommandRequest);
                            }

                            Logger.Info("Startup CommandRequest Successful: " + startUpCommandRequest.Command);
                        }
                        else
                        {
                            // Failed commands also stay in startUpCommandRequests; they are
                            // gathered here only for error logging and to block the file copy.
                            remainingStartUpCommands.Add(startUpCommandRequest);
                        }
                    }

                    // Hands back the list with run-once successes removed and every other command
                    // kept.
                    startupCommandSettings.ListOfCommandsToRun = startUpCommandRequests;
                    if (remainingStartUpCommands.Count > 0)
                    {
                        success = false;
                        foreach (StartUpCommand command in remainingStartUpCommands)
                        {
                            Logger.Error("Could not correctly apply the update from CommandRequest: " + command.Command);
                        }
                    }
                    else
                    {
                        // Files are copied only when no command failed. For example, with three
                        // commands of which one failed, success stays false and the Install folder
                        // is left untouched.
                        success = true;
                        // This is empty when no service has that display name. Path.Combine with
                        // an empty location yields the relative path "Install", which is why the
                        // check below tests serviceLocation before testing the folder.
                        var serviceLocation = GetWindowsServicePath();
                        var installDirectoryPath = Path.Combine(serviceLocation, "Install");
                        // A missing service path or Install folder means there are no files to copy.
                        var listOfPendingFilesToCopy = (!string.IsNullOrEmpty(serviceLocation) && Directory.Exists(installDirectoryPath))
                            ? Directory.GetFiles(installDirectoryPath).ToList()
                            : new List<string>();

                        // The listing here only decides whether to start the copy; the helper
                        // lists the Install folder again itself when it runs.
                        if (listOfPendingFilesToCopy.Any())
                            CopyPendingInstallFiles();
                    }

                    // The restart request follows the launch of the copy helper, which is started
                    // without waiting for it to finish.
                    if (restart)
                    {
                        PerformRestart(broker);
                    }
                }                                
            }
            catch (Exception exception)
            {               
                    // Every exception from the block ends here and is logged at Info level,
                    // including the ArgumentNullException that a null command list produces.
                    Logger.Info("There were no Startup Commands to run.", exception); 
            }
            
            return success;
        }

        /// <summary>
        /// Loads the settings file beside the executing assembly, logs the commands it holds, and
        /// returns that list, or null when the list is empty.
        /// </summary>
        private List<StartUpCommand> GetListOfCommandRequests()
        {
            string startupCommandSettingsPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "CommandBrokerStartupCommandSettings.xml"); 
            startupCommandSettings = new StartupCommandSettings(startupCommandSettingsPath);

            if (startupCommandSettings.ListOfCommandsToRun.Any())
            {
                string commandsToRun = string.Empty;
                foreach (var command in startupCommandSettings.ListOfCommandsToRun)
                {
                    // For commands A and B this builds ", A, B", which is appended straight after
                    // the colon in the log line.
                    commandsToRun = commandsToRun + ", " + command.Command;
                }
                Logger.Info("The Following Startup Commands should be run:" + commandsToRun);
                return startupCommandSettings.ListOfCommandsToRun;
            }           
            else
            {
                Logger.Info("There were no Startup Commands to Run.");
                return null;
            }
        }
        
        /// <summary>
        /// Sets the working directory, compiles the helper and starts it hidden without a shell.
        /// The process is not waited on, so the service stop, copy and start happen after this
        /// method returns. Any failure, including a compile error thrown by
        /// CreateFileCopyExecutable, is caught and logged with the Install-directory message.
        /// </summary>
        private void CopyPendingInstallFiles()
        {
            try
            {
                SetupEnvironment();
                CreateFileCopyExecutable();

                Process fileCopyExecutable = Process.Start(new ProcessStartInfo()
                {
                    FileName = GetFileCopyExecutablePath(),
                    WindowStyle = ProcessWindowStyle.Hidden,
                    UseShellExecute = false
                });
            }
            catch (Exception exception)
            {
                Logger.Error("The Install directory did not exist to copy files from.", exception);
            }          
        }
        
        private void SetupEnvironment()
        {
            Environment.CurrentDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }

        private static string GetFileCopyExecutablePath()
        {
            // The compiler output path and the launched FileName both come from here, so the file
            // that is built is the file that is started.
            return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "PendingInstallFilesCopy.exe");
        }

        private bool InstallFileIsNewer(string sourceFile, string destinationFile)
        {
            bool installingFileNewer = false;
            
            if (File.Exists(destinationFile))
            {
                FileVersionInfo destinationFileInfo = FileVersionInfo.GetVersionInfo(destinationFile);
                FileVersionInfo sourceFileInfo = FileVersionInfo.GetVersionInfo(sourceFile);

                if (destinationFileInfo.FileVersion == null)
                {
                    if (File.GetLastWriteTime(sourceFile) > File.GetLastWriteTime(destinationFile))
                    {
                        return true;
                    }
                }

                if (sourceFileInfo.FileMajorPart > destinationFileInfo.FileMajorPart)
                    installingFileNewer = true;
                else if (sourceFileInfo.FileMajorPart == destinationFileInfo.FileMajorPart)
                {
                    if (sourceFileInfo.FileMinorPart > destinationFileInfo.FileMinorPart)
                        installingFileNewer = true;
                    else if (sourceFileInfo.FileMinorPart == destinationFileInfo.FileMinorPart)
                    {
                        if (sourceFileInfo.FileBuildPart > destinationFileInfo.FileBuildPart)
                            installingFileNewer = true;
                        else if (sourceFileInfo.FileBuildPart == destinationFileInfo.FileBuildPart)
                        {
                            if (sourceFileInfo.FilePrivatePart > destinationFileInfo.FilePrivatePart)
                                installingFileNewer = true;
                        }
                    }
                }
            }
            return installingFileNewer;
        }

        /// <summary>
        /// Queries WMI for the service whose display name is Digital Highway Server, removes the
        /// quotes from its PathName and returns the containing folder. A quoted C:\DH\Server.exe
        /// yields C:\DH. With no match it returns an empty string, and with several matches the
        /// last one wins.
        /// </summary>
        private string GetWindowsServicePath()
        {
            string serviceName = "Digital Highway Server";
            string serviceLocationPath = string.Empty;
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(@"SELECT PathName from Win32_Service where DisplayName =" + "\"" + serviceName + "\""))
            {
                foreach (ManagementObject service in searcher.Get())
                {
                    serviceLocationPath = Path.GetDirectoryName(service["PathName"].ToString().Replace("\"", ""));
                }
            }

            return serviceLocationPath;
        }

        /// <summary>
        /// Sends a RestartWindowsService command through the broker. Success and failure are both
        /// only logged at Info level; nothing is thrown for a failed status.
        /// </summary>
        private void PerformRestart(IBroker broker)
        {
            CommandRequest commandRequest = new CommandRequest();
            commandRequest.Type = "BRIVINO.eServices.DigitalHighway.Commands.RestartWindowsService, BRIVINO.eServices.DigitalHighway, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";
            
            string commandResponseXml = broker.ExecuteCommand(Serialization.XmlSerialize<CommandRequest>(commandRequest));
            CommandResponse commandResponse = Serialization.XmlDeserialize<CommandResponse>(commandResponseXml);

            if (commandResponse.Status == CommandResponseStatus.Success)
            {
                Logger.Info("UpdateManager, RestartWindowsService successful.");
            }
            else
            {
                Logger.Info(string.Format("UpdateManager, RestartWindowsService failed. {0}, {1}", commandResponse.Status == CommandResponseStatus.GeneralError ? "General Error" : "Rouring Error", commandResponse.Result));
            }           
        }

        private void CreateFileCopyExecutable()
        {
            string[] source = { @"
                                using System;
                                using System.Collections.Generic;
                                using System.Text;
                                using System.Linq;
                                using System.Threading;
                                using System.Management;
                                using System.IO;
                                using System.ServiceProcess;
                                using System.Diagnostics;

                                namespace FileCopyProgram
                                {
                                    class Program
                                    {
                                        static void Main(string[] args)
                                        {
                                            string serviceName = ""Digital Highway Server"";

                                            Thread.Sleep(2000);
                                            string windowsServiceDirectory = GetWindowsServiceDirectory(serviceName);
                                            ShutdownWindowsService(serviceName);
                                            CopyPendingInstallFiles(windowsServiceDirectory);
                                            StartWindowsService(serviceName);
                                        }

                                        private static void StartWindowsService(string serviceName)
                                        {
                                            ServiceController service = new ServiceController(serviceName);
                                            if (service.Status != ServiceControllerStatus.Running)
                                            {
                                                service.Start();
                                                service.WaitForStatus(ServiceControllerStatus.Running);
                                                Thread.Sleep(3000);
                                            }
                                        }

                                        private static void CopyPendingInstallFiles(string windowsServiceDirectory)
                                        {
                                            string pendingInstallFilesDirectoryPath = Path.Combine(windowsServiceDirectory, @""Install"");
                                            try
                                            {
                                                List<string> listOfPendingInstallFiles = Directory.GetFiles(pendingInstallFilesDirectoryPath).ToList();

                                                foreach (string file in listOfPendingInstallFiles)
                                                {
                                                    string sourcePath = Path.Combine(pendingInstallFilesDirectoryPath, file);
                                                    string fileName = file.Replace(pendingInstallFilesDirectoryPath + ""\\"", """");
                                                    string destinationPath = Path.Combine(windowsServiceDirectory, fileName);

                                                    if (File.Exists(destinationPath))
                                                    {
                                                        if (File.Exists(destinationPath) && InstallFileIsNewer(sourcePath, destinationPath))
                                                        {
                                                            File.Copy(sourcePath, destinationPath, true);
                                                            File.Delete(sourcePath);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        File.Copy(sourcePath, destinationPath, true);
                                                        File.Delete(sourcePath);
                                                    }
                                                }
                                            }
                                            catch (Exception exception)
                                            {

                                            }
                                            string[] remainingFiles = Directory.GetFiles(pendingInstallFilesDirectoryPath);
                                                if (remainingFiles.Any())
                                                    {                                                        
                                                        Directory.Delete(pendingInstallFilesDirectoryPath, true);
                                                        Directory.CreateDirectory(pendingInstallFilesDirectoryPath);
                                                    }
                                        }

                                        private static bool InstallFileIsNewer(string sourceFile, string destinationFile)
                                        {
                                            bool installingFileNewer = false;

                                            if (File.Exists(destinationFile))
                                            {
                                                FileVersionInfo destinationFileInfo = FileVersionInfo.GetVersionInfo(destinationFile);
                                                FileVersionInfo sourceFileInfo = FileVersionInfo.GetVersionInfo(sourceFile);

                                                if (destinationFileInfo.FileVersion == null)
                                                {
                                                    if (File.GetLastWriteTime(sourceFile) > File.GetLastWriteTime(destinationFile))
                                                    {
                                                        return true;
                                                    }
                                                }

                                                if (sourceFileInfo.FileMajorPart > destinationFileInfo.FileMajorPart)
                                                    installingFileNewer = true;
                                                else if (sourceFileInfo.FileMajorPart == destinationFileInfo.FileMajorPart)
                                                {
                                                    if (sourceFileInfo.FileMinorPart > destinationFileInfo.FileMinorPart)
                                                        installingFileNewer = true;
                                                    else if (sourceFileInfo.FileMinorPart == destinationFileInfo.FileMinorPart)
                                                    {
                                                        if (sourceFileInfo.FileBuildPart > destinationFileInfo.FileBuildPart)
                                                            installingFileNewer = true;
                                                        else if (sourceFileInfo.FileBuildPart == destinationFileInfo.FileBuildPart)
                                                        {
                                                            if (sourceFileInfo.FilePrivatePart > destinationFileInfo.FilePrivatePart)
                                                                installingFileNewer = true;
                                                        }
                                                    }
                                                }
                                            }
                                            return installingFileNewer;
                                        }

                                        private static string GetWindowsServiceDirectory(string serviceName)
                                        {
                                            string serviceLocationPath = string.Empty;
                                            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(@""SELECT PathName from Win32_Service where DisplayName ="" + ""\"""" + serviceName + ""\""""))
                                            {
                                                foreach (ManagementObject service in searcher.Get())
                                                {
                                                    serviceLocationPath = Path.GetDirectoryName(service[""PathName""].ToString().Replace(""\"""", """"));
                                                }
                                            }
                                            return serviceLocationPath;
                                        }

                                        private static void ShutdownWindowsService(string serviceName)
                                        {
                                            ServiceController service = new ServiceController(serviceName);
                                            if (service.Status != ServiceControllerStatus.Stopped)
                                            {
                                                service.Stop();
                                                service.WaitForStatus(ServiceControllerStatus.Stopped);
                                                Thread.Sleep(3000);
                                            }
                                        }
                                    }
}" };

            // CompilerVersion v4.0 makes CSharpCodeProvider use the .NET Framework 4 C# compiler
            // for the helper source.
            Dictionary<string, string> providerOptions = new Dictionary<string, string> {
                {"CompilerVersion", "v4.0"}
            };

            var provider = new Microsoft.CSharp.CSharpCodeProvider(providerOptions);
            var cp = new CompilerParameters();
            // A file on disk is required because the helper is launched with Process.Start as a
            // separate process.
            cp.GenerateExecutable = true;
            cp.OutputAssembly = GetFileCopyExecutablePath();
            cp.GenerateInMemory = false;
            cp.IncludeDebugInformation = false;
            // System.Core backs the helper's LINQ calls, and System.Management and
            // System.ServiceProcess back its WMI query and ServiceController calls.
            cp.ReferencedAssemblies.Add("System.Core.dll");
            cp.ReferencedAssemblies.Add("System.Xml.Linq.dll");
            cp.ReferencedAssemblies.Add("System.dll");
            cp.ReferencedAssemblies.Add("System.Management.dll");
            cp.ReferencedAssemblies.Add("System.ServiceProcess.dll");
            cp.ReferencedAssemblies.Add("System.Xml.dll");
            cp.ReferencedAssemblies.Add("System.Data.dll");
            CompilerResults cr = provider.CompileAssemblyFromSource(cp, source);
            // Any compiler error aborts with one exception whose message joins every error's line,
            // number and text. CopyPendingInstallFiles catches that exception, so the helper is
            // not launched.
            if (cr.Errors.Count > 0)
            {
                var errors = "Compiler Error: ";
                foreach (CompilerError err in cr.Errors)
                {
                    errors += string.Format("Line:{0} Error:{1} '{2}'", err.Line, err.ErrorNumber, err.ErrorText);
                }
                throw new Exception(errors);
            }
        }
    }
}

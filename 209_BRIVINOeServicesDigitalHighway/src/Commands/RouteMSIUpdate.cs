/*
 * Installs MSI packages delivered as a routed archive. Execute checks that the routed file lies
 * under the temp folder and asks the broker to run UnpackageFiles into a fresh GUID-named folder.
 * It then starts every .msi at that folder's top level in quiet mode and deletes the routed file.
 * SetupEnvironment must run first, because the working folder is built from the current directory.
 * If unpacking does not report success, its response string is returned as is and nothing is
 * installed.
 */
using System;
using BRIVINO.eServices.DigitalHighway.Brokering;
using BRIVINO.eServices.DigitalHighway.Commands.Model;
using BRIVINO.eServices.DigitalHighway.Interfaces;
using BRIVINO.eServices.DigitalHighway.Utilities;
using System.IO;
using System.Diagnostics;
using System.Management;

namespace BRIVINO.eServices.DigitalHighway.Commands
{
    /// <summary>
    /// Command that unpackages and runs routed MSI installs.
    /// </summary>
    public class RouteMSIUpdate : ICommand
    {
        #region Members

        /// <summary>
        /// Holds the most recently started installer process, and each RunMSI call overwrites it.
        /// </summary>
        private Process installerProcess;

        #endregion

        #region Implementation

        public string Execute(string parameters, IBroker broker, string transactionId)
        {
            SetupEnvironment();

            // A null or empty RoutingSourceFolder skips the temp-folder check below and goes
            // straight to unpacking.
            RouteUpdateParameters updateParameters = Serialization.XmlDeserialize<RouteUpdateParameters>(parameters);
            // Only a file that the highway delivered into the temp folder is unpacked and installed.
            if (!string.IsNullOrEmpty(updateParameters.RoutingSourceFolder) && !Path.GetFullPath(updateParameters.RoutingSourceFolder).StartsWith(Path.GetFullPath(Path.GetTempPath()), StringComparison.OrdinalIgnoreCase))
                throw new UnauthorizedAccessException("Access to the path is denied: " + updateParameters.RoutingSourceFolder);

            // The current directory is the temp path by now, so this gives something like
            // <temp>\<new GUID>, unique per call.
            string tempWorkingFolder = Path.Combine(Environment.CurrentDirectory, Guid.NewGuid().ToString());

            string unPackageMSIResult = UnpackageFiles(updateParameters.RoutingSourceFolder, broker, tempWorkingFolder);
            CommandResponse unpackageMSIResultObject = Serialization.XmlDeserialize<CommandResponse>(unPackageMSIResult);

            if (unpackageMSIResultObject.Status == CommandResponseStatus.Success)
            {
                // Installers are only started, not awaited, so the routed file is deleted and
                // success returned while they may still be running.
                InstallMSI(tempWorkingFolder);
                // RoutingSourceFolder is used here as the path of the archive file that was
                // unpacked.
                if (File.Exists(updateParameters.RoutingSourceFolder))
                    File.Delete(updateParameters.RoutingSourceFolder);

                return Serialization.XmlSerialize<CommandResponse>(
                    new CommandResponse()
                    {
                        Type = GetType().ToString(),
                        Result = "MSI successfully executed."
                    });
            }

            return unPackageMSIResult;
        }

        /// <summary>
        /// Simply executes the msi file(s)
        /// </summary>
        private void InstallMSI(string tempWorkingFolder)
        {
            //not handling subfolders
            DirectoryInfo dirInfo = new DirectoryInfo(tempWorkingFolder);

            // A missing folder installs nothing, and Execute still returns the success message.
            if (dirInfo.Exists)
            {
                try
                {
                    var fileInfos = dirInfo.GetFiles("*.msi");

                    foreach (var fileInfo in fileInfos)
                    {
                        try
                        {
                            RunMSI(fileInfo.FullName);
                        }
                        catch (Exception e)
                        {
                            // Wraps a failure with the package path so the caller sees which .msi
                            // failed, keeping only the inner message text.
                            throw new Exception(string.Format("Error attempting to install {0}: {1}", fileInfo.FullName, e.Message));
                        }

                    }
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
        }

        private void RunMSI(string parameters)
        {
            // The .msi opens through its shell association with the Windows Installer quiet switch
            // /q, and the call returns without waiting.
            installerProcess = Process.Start(parameters, "/q");
        }

        /// <summary>
        /// Unpackages the routed file into the temporary working folder through the broker.
        /// </summary>
        private string UnpackageFiles(string parameters, IBroker broker, string tempWorkingFolder)
        {
            // Input is the routed archive and Output the working folder. The broker runs
            // UnpackageFiles, and Execute checks the Status of its response.
            PackagingParameters packagingParameters = new PackagingParameters();
            packagingParameters.Input = parameters;
            packagingParameters.Output = tempWorkingFolder;

            CommandRequest cmdRequest = new CommandRequest();
            cmdRequest.Type = "BRIVINO.eServices.DigitalHighway.Commands.UnpackageFiles, BRIVINO.eServices.DigitalHighway, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";
            cmdRequest.Parameters = Serialization.XmlSerialize<PackagingParameters>(packagingParameters);
            return broker.ExecuteCommand(Serialization.XmlSerialize<CommandRequest>(cmdRequest));
        }

        /// <summary>
        /// Sets the current directory to the temporary path.
        /// </summary>
        private void SetupEnvironment()
        {
            Environment.CurrentDirectory = Path.GetTempPath();
        }

        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Management;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Principal;
using System.ServiceProcess;
using System.Xml.Serialization;
using Microsoft.Win32;
using Rallato.InstallHelper.Classes.BL;
using Rallato.InstallHelper.Classes.DataObjects;

namespace Rallato.InstallHelper.Classes
{
    /// <summary>
    ///     This class is a convenient dumping ground for functions which haven't been moved
    ///     or adjusted to meet standard conventions yet.
    /// </summary>
    public static class StaticFuncs
    {
        private static readonly string PELNERO_KEY_PATH = @"Software\Pelnero Dental Systems, Inc.\Pelnero\";
        private static readonly string GENERAL_SUBKEY_PATH = "General";
        private static readonly string INSTALL_SUBKEY_PATH = "Install";
        private const string DefaultEncoding = "windows-1252";
        private const int BufferSize = 4096;
        private const string PelneroDatabaseService = "PelneroACEServer";

        [DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileString", SetLastError = true)]
        private static extern int GetPrivateProfileString(string Section, string Key, string Default,
            byte[] ReturnedString, int Size, string File);

        [DllImport("kernel32.dll", EntryPoint = "WritePrivateProfileString", SetLastError = true)]
        private static extern int WritePrivateProfileString(string Section, string Key, string Value, string File);

        /// <summary>
        /// This runs once, before the first use of the class, so EXEPath and InDebugMode do not
        /// change for the rest of the process. Any registry error here is shown while IsSilentMode
        /// is still false.
        /// </summary>
        static StaticFuncs() 
        {
            InDebugMode = GetHklmInstallString("debug") == "1";
            EXEPath = GetHklmGeneralString("EXEPath");
        }

        /// <summary>
        ///     Set from a "debug" value of "1" under the Install subkey to expose additional text output.
        /// </summary>
        public static bool InDebugMode { get; private set; }

        /// <summary>
        ///     Allows for a command line value of "/quiet or /passive" to use a silent mode without UI.
        /// </summary>
        public static bool IsSilentMode { get; set; }

        /// <summary>
        ///     Set to true when installing Learning edition
        /// </summary>
        public static bool IsLearningEdition { get; set; }

        /// <summary>
        ///     "ServerMode" or "WorkstationMode" determines whether UWS has an additional carry-over property
        ///     on the same executable.
        /// </summary>
        public static SystemRequirementsModes InstallMode { get; set; }

        /// <summary>
        ///     Path to Pelnero executables.
        /// </summary>
        public static string EXEPath { get; private set; }


        /// <summary>
        /// CreateSubKey builds any missing part of the key path. Any exception results in false
        /// instead of being thrown.
        /// </summary>
        private static bool SetHklmPelneroRegistryObject(string subKey, string valueName, object value)
        {
            var success = false;
            RegistryKey regkey = null;
            try
            {
                regkey = Registry.LocalMachine.CreateSubKey(PELNERO_KEY_PATH + subKey);
                if (regkey != null)
                {
                    regkey.SetValue(valueName, value);
                    regkey.Close();
                    success = true;
                }
            }
            catch
            {
                success = false;
            }

            return success;
        }

        internal static bool SetHklmGeneralRegistryObject(string valueName, object value)
        {
            return SetHklmPelneroRegistryObject(GENERAL_SUBKEY_PATH, valueName, value);
        }

        /// <summary>
        ///     Sets a value under the InstallSubkeyPath at HKLM.
        /// </summary>
        /// <param name="valueName">Name of the registry value to set.</param>
        /// <param name="value">Value to set.</param>
        /// <returns>True if the value is set w/o errors. False if exceptions.</returns>
        public static bool SetHklmInstallRegistryObject(string valueName, object value)
        {
            return SetHklmPelneroRegistryObject(INSTALL_SUBKEY_PATH, valueName, value);
        }

        /// <summary>
        /// Returns null when the key or the value does not exist, or after an exception. Exceptions
        /// are shown as an info message instead of being rethrown.
        /// </summary>
        private static object GetHKLMRegistryObject(string subKey, string valueName)
        {
            object objectValue = null;

            RegistryKey regkey = null;
            try
            {
                regkey = Registry.LocalMachine.OpenSubKey(PELNERO_KEY_PATH + subKey);

                if (regkey != null)
                {
                    objectValue = regkey.GetValue(valueName);
                    if (objectValue != null)
                    {
                        regkey.Close();
                        return objectValue;
                    }

                    regkey.Close();
                }
            }
            catch (Exception ex)
            {
                new MessageService(IsSilentMode).ShowInfo(ex.Message, @"Pelnero Dental Systems");
            }

            return null;
        }

        /// <summary>
        ///     Gets a string value with common exception handling.
        /// </summary>
        /// <param name="strValue">Registry value name under the General subkey of HKLM.</param>
        /// <returns>If no valid value is found, an empty string.</returns>
        public static string GetHklmGeneralString(string strValue)
        {
            var ret = GetHKLMRegistryObject(GENERAL_SUBKEY_PATH, strValue);

            if (ret != null)
            {
                return ret.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        ///     Gets a string value with common exception handling.
        /// </summary>
        /// <param name="strValue">Registry value name under the Install subkey of HKLM.</param>
        /// <returns>If no valid value is found, an empty string.</returns>
        public static string GetHklmInstallString(string strValue)
        {
            var ret = GetHKLMRegistryObject(INSTALL_SUBKEY_PATH, strValue);

            if (ret != null)
            {
                return ret.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns an empty string if the host name cannot be read.
        /// </summary>
        internal static string GetComputerName()
        {
            var com = string.Empty;
            try
            {
                com = Dns.GetHostName();
            }
            catch (SocketException)
            {
            }

            return com;
        }

        /// <summary>
        /// Blocks the caller until the started process exits.
        /// </summary>
        internal static void LaunchProcess(string command, string param)
        {
            try
            {
                var myProcess = System.Diagnostics.Process.Start(command, param);
                if (!myProcess.HasExited)
                {
                    myProcess.WaitForExit();
                }
            }
            catch (Exception e)
            {
                new MessageService(IsSilentMode).ShowError(
                    e.Message + "\n\n" + e.StackTrace + "\n\nThe following process generated an exception: " +
                    command + "\n" +
                    "                             with parameters: " + param, "InstallHelper: LaunchProcess() Error");
            }
        }

        private static bool IsRunningAsAdmin()
        {
            try
            {
                var windowsIdentity = WindowsIdentity.GetCurrent();
                var windowsPrincipal = new WindowsPrincipal(windowsIdentity);
                return windowsPrincipal.IsInRole(WindowsBuiltInRole.Administrator);
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        ///     Uses the combination of process name and boolean to either check if process exists or kill the process if it exists.
        /// </summary>
        /// <param name="processFriendlyName">
        ///     "Process Friendly Name", without ".exe", which can be retrieved from Task Manager at column
        ///     "Image Name"
        /// </param>
        /// <param name="killprocess">True/False for whether we want to just check if it exists (and later do something) or if we want to kill it outright</param>
        /// <returns>The process name if it was found (or kept running after a kill attempt); otherwise an empty string.</returns>
        public static string FindProcess(string processFriendlyName, bool killprocess)
        {
            Process[] pp;
            var processResults = string.Empty;

            try
            {
                // Without admin rights, only processes owned by the current user are kept. The
                // ownership check returns false when it cannot open another user's process.
                if (IsRunningAsAdmin())
                {
                    pp = Process.GetProcessesByName(processFriendlyName);
                }
                else
                {
                    pp = Process.GetProcessesByName(processFriendlyName)
                        .Where(p => ProcessIsCurrentUser(p)).ToArray();
                }

                if (pp.Length != 0 && !killprocess)
                {
                    processResults = processFriendlyName;
                }
                else if (pp.Length != 0 & killprocess)
                {
                    foreach (var p in pp)
                    {
                        try
                        {
                            p.Kill();
                            // After Kill, the code waits up to 1 second, twice, before reporting
                            // that the process is still running.
                            p.WaitForExit(1000);
                            if (!p.HasExited)
                            {
                                p.WaitForExit(1000);
                                if (!p.HasExited)
                                {
                                    processResults = processFriendlyName;
                                    new MessageService(IsSilentMode).ShowError(
                                        string.Format(
                                            "Attempted to terminate the process but it continued running: {0}",
                                            processFriendlyName),
                                        string.Format(@"InstallHelper: FindProcess(killprocess={0}) Error",
                                            killprocess));
                                }
                            }

                            // The success notice is only shown in silent mode.
                            if (IsSilentMode)
                            {
                                new MessageService(IsSilentMode).ShowInfo(
                                    string.Format("Terminated the process: {0}", processFriendlyName),
                                    string.Format(@"InstallHelper: FindProcess(killprocess={0}) Success", killprocess));
                            }
                        }
                        catch (Exception ex)
                        {
                            new MessageService(IsSilentMode).ShowError(
                                string.Format(
                                    "{0}\n\n{1}\n\nAttempting to find or terminate the process generated the above exception: {2}",
                                    ex.Message, ex.StackTrace, processFriendlyName),
                                string.Format(@"InstallHelper: FindProcess(killprocess={0}) Error", killprocess));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                new MessageService(IsSilentMode).ShowError(string.Format(
                        "{0}\n\n{1}\n\nAttempting to find or terminate the process generated the above exception: {2}",
                        ex.Message, ex.StackTrace, processFriendlyName),
                    string.Format(@"InstallHelper: FindProcess(killprocess={0}) Error", killprocess));
            }

            return processResults;
        }

        private static bool ProcessIsCurrentUser(Process process)
        {
            IntPtr ph = IntPtr.Zero;
            try
            {
                // Access mask 8 is TOKEN_QUERY, which is enough to read the owner's identity. If
                // opening the token fails, the process counts as not the current user's.
                NativeApiHelper.OpenProcessToken(process.Handle, 8, out ph);
                var processIdentity = new WindowsIdentity(ph);
                return processIdentity.Name == WindowsIdentity.GetCurrent().Name;
            }
            catch
            {
                return false;
            }
            finally
            {
                if (ph != IntPtr.Zero)
                {
                    NativeApiHelper.CloseHandle(ph);
                }
            }
        }

        /// <summary>
        ///     Reads INI file string with an expectation that something gets returned.
        /// </summary>
        /// <param name="section">INI file section name without brackets.</param>
        /// <param name="key">INI file key to read at the provided section.</param>
        /// <param name="defaultValue">In the event no valid key is found, the provided default value gets returned.</param>
        /// <param name="fileName">Path to INI file being read.</param>
        /// <returns>String of INI value at the section/key combination, or provided default.</returns>
        public static string GetIniStringOrDefault(string section, string key, string defaultValue, string fileName)
        {
            int bytesRead;
            var lpBuffer = new byte[BufferSize];

            // The API returns the number of characters copied, not counting the terminator. Values
            // longer than 4095 characters are cut short. The bytes are decoded as windows-1252.
            bytesRead = GetPrivateProfileString(section, key, defaultValue, lpBuffer, BufferSize,
                fileName);

            return Encoding.GetEncoding(DefaultEncoding).GetString(lpBuffer, 0, bytesRead).TrimEnd(new[] {'\0'}) ??
                   defaultValue;
        }

        /// <summary>
        ///     Lists the sections of an INI file.
        /// </summary>
        /// <param name="fileName">Path to INI file being read.</param>
        /// <returns>Generic list of strings of what we're guessing might be all INI sections in the file.</returns>
        public static IEnumerable<string> GetIniSectionNames(string fileName)
        {
            int bytesRead;
            var lpResult = new byte[BufferSize];

            // Pass null in the Section, Key and Value Parameters and the size of the returned buffer
            // in the buffer size Parameter. This causes the function to return a list of all Section headers.
            bytesRead = GetPrivateProfileString(null, null, null, lpResult, BufferSize, fileName);

            // The trailing nulls are trimmed before splitting. A file with no sections gives a
            // list that holds one empty string.
            return new List<string>(Encoding.GetEncoding(DefaultEncoding).GetString(lpResult, 0, bytesRead)
                .TrimEnd(new[] {'\0'}).Split(new[] {'\0'}));
        }

        /// <summary>
        ///     Writes a value to the INI file.
        /// </summary>
        /// <param name="Section">INI file section name without brackets.</param>
        /// <param name="Key">INI file key to read at the provided section.</param>
        /// <param name="Value">Anything we would like to have written to that INI file.</param>
        /// <param name="IniFilename">Path to INI file being written to.</param>
        /// <returns>Nonzero if the value was written.</returns>
        internal static int WriteIniString(string Section, string Key, string Value, string IniFilename)
        {
            // A blank or whitespace file name is rejected before the native call is made.
            if (string.IsNullOrWhiteSpace(IniFilename))
            {
                throw new ArgumentException("File name cannot be null or blank");
            }

            return WritePrivateProfileString(Section, Key, Value, IniFilename);
        }

        /// <summary>
        ///     (Re)Creates the XML serialized system requirements information file to
        ///     the provided full path.
        /// </summary>
        /// <param name="filePath">Full path (including filename) where the information will reside.</param>
        /// <param name="systemProperties">Information about current hardware and operation system.</param>
        internal static void WriteHdwrFile(string filePath, SystemProperties systemProperties)
        {
            TextWriter tw = null;
            try
            {
                var xs = new XmlSerializer(typeof(SystemProperties));

                // false means any existing file is overwritten, not appended to.
                tw = new StreamWriter(filePath, false);
                xs.Serialize(tw, systemProperties);
            }
            finally
            {
                if (tw != null)
                {
                    tw.Close();
                }
            }
        }

        /// <summary>
        ///     Reads the previously created system requirements information file.
        /// </summary>
        /// <param name="filePath">Full path (including filename) to where the information reside.</param>
        /// <returns>The deserialized system properties.</returns>
        internal static SystemProperties ReadHdwrFile(string filePath)
        {
            TextReader tr = null;
            SystemProperties properties = null;
            try
            {
                var xs = new XmlSerializer(typeof(SystemProperties));

                tr = new StreamReader(filePath);
                properties = (SystemProperties) xs.Deserialize(tr);
            }
            finally
            {
                if (tr != null)
                {
                    tr.Close();
                }
            }

            return properties;
        }

        /// <summary>
        ///     An extra abstraction for accomplishing UI dialogs.
        /// </summary>
        /// <returns>An object which implements IWin32Window from System.Windows.Forms.</returns>
        public static IWin32Window GetInstallWindowHandle()
        {
            // The handle is stored as a decimal int string. A missing or unparsable value gives a
            // wrapper with a zero handle.
            var handleResult = GetHklmInstallString("InstallWindowHandle");
            var h = IntPtr.Zero;
            if (int.TryParse(handleResult, out var result))
            {
                h = new IntPtr(result);
            }

            return new WindowWrapper(h);
        }

        /// <summary>
        ///     Enumerates fixed, non-USB drives for use in a drop down box while selecting a database path.
        /// </summary>
        /// <returns>List of drive root names.</returns>
        public static List<string> GetListOfLocalDrives()
        {
            var Drives = new List<string>();

            try
            {
                // This walks WMI from physical disk to partition to logical disk, leaving out USB
                // and non-fixed media. An exception partway through returns whatever was collected
                // up to that point.
                var deviceQuery = new ManagementObjectSearcher(
                    "SELECT * FROM Win32_DiskDrive WHERE InterfaceType<>'USB' AND MediaType LIKE \"%Fixed%\"");

                foreach (ManagementObject device in deviceQuery.Get())
                {
                    foreach (ManagementObject partition in device.GetRelated("Win32_DiskPartition"))
                    {
                        foreach (var logicalpartition in partition.GetRelated("Win32_LogicalDisk"))
                        {
                            if (!Drives.Contains(logicalpartition["Name"].ToString()))
                            {
                                // The DriveInfo name adds a trailing backslash, so "C:" is stored
                                // as "C:\".
                                Drives.Add(new DriveInfo(logicalpartition["Name"].ToString()).Name);
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            return Drives;
        }

        /// <summary>
        ///     Is the current user the same as the local system account.
        /// </summary>
        /// <returns>True for whether we're running as System.</returns>
        public static bool RunningAsSystem()
        {
            using (var identity = WindowsIdentity.GetCurrent())
            {
                return identity.IsSystem;
            }
        }

        /// <summary>
        ///     Writes "islocaldrive" or "notlocaldrive" to the registry, to be read by the calling installer instance.
        /// </summary>
        /// <param name="paramPath">Path whose drive is checked.</param>
        public static void IsPathOnLocalDrive(string paramPath)
        {
            var isLocalDrive = false;

            try
            {
                var driveInfo = new DriveInfo(paramPath);
                // CD-ROM drives count as local along with fixed drives. An invalid path counts as
                // not local.
                isLocalDrive = driveInfo.DriveType == DriveType.Fixed || driveInfo.DriveType == DriveType.CDRom;
            }
            catch
            {
                isLocalDrive = false;
            }

            var result = isLocalDrive ? "islocaldrive" : "notlocaldrive";
            SetHklmInstallRegistryObject(@"InstallHelperStringResult", result);
        }

        /// <summary>
        ///     Is the server on this machine (i.e., it's running as a local host).
        ///     Writes "true", "false" or "error" into the registry as appropriate.
        /// </summary>
        /// <param name="paramPath">Server name; the stored server machine name is used when blank.</param>
        public static void IsServerUsingLocalhost(string paramPath)
        {
            var hostResult = "error";
            var storedMachineName = GetHklmGeneralString(@"ServerMachineName");
            var hostName = string.IsNullOrWhiteSpace(paramPath) ? storedMachineName : paramPath;

            // A bare IPv6 address has to be wrapped in brackets to form a valid UNC URI. For
            // example, "fe80::1" becomes "\\[fe80::1]".
            var hasIPv6Segment = !string.IsNullOrEmpty(hostName) && hostName.Contains(@":") && !hostName.Contains(@"[");
            try
            {
                hostName = hasIPv6Segment ? @"\\[" + hostName + @"]" : @"\\" + hostName;
                var unc = new Uri(hostName);

                if (!string.IsNullOrEmpty(unc.Host))
                {
                    var hostAddresses = Dns.GetHostAddresses(unc.Host);
                    var localIPs = Dns.GetHostAddresses(Dns.GetHostName());
                    // The result is "true" if any resolved address is loopback or belongs to this
                    // machine. If resolution fails, the result stays "error".
                    hostResult = hostAddresses.Any(hostIP => IPAddress.IsLoopback(hostIP) || localIPs.Contains(hostIP))
                        ? "true"
                        : "false";
                }
            }
            catch
            {
            }

            SetHklmInstallRegistryObject(@"InstallHelperStringResult", hostResult);
        }

        /// <summary>
        ///     Checks whether the database service is installed on this machine.
        /// </summary>
        /// <returns>True if the service exists.</returns>
        public static bool PelneroDatabaseServiceExists()
        {
            // The service name is compared without regard to case.
            return ServiceController.GetServices()
                .Any(s => s.ServiceName.ToUpperInvariant() == PelneroDatabaseService.ToUpperInvariant());
        }

        /// <summary>
        ///     Checks whether the executable path holds a configuration file for connecting.
        /// </summary>
        /// <returns>True if rallato.config exists in the executable path.</returns>
        public static bool ExePathValidForConnection()
        {
            var valid = false;
            try
            {
                // An invalid EXEPath makes Path.Combine throw, and the result is false.
                if (File.Exists(Path.Combine(EXEPath, "rallato.config")))
                {
                    valid = true;
                }
            }
            catch
            {
            }

            return valid;
        }
    }

    /// <summary>
    /// Class to wrap an IntPtr as an IWin32Window.
    /// </summary>
    public class WindowWrapper : IWin32Window
    {
        private readonly IntPtr hwnd;

        /// <summary>
        /// Constructor to wrap an IntPtr as an IWin32Window.
        /// </summary>
        /// <param name="handle">IntPtr Win32 Window handle</param>
        public WindowWrapper(IntPtr handle)
        {
            hwnd = handle;
        }

        /// <summary>
        /// Returns the handle for the wrapped window.
        /// </summary>
        public IntPtr Handle
        {
            get { return hwnd; }
        }
    }
}

/*
 * Works out where the executables and the shared common folder are, what kind of node this machine
 * is and which server it uses, then writes corrected values back to the registry.
 * InitializePathValues runs the sequence in order: correct the install type, correct the server
 * name, find the exe path, find the common path, derive the data and doc paths, then rewrite the
 * registry. Most values are read lazily from the registry and cached in fields, and the orig*
 * fields keep what was first read so only altered machine-wide entries are rewritten. The
 * validation helpers set EXEPath and COMMONPath as a side effect whenever a candidate folder
 * passes. Folder and credential prompts are skipped in silent mode.
 */
using System;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.Sockets;
using System.Security.AccessControl;
using System.Threading;
using System.Windows.Forms;

using Microsoft.Win32;

using Rallato.Updater.Interfaces;
using static Rallato.Updater.MiscClasses.NetworkShareHelper;

namespace Rallato.Updater
{
    public class SettingsProvider : ISettingsProvider
    {
        private readonly IProductSpecificSettings ProductSettings;
        private readonly IRegistryHelper RegistryHelper;
        private readonly IIniSettingsAdapter IniSettingsAdapter;
        private readonly IMessageService MessageService;
        private readonly IIocContainer Container;
        private readonly INativeApiHelper NativeApiHelper;
        private readonly IServicesHelper ServicesHelper;
        private ILogger Logger;
        private readonly IFileSystemHelper FileSystemHelper;
        /// <summary>
        /// These lazy caches treat a null or whitespace value as not yet read, so a value that
        /// comes back blank is fetched again on the next access.
        /// </summary>
        private string installPath;
        private string stagingPath;
        private string installCategory;
        private string installVersion;
        private string rallatoDataVer;
        private string workstationName;
        private string serverLastIP;
        /// <summary>
        /// The orig* fields hold the registry values as first read. WriteLocalMachineRegistries
        /// compares against them to decide which entries to rewrite.
        /// </summary>
        private string origInstallType;
        private string origExePath;
        private string origCommonPath;
        private string origServerName;
        private string origInstalledVersion;
        /// <summary>
        /// Sentinel that GetLastServerIP returns when no usable address is stored.
        /// CanAccessShareUsingCredentials refuses to try it.
        /// </summary>
        private const string INVALIDLASTIP = "UNKNOWN/INVALID IP ADDRESS";
        /// <summary>
        /// Set when the user declines or fails credential entry, or when a share still can't be
        /// opened after credentials are given. GetCommonPath then skips the attempt through the
        /// last known IP.
        /// </summary>
        private bool SkipCanAccessShareUsingCredentials;
        /// <summary>
        /// A separate flag is needed because false is a valid cached answer for simulateDnsFailure
        /// and so can't mark the value as unread.
        /// </summary>
        private bool GotDnsOverride;
        private bool simulateDnsFailure;

        public SettingsProvider(IIocContainer container, bool silentMode)
        {
            Container = container;
            ProductSettings = container.ResolveProductSpecificSettings();
            RegistryHelper = container.ResolveRegistryHelper();
            MessageService = container.ResolveMessageService();
            FileSystemHelper = container.ResolveFileSystemHelper();
            NativeApiHelper = container.ResolveNativeApiHelper();
            Logger = container.ResolveDefaultLogger();
            IniSettingsAdapter = container.ResolveDefaultIniSettingsAdapter();
            ServicesHelper = container.ResolveServicesHelper();
            // Keeps Logger current when the container's default logger is replaced.
            // GetRallatoDataVer and WriteLocalMachineRegistries log through it.
            container.DefaultLoggerChanged += Container_DefaultLoggerChanged;
            // Running under the system account forces silent mode. That turns off the folder and
            // credential prompts and lets a workstation accept a common path without opening its
            // data file.
            IsSilentMode = silentMode || container.ResolveSystemHelper().IsRunningAsSystem();

            // The path properties start empty and are filled by InitializePathValues and by the
            // validation helpers.
            COMMONPath = string.Empty;
            DATAPath = string.Empty;
            ServerMachineName = string.Empty;
            DOCPath = string.Empty;
            EXEPath = string.Empty;
        }

        public bool IsSilentMode { get; private set; }
        public string COMMONPath { get; private set; }
        public string DATAPath { get; private set; }
        public string ServerMachineName { get; private set; }
        public string DOCPath { get; private set; }

        public string RALLATODataVer
        {
            get
            {
                // The "none" fallback is not blank, so a failed read is cached and its error is
                // shown only once.
                if (string.IsNullOrWhiteSpace(rallatoDataVer))
                {
                    rallatoDataVer = GetRallatoDataVer();
                }

                return rallatoDataVer;
            }
        }

        public string EXEPath { get; private set; }

        public string InstallCategory
        {
            get
            {
                if (string.IsNullOrWhiteSpace(installCategory))
                {
                    // Defaults to "n" when nothing is stored. CorrectInstallType treats only "3"
                    // as a server category.
                    installCategory = RegistryHelper.GetProductRegistryValue("General", "InsCat", "n");
                }
                return installCategory;
            }
        }

        public string InstallPath
        {
            get
            {
                if (string.IsNullOrWhiteSpace(installPath))
                {
                    //this means if silent mode && no inf file we use the staging install directory instead of COMMONPath
                    bool infFileExists = FileSystemHelper.FileExists(Path.Combine(DATAPath, "RallatoData.inf"));
                    // Staging is used for a system-account run on a non-server node, or for a
                    // silent run where RallatoData.inf is missing from DATAPath. Before
                    // InitializePathValues runs, DATAPath is empty, so that check resolves against
                    // the current directory. Otherwise installs live under COMMONPath\Installs.
                    if ((Container.ResolveSystemHelper().IsRunningAsSystem() && !IsRallatoServer) || (IsSilentMode && !infFileExists))
                    {
                        installPath = StagingPath;      //Installing for first time, no network access, thus no common path.
                    }
                    else
                    {
                        installPath = Path.Combine(COMMONPath, "Installs");
                    }
                }

                return installPath;
            }
        }

        public string StagingPath
        {
            get
            {
                if (string.IsNullOrWhiteSpace(stagingPath))
                {
                    // Requires the temp environment variable; the folder is RallatoStaging inside
                    // it.
                    stagingPath = Path.Combine(System.Environment.GetEnvironmentVariable("temp"), "RallatoStaging");
                }

                return stagingPath;
            }
        }

        public string InstallVer
        {
            get
            {
                if (string.IsNullOrWhiteSpace(installVersion))
                {
                    installVersion = RegistryHelper.GetProductRegistryValue("General", "Installed Version", "");
                    // Captured on the first read only. Later changes, including
                    // FindInstalledVersion writing the field, then show up as a difference when
                    // the registry is written.
                    origInstalledVersion = installVersion;
                }

                return installVersion;
            }

            set
            {
                // An invalid version leaves the current value in place instead of clearing it.
                installVersion = FileSystemHelper.VersionIsValid(value) ? value : installVersion;
            }
        }

        public string LmAddInIgnoreVersion
        {
            get
            {
                return RegistryHelper.GetProductRegistryValue("General", "LmAddInIgnored", "");
            }

            set
            {
                // A blank value means resume updates: the ignore entry is deleted from both the
                // machine and user hives instead of being written empty.
                if (string.IsNullOrWhiteSpace(value))
                {
                    ResumeLmAddInUpdates();
                    return;
                }
                RegistryHelper.SetHKCURegistryObject("General", "LmAddInIgnored", value);
            }
        }

        public bool SimulateDnsFailure
        {
            get
            {
                if (!GotDnsOverride)
                {
                    // Only the exact string "1" turns the simulation on. It disables both
                    // name-based share attempts in GetCommonPath.
                    simulateDnsFailure = RegistryHelper.GetProductRegistryValue("Install", "SIMULATE_DNS_FAILURE", "", true) == "1";
                    GotDnsOverride = true;
                }
                return simulateDnsFailure;
            }
        }

        public string InstallType { get; private set; }
        public bool BlankCommonPatchesCreated { get; set; }
        public bool BlankWkstnPatchesCreated { get; set; }

        public bool IsRallatoServer
        {
            get
            {
                //get it if it's not already there
                if (string.IsNullOrEmpty(InstallType))
                {
                    // IsRallatoServer and IsRallatoWorkstation share this lazy read of NodeType,
                    // and each resets origInstallType when it does the read.
                    InstallType = RegistryHelper.GetProductRegistryValue("General", "NodeType", "", true);
                    origInstallType = InstallType;
                }

                // This is a substring test, so "ServerAndWkstn" counts as a server, and an empty
                // type counts as neither.
                return !string.IsNullOrEmpty(InstallType) ? InstallType.ToUpperInvariant().Contains("SERVER") : false;
            }
        }

        public bool IsRallatoWorkstation
        {
            get
            {
                //get it if it's not already there
                if (string.IsNullOrEmpty(InstallType))
                {
                    InstallType = RegistryHelper.GetProductRegistryValue("General", "NodeType", "", true);
                    origInstallType = InstallType;
                }
                // This is an exact match, so a ServerAndWkstn node is both a server and a
                // workstation, while any other server type is not a workstation.
                return InstallType.ToUpperInvariant() == "SERVERANDWKSTN" || InstallType.ToUpperInvariant() == "WORKSTATION";
            }
        }

        public string WSName
        {
            get
            {
                // A SocketException leaves the name empty, so the next access retries the lookup
                // and may show the error again.
                if (string.IsNullOrWhiteSpace(workstationName))
                {
                    workstationName = GetWorkstationName();
                }

                return workstationName;
            }
        }

        public string ServerLastIP
        {
            get
            {
                if (string.IsNullOrWhiteSpace(serverLastIP))
                {
                    // Depends on ServerMachineName, so it only means something after
                    // CorrectServerMachineName has run. IsPromptForCommonValid clears this cache
                    // when it rereads the server name.
                    serverLastIP = GetLastServerIP();
                }

                return serverLastIP;
            }
        }

        /// <summary>
        /// Install type and server name are corrected before any path check because later checks
        /// depend on IsRallatoServer. A silent workstation needs only the exe path and version;
        /// everything else also needs the common path and writes the registry.
        /// </summary>
        public virtual bool InitializePathValues()
        {
            bool pathsSet = false;

            CorrectInstallType();
            CorrectServerMachineName();

            // If any call in this silent-workstation test fails, the else branch runs GetExePath
            // again and also requires a common path. A silent workstation whose version can't be
            // found therefore still goes through the common path search.
            if (!IsRallatoServer && IsSilentMode && GetExePath() && GetInstalledVersion())
            {
                pathsSet = true;
            }
            else if (GetExePath() && GetCommonPath() && GetInstalledVersion())
            {
                // The data and doc paths are built from COMMONPath, so they must follow
                // GetCommonPath. The registry is written only after every value is final.
                GetDatabasePath();
                GetDocPath();
                UpdateChangedRegistries();
                pathsSet = true;
            }

            return pathsSet;
        }

        /// <summary>
        /// Enumerates the local WMI shares and accepts the first one whose name matches
        /// ProductSettings.ShareName case-insensitively and whose folder passes
        /// CommonContainsExpectedFile. That check also stores the folder as COMMONPath. Any WMI
        /// error leaves the result false.
        /// </summary>
        private bool CommonShareExistAndValid()
        {
            bool result = false;
            try
            {
                ManagementPath path = new ManagementPath
                {
                    Server = "localhost",
                    NamespacePath = @"root\cimv2",
                };

                ConnectionOptions options = new ConnectionOptions();
                ManagementScope scope = new ManagementScope(path, options);

                // RelativePath is set on the same ManagementPath instance the scope was built
                // from, and the ManagementClass below binds to Win32_Share through it.
                path.RelativePath = "Win32_Share";

                using (ManagementClass classOfWin32_NTLogEvent = new ManagementClass(scope, path, null))
                {
                    foreach (ManagementBaseObject processMO in classOfWin32_NTLogEvent.GetInstances())
                    {
                        if (string.Compare(processMO["Name"].ToString(), ProductSettings.ShareName, StringComparison.InvariantCultureIgnoreCase) == 0 && CommonContainsExpectedFile(processMO["Path"].ToString()))
                        {
                            result = true;
                            break;
                        }
                    }
                }
            }
            catch
            {
                //do nothing
            }

            return result;
        }

        private void GetDatabasePath()
        {
            // COMMONPath already ends in a backslash. With DataFolder "Data" and COMMONPath
            // \\SRV\Share\, the result is \\SRV\Share\Data\.
            DATAPath = COMMONPath + ProductSettings.DataFolder + "\\";
        }

        private void GetDocPath()
        {
            DOCPath = COMMONPath + "Doc\\";
        }

        private bool GetInstalledVersion()
        {
            bool gotVersion = false;

            // The registry version wins when it is valid. Otherwise FindInstalledVersion searches
            // EXEPath and writes straight into the installVersion field, bypassing the InstallVer
            // setter. origInstalledVersion still holds the registry value, so the found version is
            // written back.
            if (FileSystemHelper.VersionIsValid(InstallVer) || FileSystemHelper.FindInstalledVersion(EXEPath, out installVersion))
            {
                gotVersion = true;
            }
            else
            {
                MessageService.ShowError("Error reading installed version!\r\nUpdate Manager will abort!");
            }

            return gotVersion;
        }

        private string GetRallatoDataVer()
        {
            if (string.IsNullOrWhiteSpace(DATAPath))
            {
                // The data path is derived on demand, so reading the data version before
                // InitializePathValues uses whatever COMMONPath holds at that moment.
                GetDatabasePath();
            }

            // "none" serves both as the default and as the failure marker checked below. The file
            // read is Dtxdata.inf in the data folder.
            string version = IniSettingsAdapter.GetIniStringOrDefault("GENERAL", ProductSettings.DataVersionSection, "none", DATAPath + "Dtxdata.inf");

            if (version == "none")
            {
                MessageService.ShowError("Can't open database to find database version.");
            }
            else
            {
                if (Logger != null)
                {
                    Logger.LogThis("Database version found: " + version, false);
                }
            }

            return version;
        }

        private string GetWorkstationName()
        {
            string machineName = string.Empty;

            try
            {
                machineName = Dns.GetHostName();
            }
            catch (SocketException ex)
            {
                MessageService.ShowError(ex.Message);
            }

            return machineName;
        }

        private string GetLastServerIP()
        {
            string serverLastIP = RegistryHelper.GetProductRegistryValue("General", "ServerMachineLastIP", "", true);
            if (!string.IsNullOrWhiteSpace(serverLastIP))
            {
                string[] nameIp = serverLastIP.Split(new[] { ';' }, 2, StringSplitOptions.RemoveEmptyEntries);
                IPAddress ipAddress;
                if (nameIp.Length == 2 && nameIp[0].ToUpperInvariant() == ServerMachineName.ToUpperInvariant() && IPAddress.TryParse(nameIp[1].ToUpperInvariant(), out ipAddress))
                {
                    serverLastIP = nameIp[1].ToUpperInvariant();
                }
                else
                {
                    serverLastIP = INVALIDLASTIP;
                }
            }
            else
            {
                serverLastIP = INVALIDLASTIP;
            }

            return serverLastIP;
        }

        /// <summary>
        /// FolderBrowserDialog needs a single-threaded apartment, so the dialog runs on a new STA
        /// thread while the calling thread loops until that thread ends, which blocks the caller as
        /// a modal call would. The dialog object is handed back through the ref parameter so the
        /// caller can read SelectedPath.
        /// </summary>
        private DialogResult PromptUserForCriticalFolder(ref FolderBrowserDialog fbd)
        {
            var dialogResult = DialogResult.None;

            FolderBrowserDialog dlgF = fbd;
            Thread th = new Thread(() =>
            {
                dialogResult = dlgF.ShowDialog();
            });
            th.SetApartmentState(ApartmentState.STA);
            th.Start();
            while (th.IsAlive)
            {
                //just wait - this emulates ShowDialog
            }

            fbd = dlgF;
            return dialogResult;
        }

        private void Container_DefaultLoggerChanged(object sender, EventArgs e)
        {
            Logger = Container.ResolveDefaultLogger();
        }

        private void SetAsServer()
        {
            // Only the in-memory type changes. origInstallType still holds the registry value, so
            // WriteLocalMachineRegistries sees the difference and rewrites NodeType and Install
            // Type.
            InstallType = "ServerAndWkstn";
        }

        private void SetAsWorkstation()
        {
            InstallType = "Workstation";
        }

        private void ResumeLmAddInUpdates()
        {
            // The ignore value is cleared in both hives, although the setter writes only the
            // current user's.
            RegistryHelper.DeleteProductRegistryObject(Registry.LocalMachine, "General", "LmAddInIgnored");
            RegistryHelper.DeleteProductRegistryObject(Registry.CurrentUser, "General", "LmAddInIgnored");
        }

        private void CorrectInstallType()
        {
            //This is ahead of other verification because if we are reinstalling a server over a workstation (or visa versa) and read messed up info from the registry, we cause problems.
            bool serviceFound = ServicesHelper.PelneroServiceExists();

            // Install category 3, or an installed service, turns a non-server into a
            // ServerAndWkstn node. With no service and a category other than 3, a server or any
            // node that isn't a workstation becomes a Workstation. A server with the service, or a
            // workstation with neither, stays as read. Example: NodeType Workstation with the
            // service found gives ServerAndWkstn.
            if ((InstallCategory == "3" || serviceFound) && !IsRallatoServer) //we are setting this to server
            {
                SetAsServer();
            }
            else if (!serviceFound && InstallCategory != "3" && (IsRallatoServer || !IsRallatoWorkstation)) //we are setting this to workstation
            {
                //If we can't find the server service than we can't possibly be on the server... BUT, what if we're just running this from the server?
                SetAsWorkstation();
            }
        }

        private void CorrectServerMachineName()
        {
            // The raw registry name is kept in origServerName before any correction, for the later
            // change check.
            ServerMachineName = RegistryHelper.GetProductRegistryValue("General", "ServerMachineName", "", true);

            origServerName = ServerMachineName;
            // A server whose recorded name IsPathLocalUNC does not judge local takes this
            // machine's host name instead. An empty recorded name is tested as \\ alone.
            if (IsRallatoServer && !FileSystemHelper.IsPathLocalUNC(@"\\" + ServerMachineName))
            {
                ServerMachineName = System.Net.Dns.GetHostName();
            }
        }

        private bool GetExePath()
        {
            // Candidates are tried in order: the registry ExePath, each PATH entry, the default
            // folder under Program Files (x86), then an interactive folder prompt. The first that
            // passes ExeContainsExpectedFile sets EXEPath and stops the chain.
            return IsCurrentExePathValid() || IsEnvironmentExePathValid() || IsDefaultExePathValid() || IsPromptForExePathValid();
        }

        private bool GetCommonPath()
        {
            bool wasFound;
            if (IsRallatoServer)
            {
                // A server tries the registry path, then folders derived from the service's drive
                // and matching shares. CriticalCommonPathError shows a message and returns false,
                // which ends the chain.
                wasFound = IsCurrentCommonPathValid() || CanFindCommonFolder() || CriticalCommonPathError();
            }
            else
            {
                // A workstation tries the server share by its registry name, then by name with
                // credentials, then by the last known IP, then an interactive prompt. Simulated
                // DNS failure skips the two name-based tries, and a declined or failed credential
                // attempt skips the IP try.
                wasFound = (!SimulateDnsFailure && IsCurrentCommonPathValid()) ||
                                (!SimulateDnsFailure && CanAccessShareUsingCredentials(ServerMachineName)) ||
                                (!SkipCanAccessShareUsingCredentials && CanAccessShareUsingCredentials(ServerLastIP)) ||
                                IsPromptForCommonValid();
            }

            return wasFound;
        }

        private bool IsCurrentCommonPathValid()
        {
            bool result = false;
            string currentCommonPath = RegistryHelper.GetProductRegistryValue("General", "CommonPath", "", true);
            // Recorded before validation so that WriteLocalMachineRegistries can compare it with
            // whatever COMMONPath ends up being.
            origCommonPath = currentCommonPath;

            // && binds tighter than ||. A server needs the registry path to be on a local drive
            // and to contain the data file. A workstation ignores the stored path and tests
            // \\ServerMachineName\ShareName instead.
            if (IsRallatoServer && FileSystemHelper.IsPathLocalDrive(currentCommonPath) && CommonContainsExpectedFile(currentCommonPath)
                    || !IsRallatoServer && !string.IsNullOrEmpty(ServerMachineName) && CommonContainsExpectedFile(@"\\" + ServerMachineName + "\\" + ProductSettings.ShareName))
            {
                result = true;
            }

            return result;
        }

        private bool CanFindCommonFolder()
        {
            bool result = false;

            if (IsRallatoServer)
            {
                //We need to get the path of the PelneroAceServer 
                string commonLocalNoDrive = ProductSettings.CommonLocalFolder;
                var drive = ServicesHelper.GetPelneroServiceDriveFromReg();
                // Example: a service drive of D:\ and a CommonLocalFolder of App\Common give
                // D:\App\Common. An empty drive leaves only the relative folder.
                result = CommonContainsExpectedFile(Path.Combine(drive, commonLocalNoDrive));

                //if not found yet, we need to try getting the path using WMI (in my testing, the registry version wound up being different every once-in-awhile)
                if (!result)
                {
                    // WMI is the fallback when the registry-derived folder fails the check.
                    drive = ServicesHelper.GetPelneroServiceDriveFromWMI();
                    result = CommonContainsExpectedFile(Path.Combine(drive, commonLocalNoDrive));
                }

                //if still not found, we check for a share just in case
                if (!result)
                {
                    // Last resort: any local share with the expected name and a valid folder.
                    result = CommonShareExistAndValid();
                }
            }

            return result;
        }

        private bool IsPromptForCommonValid()
        {
            bool result = false;

            // Only interactive workstations are prompted; servers and silent runs return false.
            if (!IsSilentMode && !IsRallatoServer)
            {
                bool tryAgain;
                do
                {
                    // The dialog shows the server name with its last IP, or a no-server message
                    // when no name is known. A true return means retry, and the loop ends on
                    // success or when the user stops retrying.
                    tryAgain = NativeApiHelper.CommonFolderShareErrorDialog(IntPtr.Zero, string.IsNullOrEmpty(ServerMachineName) ? "No Server Info Found!" : ServerMachineName + " (" + ServerLastIP + ")");
                    if (tryAgain)
                    {
                        // The name is reread from the registry on each retry rather than kept from
                        // the first read.
                        ServerMachineName = RegistryHelper.GetProductRegistryValue("General", "ServerMachineName", "", true);
                        serverLastIP = string.Empty; //reset this because we aren't going to come back through here to refresh it.
                        result = CanAccessShareUsingCredentials(ServerMachineName);
                    }
                }
                while (tryAgain && !result);
            }

            return result;
        }

        private bool CanAccessShareUsingCredentials(string serverName)
        {
            bool result = false;
            // Both branches need an interactive, non-server run and a name other than the
            // invalid-IP sentinel. The first branch succeeds if the share is already readable.
            // Otherwise, if the machine answers and the user enters credentials, the share is
            // checked again, and a second failure sets the skip flag so the last-IP attempt is not
            // made.
            if (!IsSilentMode && !IsRallatoServer && serverName != INVALIDLASTIP && !string.IsNullOrWhiteSpace(serverName) && CommonContainsExpectedFile(@"\\" + serverName + "\\" + ProductSettings.ShareName))
            {
                result = true;
            }
            else if (!IsSilentMode && !IsRallatoServer && serverName != INVALIDLASTIP && NetworkShareAccesser.RemoteMachineExists(serverName) && AskForCredentials(serverName))
            {
                if (CommonContainsExpectedFile(@"\\" + serverName + "\\" + ProductSettings.ShareName))
                {
                    result = true;
                }
                else
                {
                    SkipCanAccessShareUsingCredentials = true;
                }
            }

            return result;
        }

        private bool AskForCredentials(string serverName)
        {
            //This asks the user if they want to enter credentials, saves the credentials, and tests weither it works (returns true if they successfully access it)
            bool result = false;

            // The user is asked only when no connection to the machine exists yet. An existing
            // connection, a No answer or a failed credential prompt each set the skip flag and
            // return false. The caller tests share access itself afterwards.
            if (!NetworkShareAccesser.RemoteMachineAlreadyConnected(serverName) && MessageService.YesNo("Pelnero was unable to access the server: \"" + serverName + "\" The Windows credentials are invalid." +
                                        "\r\n\r\nWould you like to provide credentials now?", MessageBoxIcon.Asterisk))
            {
                if (NetworkShareAccesser.PromptUserForShareCredentials(serverName))
                {
                    result = true;
                }
                else
                {
                    SkipCanAccessShareUsingCredentials = true;
                }
            }
            else
            {
                SkipCanAccessShareUsingCredentials = true;
            }
            return result;
        }

        private bool IsDefaultExePathValid()
        {
            string defaultPath = "Pelnero";

            return ExeContainsExpectedFile(Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFilesX86), defaultPath));
        }

        private bool CommonContainsExpectedFile(string pathToValidate)
        {
            bool fullAccess = false;

            if (!string.IsNullOrEmpty(pathToValidate))
            {
                // A trailing backslash is added so that a stored COMMONPath always ends with one,
                // as GetDatabasePath and GetDocPath expect.
                pathToValidate = !pathToValidate.EndsWith("\\") ? pathToValidate + "\\" : pathToValidate;

                // Interactive runs and servers must open the data folder's RallatoData.inf for
                // reading and writing, while letting others read and write it too. A silent
                // workstation accepts the path without touching the disk.
                if (!IsSilentMode || IsRallatoServer)
                {
                    try
                    {
                        using (FileStream fs = File.Open(Path.Combine(pathToValidate, ProductSettings.DataFolder, "RallatoData.inf"), FileMode.Open, System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite))
                        {
                            fullAccess = fs.CanRead && fs.CanWrite;
                        }
                    }
                    catch
                    {
                        fullAccess = false;
                    }
                }
                else if (!IsRallatoServer)
                {
                    fullAccess = true;
                }

                // A passing path becomes COMMONPath; a failing one leaves the earlier value in
                // place.
                COMMONPath = fullAccess ? pathToValidate : COMMONPath;
            }

            return fullAccess;
        }

        private bool ExeContainsExpectedFile(string path)
        {
            bool result = false;

            if (!string.IsNullOrEmpty(path))
            {
                if (!path.EndsWith("\\"))
                {
                    path += "\\";
                }

                // The folder is accepted only if the expected exe file is present and the folder
                // is not a system location. A passing folder is stored as EXEPath.
                if (File.Exists(Path.Combine(path, ProductSettings.ExeExpectedFile)) && !ExeDirIsTaboo(path))
                {
                    result = true;
                    EXEPath = path;
                }
            }

            return result;
        }

        private bool ExeDirIsTaboo(string path)
        {
            // Rejects the Windows drive root and the two Program Files folders themselves by exact
            // match. It also rejects anything inside the Windows or system directory and
            // unexpanded %windir%, %systemroot% or %program... entries. Example on drive C:
            // C:\Program Files\ is rejected, while C:\Program Files\App\ is allowed. Callers pass
            // paths ending in a backslash, which matches the suffixes built here.
            string windowsDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Windows) + "\\";
            string sysDir = System.Environment.SystemDirectory + "\\";
            string fixedDrive = Path.GetPathRoot(windowsDir);
            string pf86 = fixedDrive + "Program Files (x86)\\";
            string pf = fixedDrive + "Program Files\\";
            return string.Compare(path, fixedDrive, StringComparison.InvariantCultureIgnoreCase) == 0 ||
                   string.Compare(path, pf86, StringComparison.InvariantCultureIgnoreCase) == 0 ||
                   string.Compare(path, pf, StringComparison.InvariantCultureIgnoreCase) == 0 ||
                   path.StartsWith(windowsDir, StringComparison.InvariantCultureIgnoreCase) ||
                   path.StartsWith(sysDir, StringComparison.InvariantCultureIgnoreCase) ||
                   path.StartsWith("%windir%", StringComparison.InvariantCultureIgnoreCase) ||
                   path.StartsWith("%systemroot%", StringComparison.InvariantCultureIgnoreCase) ||
                   path.StartsWith("%program", StringComparison.InvariantCultureIgnoreCase);
        }

        private bool IsCurrentExePathValid()
        {
            bool result = false;
            string currentExePath = RegistryHelper.GetProductRegistryValue("General", "ExePath", "", true);
            origExePath = currentExePath;

            if (ExeContainsExpectedFile(currentExePath))
            {
                result = true;
            }

            return result;
        }

        private bool IsEnvironmentExePathValid()
        {
            bool result = false;

            string envPath = System.Environment.GetEnvironmentVariable("PATH");
            // FirstOrDefault returns the first PATH entry that passes ExeContainsExpectedFile, and
            // that check has already set EXEPath. Empty entries fail the check.
            if (!string.IsNullOrEmpty(envPath.Split(';').FirstOrDefault(s => ExeContainsExpectedFile(s))))
            {
                result = true;
            }

            return result;
        }

        private bool IsPromptForExePathValid()
        {
            bool result = false;

            // Silent runs return false. Otherwise the message and the folder dialog repeat until a
            // valid folder is chosen or Cancel is pressed.
            if (!IsSilentMode)
            {
                do
                {
                    string strMsg = "The Program files path does not appear to be valid.  This path should contain " + ProductSettings.ExeExpectedFile + ".\r\nPlease click OK to select the correct path.";

                    MessageService.ShowMessage(strMsg);

                    FolderBrowserDialog FBD = new FolderBrowserDialog { ShowNewFolderButton = false, RootFolder = System.Environment.SpecialFolder.MyComputer };
                    if (PromptUserForCriticalFolder(ref FBD) == DialogResult.Cancel) // cancel was pressed
                    {
                        break;
                    }

                    if (ExeContainsExpectedFile(FBD.SelectedPath))
                    {
                        result = true;
                    }
                }
                while (!result);
            }

            return result;
        }

        private void UpdateChangedRegistries()
        {
            WriteLocalMachineRegistries();
            WriteCurrentUserRegistries();
        }

        private void WriteLocalMachineRegistries()
        {
            // ExePath is compared case-insensitively and the other entries exactly. An empty
            // original always triggers a write. ecspath is built as EXEPath plus EClaims\.
            if (string.IsNullOrEmpty(origExePath) || origExePath.ToUpperInvariant() != EXEPath.ToUpperInvariant())
            {
                RegistryHelper.SetProductRegistryObject(Registry.LocalMachine, "General", "ExePath", EXEPath);
                RegistryHelper.SetProductRegistryObject(Registry.LocalMachine, "General", "ecspath", EXEPath + "EClaims\\");
            }
            if (string.IsNullOrEmpty(origCommonPath) || origCommonPath != COMMONPath)
            {
                RegistryHelper.SetProductRegistryObject(Registry.LocalMachine, "General", "CommonPath", COMMONPath);
            }
            if (string.IsNullOrEmpty(origServerName) || origServerName != ServerMachineName)
            {
                RegistryHelper.SetProductRegistryObject(Registry.LocalMachine, "General", "ServerMachineName", ServerMachineName);
            }
            if (string.IsNullOrEmpty(origInstalledVersion) || origInstalledVersion != installVersion)
            {
                // Logged because reaching this point means the stored version was empty or
                // differed from the one in use.
                Logger.LogThis("Installed Version registry had to be fixed.", false);
                RegistryHelper.SetProductRegistryObject(Registry.LocalMachine, "General", "Installed Version", installVersion);
            }
            if (string.IsNullOrEmpty(origInstallType) || origInstallType != InstallType)
            {
                RegistryHelper.SetProductRegistryObject(Registry.LocalMachine, "General", "NodeType", InstallType);
                RegistryHelper.SetProductRegistryObject(Registry.LocalMachine, "General", "Install Type", InstallType);
            }

            // DocPath and Path are written on every run, changed or not.
            RegistryHelper.SetProductRegistryObject(Registry.LocalMachine, "General", "DocPath", DOCPath);
            RegistryHelper.SetProductRegistryObject(Registry.LocalMachine, "General", "Path", DATAPath);
        }

        private void WriteCurrentUserRegistries()
        {
            // The user hive gets every path and type value on each run, while the server name is
            // written only at machine level.
            RegistryHelper.SetProductRegistryObject(Registry.CurrentUser, "General", "DocPath", DOCPath);
            RegistryHelper.SetProductRegistryObject(Registry.CurrentUser, "General", "ExePath", EXEPath);
            RegistryHelper.SetProductRegistryObject(Registry.CurrentUser, "General", "Path", DATAPath);
            RegistryHelper.SetProductRegistryObject(Registry.CurrentUser, "General", "NodeType", InstallType);
            RegistryHelper.SetProductRegistryObject(Registry.CurrentUser, "General", "CommonPath", COMMONPath);
            RegistryHelper.SetProductRegistryObject(Registry.CurrentUser, "General", "ecspath", EXEPath + "EClaims\\");
            RegistryHelper.SetProductRegistryObject(Registry.CurrentUser, "General", "Install Type", InstallType);
        }

        private bool CriticalCommonPathError()
        {
            // The message names the expected data file below the service's registry drive.
            // Returning false lets this call end GetCommonPath's || chain with failure.
            string msg = "Unable to access a critical directory/file:\r\n" +
                        Path.Combine(ServicesHelper.GetPelneroServiceDriveFromReg(), ProductSettings.CommonLocalFolder, ProductSettings.DataFolder, "RallatoData.inf") + "\r\n\r\n" +
                        "Pelnero is unable to open until this critical directory/file is accessible.";

            MessageService.ShowError(msg);
            return false;
        }

        /// <summary>
        /// Returns the stored name as it is, without the server-side correction applied to
        /// ServerMachineName.
        /// </summary>
        public string GetServerMachineName()
        {
            //The reason I'm offering this is, for Workstations we get the Server Machine name during a static value load. For server machines, we get it at startup.
            return RegistryHelper.GetProductRegistryValue("General", "ServerMachineName", "", true);
        }
        public string GetUpdaterServicePortNumber()
        {
            // Falls back to the string "6609" passed as the default, and the value is returned as
            // text without being parsed.
            return RegistryHelper.GetProductRegistryValue("General", "UpdaterServicePortNumber", "6609", true);
        }
    }
}

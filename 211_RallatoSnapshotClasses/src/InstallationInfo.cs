/*
 * Collects the installation settings a snapshot session needs into properties, with registry, INI,
 * logging and message helpers. The constructor runs in a fixed order: it reads the program folder,
 * common folder and server name from HKEY_LOCAL_MACHINE, derives the document, data and snapshot
 * folders, opens the log file, and stops early with InitializeExit set to FAIL if any registry
 * read was refused. Registry permission failures are counted in fields rather than thrown. A
 * client instance shows errors in a message box and logs them; a server instance only logs. Every
 * log write goes through LogMessage, which does nothing while no log path is set.
 */
using System;
using System.Text;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;
using System.Net.Sockets;
using System.Globalization;
using System.Net;
using System.Threading;
using Rallato.CommonHelpers.Interfaces;
using Rallato.CommonHelpers.Helpers;
using System.Management;

namespace Rallato.Snapshot.Classes
{
    public class InstallationInfo
    {
        /// <summary>
        /// Ansi imports of the Win32 profile functions; the read returns the number of characters
        /// copied into the byte buffer, not counting the terminating null, which GetIniString and
        /// GetRallatoDataVer use to decode only the filled part.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int GetPrivateProfileString(string Section, string Key, string Default, byte[] ReturnedString, int Size, string File);   // read

        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int WritePrivateProfileString(string Section, string Key, string Value, string File);    // write

        private bool create;
        private string logfilename;
        /// <summary>
        /// Incremented by the two registry readers on security or access-denied exceptions; the
        /// constructor checks it once the registry lookups are done to decide whether to abort.
        /// </summary>
        private int registryReadErrorCount;
        /// <summary>
        /// Counts permission failures in the two registry setters, which then return false.
        /// </summary>
        private int registryWriteErrorCount;
        /// <summary>
        /// True only while InitializeLogFile picks the log path; LogMessage returns at once while
        /// it is set.
        /// </summary>
        private bool initializingLogFile;
        private const string SVRLOG = "      Server: ";
        private const string WKSTNLOG = "Workstation: ";
        private const string DTXNAME = "Pelnero Snapshot";
        private const string DTXGENERIC = "Pelnero Dental Systems";
        private const string RALLATO_PRODUCT_NAME = "Pelnero";
        /// <summary>
        /// Prefix for GetRegistryObject and SetRegistryObject; the section name is appended
        /// directly, so section 'General' opens the General subkey under this path.
        /// </summary>
        private const string PELNERO_SUBKEYPATH = @"Software\Pelnero Dental Systems, Inc.\Pelnero\";

        /// <summary>
        /// Created in the constructor and used only by PassKeyGood.
        /// </summary>
        private readonly IPassKeyValidationHelper passKeyValidationHelper;

        public InstallationInfo(bool is_client)
        {
            InitializeExit = DialogExitType.NONE;
            Client = is_client;
            Create = true;
            Silent = false;
            Ebackup = false;
            Reason = "Support";
            SilentReasonRec = string.Empty;
            ExcludeImages = false;
            ExcludeDocs = false;
            ExcludeUI = false;
            Product = "RALLATO";
            DSFExtension = "DSF";
            ProductName = RALLATO_PRODUCT_NAME;

            GetPelneroExePath();

            // DOCPath and both data paths are concatenated onto COMMONPath, which GetCommonPath
            // has already ended with a backslash; with an empty COMMONPath they reduce to 'DOC\',
            // 'DBCopyForBackup\' and 'PelneroSQL\'.
            GetCommonPath();
            DOCPath = COMMONPath + @"DOC\";
            DATAPathBACKUP = COMMONPath + @"DBCopyForBackup\";
            DATAPathCOMMON = COMMONPath + @"PelneroSQL\";

            GetServerName();
            // DSFPath appends the extension directly to ServerDATAPath, e.g.
            // "C:\Pelnero\DB\PelneroSQL.DBS\" plus "DSF" gives "...PelneroSQL.DBS\DSF".
            GetServerDATAPath();
            DSFPath = @ServerDATAPath + DSFExtension;

            passKeyValidationHelper = new PassKeyValidationHelper();

            // Messages logged before this call are dropped because LogMessage returns while
            // logfilename is unset; opening the log here, before the error check below, lets a
            // server instance record the registry failure.
            InitializeLogFile();

            // At this point read errors can only come from the registry lookups in
            // GetPelneroExePath, GetCommonPath and GetServerName.
            if (registryReadErrorCount > 0)
            {
                InitializeExit = DialogExitType.FAIL;
                if (Client)
                {
                    ShowError("A registry permission error occurred while reading the " + ProductName + " settings.\r\nThis information is critical for the operation of Snapshot.\r\nIt is possible you are running this application from a network drive or that you\r\nneed to obtain 'registry-read' rights from your system administrator.\r\nSnapshot will now exit.\r\n" + String.Format("Total registry errors = {0}", registryReadErrorCount));
                }
                else
                {
                    if (!string.IsNullOrWhiteSpace(logfilename))
                    {
                        LogMessage("A registry permission error occurred while reading the " + ProductName + " settings.", true);
                    }
                }
                // Returning here leaves the data version, user-selected paths, workstation name
                // and drive space unset, and the DSF folder uncreated; InitializeExit stays FAIL
                // so the caller can tell.
                return;
            }

            // A missing log name here means the Exports folder could not be made, or LogMessage
            // dropped the file on a permission error while writing the header; only a client is
            // told.
            if (string.IsNullOrWhiteSpace(logfilename) && Client)
            {
                ShowError("There will be no error logging for this session of the Snapshot utility due to the inability to create the Log file " + DSFExtension + ".log at this time.");
            }

            GetRallatoDataVer();

            // The user-selected paths start as the defaults; GetDriveSpaceAvailable below reads
            // DSFPathUserSelected, so it has to follow these assignments.
            DSFPathUserSelected = DSFPath;
            DATAPathUserSelected = DATAPathCOMMON;
            DOCPathUserSelected = DOCPath;

            GetWorkstationName();
            GetDriveSpaceAvailable();

            DialogExit = DialogExitType.NONE;

            //create snapshot folder
            try
            {
                if (!Directory.Exists(DSFPath))
                    Directory.CreateDirectory(DSFPath);

                //hide folder
                DirectoryInfo di = new DirectoryInfo(DSFPath);
                FileAttributes attributes = di.Attributes;
                // OR-ing keeps the folder's existing attributes and adds Hidden.
                di.Attributes = attributes | FileAttributes.Hidden;
            }
            catch (Exception)
            {
                // A failure here is only logged; construction finishes with InitializeExit still
                // NONE.
                LogMessage("There was an error while trying to create/hide the DSF folder,\n  " + DSFPath, true);
            }
        }

        /// <summary>
        /// Setting Create also sets ExecuteType: true gives CREATE, false gives RESTORE. DELETE can
        /// only be chosen by setting ExecuteType directly, which leaves Create unchanged.
        /// </summary>
        public bool Create
        {
            get
            {
                return create;
            }
            set
            {
                create = value;
                this.ExecuteType = create ? DSFtype.CREATE : DSFtype.RESTORE;
            }
        }

        public string Caption
        {
            get
            {
                return (DTXNAME);
            }
        }

        public string GenericCaption
        {
            get
            {
                return (DTXGENERIC);
            }
        }

        public string Product { get; private set; }
        public string ClientWkstnName { get; set; }
        public long SpaceAvailable { get; set; }
        public bool Client { get; private set; }
        public string Phone { get; private set; }
        public string EXEPath { get; set; }
        public string COMMONPath { get; set; }
        public string DATAPathCOMMON { get; set; }
        public string DATAPathBACKUP { get; set; }
        public string DOCPath { get; set; }
        public string RALLATODataVer { get; set; }
        public string ServerBaseDATAPath { get; set; }
        public string ServerDATAPath { get; set; }
        public string ServerName { get; set; }
        public string DSFPath { get; set; }
        public string DSFDrive { get; set; }
        public string DATAPathUserSelected { get; set; }
        public string DOCPathUserSelected { get; set; }
        public string DSFPathUserSelected { get; set; }
        public string DSFExtension { get; set; }
        public string ProductName { get; set; }
        public bool Silent { get; set; }
        public bool Ebackup { get; set; }
        public string Reason { get; set; }
        public bool ExcludeImages { get; set; }
        public bool ExcludeDocs { get; set; }
        public string SilentReasonRec { get; set; }
        public bool ExcludeUI { get; set; }
        public DialogExitType DialogExit { get; set; }
        public DSFtype ExecuteType { get; set; }
        public DialogExitType InitializeExit { get; set; }
        public FunctionStatus FuncStatus { get; set; }
        public ListViewItem Selecteditem { get; set; }

        /// <summary>
        /// Writes the value under the hive at PELNERO_SUBKEYPATH plus section, creating the key
        /// when needed, and returns true once the write and Close finish. Security and
        /// access-denied exceptions only increase registryWriteErrorCount; any other exception goes
        /// to ClientServerExceptionMessage; in both cases the result is false.
        /// </summary>
        public bool SetRegistryObject(RegistryKey HiveKey, string section, string valueName, Object value)
        {
            bool retval = false;
            string key;

            try
            {
                key = PELNERO_SUBKEYPATH + section;
                RegistryKey myKey = HiveKey.CreateSubKey(key);
                if (myKey != null)
                {
                    myKey.SetValue(valueName, value);
                }
                myKey.Close();
                retval = true;
            }
            catch (System.Security.SecurityException)
            {
                ++registryWriteErrorCount;
            }
            catch (System.UnauthorizedAccessException)
            {
                ++registryWriteErrorCount;
            }
            catch (Exception ex)
            {
                ClientServerExceptionMessage(ex);
            }
            return retval;
        }

        /// <summary>
        /// Same flow as SetRegistryObject, but key is a full path under HKEY_LOCAL_MACHINE with no
        /// product prefix added.
        /// </summary>
        public bool SetHKLMRegistryObject(string key, string valueName, Object value)
        {
            bool retval = false;
            RegistryKey myKey = null;
            try
            {
                myKey = Registry.LocalMachine.CreateSubKey(key);
                if (myKey != null)
                {
                    myKey.SetValue(valueName, value);
                }
                myKey.Close();
                retval = true;
            }
            catch (System.Security.SecurityException)
            {
                ++registryWriteErrorCount;
            }
            catch (System.UnauthorizedAccessException)
            {
                ++registryWriteErrorCount;
            }
            catch (Exception ex)
            {
                ClientServerExceptionMessage(ex);
            }
            return retval;
        }

        /// <summary>
        /// Returns the stored value, or null when the key or value is absent or any exception
        /// occurs. Security and access-denied exceptions are counted in registryReadErrorCount,
        /// which the constructor treats as fatal; other exceptions are shown or logged.
        /// </summary>
        private Object GetRegistryObject(RegistryKey HiveKey, string section, string strValue)
        {
            Object retval = null;
            RegistryKey myKey = null;

            try
            {
                string key = PELNERO_SUBKEYPATH;
                myKey = HiveKey.OpenSubKey(key + section);
                if (myKey != null)
                {
                    retval = myKey.GetValue(strValue);
                    if (retval != null)
                    {
                        myKey.Close();
                        return retval;
                    }
                    myKey.Close();
                }
            }
            catch (System.Security.SecurityException)
            {
                ++registryReadErrorCount;
            }
            catch (System.UnauthorizedAccessException)
            {
                ++registryReadErrorCount;
            }
            catch (Exception ex)
            {
                ClientServerExceptionMessage(ex);
            }
            return null;
        }

        /// <summary>
        /// Like GetRegistryObject, but takes a full key path under HKEY_LOCAL_MACHINE instead of a
        /// section under the product prefix.
        /// </summary>
        private Object GetHKLMRegistryObject(string key, string strValue)
        {
            Object retval = null;
            RegistryKey myKey = null;

            try
            {
                myKey = Registry.LocalMachine.OpenSubKey(key);
                if (myKey != null)
                {
                    retval = myKey.GetValue(strValue);
                    if (retval != null)
                    {
                        myKey.Close();
                        return retval;
                    }
                    myKey.Close();
                }
            }
            catch (System.Security.SecurityException)
            {
                ++registryReadErrorCount;
            }
            catch (System.UnauthorizedAccessException)
            {
                ++registryReadErrorCount;
            }
            catch (Exception ex)
            {
                ClientServerExceptionMessage(ex);
            }
            return null;
        }

        /// <summary>
        /// Always reads from HKEY_LOCAL_MACHINE. strDefault comes back both for a missing value and
        /// for a refused read, which only registryReadErrorCount tells apart; other value types are
        /// turned into text with ToString.
        /// </summary>
        public string GetAppSettingsString(string strSection, string strValue, string strDefault)
        {
            Object strRegRes = GetRegistryObject(Registry.LocalMachine, strSection, strValue);
            if (strRegRes == null)
            {
                return strDefault;
            }

            return strRegRes.ToString();
        }

        /// <summary>
        /// Unlike GetAppSettingsString there is no default: a missing value or failed read gives
        /// null.
        /// </summary>
        public string GetHKLMSettingsString(string key, string strValue)
        {
            Object strRegRes = GetHKLMRegistryObject(key, strValue);
            return strRegRes?.ToString();
        }

        /// <summary>
        /// Reads General\ExePath only while EXEPath is still empty, then adds a trailing backslash
        /// if it lacks one, so 'D:\Apps\Prog' becomes 'D:\Apps\Prog\'.
        /// </summary>
        public string GetPelneroExePath()
        {
            if (string.IsNullOrWhiteSpace(EXEPath))
            {
                EXEPath = GetAppSettingsString("General", "ExePath", @"C:\Program Files\Pelnero\");
            }

            if (EXEPath.EndsWith(@"\") == false)
            {
                EXEPath += @"\";
            }

            return EXEPath;
        }

        /// <summary>
        /// Lists the shares on the local machine through WMI Win32_Share and returns the local
        /// folder of the one named DTXCOMMON, compared case-insensitively. The result is an empty
        /// string when no share matches or the query throws; the exception text is logged.
        /// </summary>
        private string GetCommonShareLocalPath()
        {
            string rc = string.Empty;

            try
            {
                var ms = new ManagementPath { Server = "localhost", NamespacePath = @"root\cimv2" };
                var co = new ConnectionOptions();
                var mgmtScope = new ManagementScope(ms, co);
                ms.RelativePath = "Win32_Share";
                ManagementClass mcShare;
                using (mcShare = new ManagementClass(mgmtScope, ms, null))
                {
                    foreach (ManagementObject shareObject in mcShare.GetInstances())
                    {
                        if (String.Compare(shareObject["Name"].ToString(), "DTXCOMMON", true, CultureInfo.InvariantCulture) == 0)
                        {
                            rc = shareObject["Path"].ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogMessage("Exception in GetShareNames: " + ex.Message, true);
            }

            return rc;
        }

        /// <summary>
        /// Reads General\CommonPath, with an empty default, only while COMMONPath is empty, and
        /// caches it in the property.
        /// </summary>
        public string GetCommonPath()
        {
            if (string.IsNullOrWhiteSpace(COMMONPath))
            {
                COMMONPath = GetAppSettingsString("General", "CommonPath", "");
            }

            // This means that the application is running on the server itself
            if ((Client == false) && (COMMONPath.StartsWith(@"\\")))
            {
                // The UNC path is replaced by the local folder of the share named DTXCOMMON,
                // whichever share the UNC path itself names; if no such share is found COMMONPath
                // becomes empty.
                COMMONPath = GetCommonShareLocalPath();
            }

            if (string.IsNullOrWhiteSpace(COMMONPath) == false)
            {
                if (COMMONPath.EndsWith(@"\") == false)
                {
                    COMMONPath += @"\";
                }
            }

            return COMMONPath;
        }

        public string GetServerDATAPath()
        {
            // Computed only once, and only after COMMONPath is known; ServerBaseDATAPath and
            // ServerDATAPath are set together.
            if ((string.IsNullOrWhiteSpace(ServerDATAPath)) &&
                (string.IsNullOrWhiteSpace(COMMONPath) == false))
            {
                // Built from the drive root of COMMONPath, e.g. "D:\Common\" gives
                // "D:\Pelnero\DB\PelneroSQL.DBS\". Stays null when COMMONPath is empty.
                ServerBaseDATAPath = Path.Combine(Path.GetPathRoot(COMMONPath), RALLATO_PRODUCT_NAME, @"DB\");
                ServerDATAPath = Path.Combine(ServerBaseDATAPath, @"PelneroSQL.DBS\");

            }

            return ServerDATAPath;
        }

        /// <summary>
        /// Tests for null only, so an empty name already set is kept; 'localhost' is used when the
        /// registry has no General\ServerMachineName.
        /// </summary>
        public string GetServerName()
        {
            if (ServerName == null)
            {
                ServerName = GetAppSettingsString("General", "ServerMachineName", "localhost");
            }

            return ServerName;
        }

        /// <summary>
        /// Reads Data_Version from section GENERAL of RallatoData.inf inside DATAPathCOMMON and
        /// caches it in RALLATODataVer.
        /// </summary>
        public string GetRallatoDataVer()
        {
            int MAXSIZE = 300;
            int ReturnVal;
            string strValue = "none";

            byte[] array = new byte[MAXSIZE];
            string initfilename = Path.Combine(DATAPathCOMMON, "RallatoData.inf");
            // Once RALLATODataVer holds any text, including 'none', the file is not read again.
            if (string.IsNullOrWhiteSpace(RALLATODataVer))
            {
                // The API copies the 'none' default into the buffer when the key is absent, so in
                // that case the stored version is 'none' as well as when the call returns 0.
                ReturnVal = GetPrivateProfileString("GENERAL", "Data_Version", "none", array, MAXSIZE, initfilename);
                if (ReturnVal == 0)
                {
                    ClientServerErrorMessage("Can't open database to find database version.");
                }
                else
                {
                    // The Ansi buffer is decoded as windows-1252 for exactly ReturnVal bytes.
                    strValue = Encoding.GetEncoding("windows-1252").GetString(array, 0, ReturnVal).TrimEnd('\0');
                    LogMessage("Find database version successful: " + strValue, true);
                }
                RALLATODataVer = strValue;
            }

            return RALLATODataVer;
        }

        /// <summary>
        /// Returns the value, or Default when the key is absent; the 300-byte buffer holds at most
        /// 299 characters of the value.
        /// </summary>
        public string GetIniString(string Section, string Key, string Default, string IniFilename)
        {
            int MAXSIZE = 300;
            int ReturnVal;
            byte[] array = new byte[MAXSIZE];

            ReturnVal = GetPrivateProfileString(Section, Key, Default, array, MAXSIZE, IniFilename);
            return Encoding.GetEncoding("windows-1252").GetString(array, 0, ReturnVal).TrimEnd('\0');
        }

        /// <summary>
        /// Passes the Win32 result through: nonzero on success, zero on failure, with the error
        /// left for GetLastError since SetLastError is set.
        /// </summary>
        public int WriteIniString(string Section, string Key, string Value, string IniFilename)
        {
            return WritePrivateProfileString(Section, Key, Value, IniFilename);
        }

        /// <summary>
        /// On a SocketException the error is reported and ClientWkstnName keeps whatever it held
        /// before, null on first use.
        /// </summary>
        public string GetWorkstationName()
        {
            try
            {
                ClientWkstnName = Dns.GetHostName();
            }
            catch (SocketException e)
            {
                ClientServerExceptionMessage(e);
            }
            return ClientWkstnName;
        }

        /// <summary>
        /// Finds the drive holding DSFPathUserSelected and stores its free bytes in SpaceAvailable.
        /// Example: 'c:\data\snap' gives root 'C:\', which matches the DriveInfo name 'C:\'; if
        /// that drive is ready the formatted size is returned and DSFDrive becomes 'C:'. A path
        /// whose root matches no ready drive returns 'DRIVE_NOT_READY' and leaves SpaceAvailable
        /// unchanged.
        /// </summary>
        public string GetDriveSpaceAvailable()
        {
            string retval = "DRIVE_NOT_READY";
            try
            {
                // Upper-casing makes the root match DriveInfo names, which are upper-case letters
                // such as 'C:\'.
                string drive = Path.GetPathRoot(DSFPathUserSelected).ToUpperInvariant();
                DriveInfo[] mydrives = DriveInfo.GetDrives();

                foreach (DriveInfo thisdrive in mydrives)
                {
                    if (drive.Equals(thisdrive.Name) && thisdrive.IsReady)
                    {
                        SpaceAvailable = thisdrive.AvailableFreeSpace;
                        retval = FormatSpaceAvailable();
                    }
                }
                DSFDrive = drive.TrimEnd('\\');
            }
            catch (Exception e)
            {
                ClientServerExceptionMessage(e);
            }
            return retval;
        }

        /// <summary>
        /// Builds both a GB and an MB string from SpaceAvailable in bytes and picks one by size.
        /// Example: 536870912 bytes is below 1073741824, so the MB text, about 512, is returned;
        /// 2147483648 bytes returns the GB text, about 2.
        /// </summary>
        public string FormatSpaceAvailable()
        {
            string result = string.Empty;
            string resultMB = string.Empty;

            try
            {
                result = (SpaceAvailable / 1024.0 / 1024.0 / 1024.0).ToString("#,#.#0' GB'");
                resultMB = (SpaceAvailable / 1024.0 / 1024.0).ToString("#,#.#0' MB'");   // Show drive size as MB
            }
            catch (Exception e)
            {
                ClientServerExceptionMessage(e);
            }
            // If the drive has less than ONE gigabyte available, show the remaining drive space as MB
            if (SpaceAvailable < 1073741824)
                return resultMB;
            else
                return result;
        }

        /// <summary>
        /// Sends the passkey to the helper check that matches the operation; the second argument is
        /// always false here. A DSFtype value outside the three cases returns false.
        /// </summary>
        public bool PassKeyGood(string user_entered_passkey, DSFtype type)
        {
            bool rc = false;

            switch (type)
            {
                case DSFtype.CREATE:
                    rc = passKeyValidationHelper.CanCreate(user_entered_passkey, false);
                    break;
                case DSFtype.RESTORE:
                    rc = passKeyValidationHelper.CanRestore(user_entered_passkey, false);
                    break;
                case DSFtype.DELETE:
                    rc = passKeyValidationHelper.CanDelete(user_entered_passkey, false);
                    break;
            }
            return rc;
        }

        /// <summary>
        /// Routes an error by role: a client gets a message box, which ShowError also logs, and a
        /// server only logs it.
        /// </summary>
        private void ClientServerErrorMessage(string message)
        {
            if (Client)
            {
                ShowError(message);
            }
            else
            {
                LogMessage(message, true);
            }
        }

        /// <summary>
        /// Same routing as ClientServerErrorMessage, using the exception's Message text.
        /// </summary>
        private void ClientServerExceptionMessage(Exception e)
        {
            if (Client)
            {
                ShowError(e.Message);
            }
            else
            {
                LogMessage(e.Message, true);
            }
        }

        /// <summary>
        /// Under a right-to-left UI culture the box uses right-to-left reading and right alignment
        /// instead of DefaultDesktopOnly. When Silent is set the box is skipped, but the text is
        /// still logged with a client or server tag.
        /// </summary>
        public void ShowError(string error)
        {
            MessageBoxOptions options = MessageBoxOptions.DefaultDesktopOnly;
            if (Thread.CurrentThread.CurrentUICulture.TextInfo.IsRightToLeft == true)
            {
                options = MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign;
            }

            if (Silent == false)
            {
                MessageBox.Show(error, GenericCaption, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, options);
            }
            LogMessage(error, true);
        }

        /// <summary>
        /// Unlike ShowError, the box is shown even when Silent is set.
        /// </summary>
        public void ShowMessage(string msg, MessageBoxIcon icon)
        {
            MessageBox.Show(msg, GenericCaption, MessageBoxButtons.OK, icon);
            LogMessage(msg, true);
        }

        /// <summary>
        /// Appends one line to the log file, prefixed with the workstation or server label when
        /// asked. Security and access-denied failures are swallowed; other IO exceptions reach the
        /// caller.
        /// </summary>
        public void LogMessage(string message, bool addClientServerTag)
        {
            string logtype = string.Empty;

            if (initializingLogFile || (string.IsNullOrWhiteSpace(logfilename)))
            {
                return;
            }
            try
            {
                if (addClientServerTag)
                {
                    logtype = Client ? WKSTNLOG : SVRLOG;
                }
                File.AppendAllText(logfilename, logtype + message + "\r\n");
            }
            catch (System.Security.SecurityException)
            {
                // Clearing the name makes every later LogMessage call on this instance return
                // without writing.
                logfilename = null;
            }
            catch (System.UnauthorizedAccessException)
            {
                logfilename = null;
            }

        }

        /// <summary>
        /// Chooses the log file under DOCPath\Exports, creating the folder if needed, then writes a
        /// start header. While the flag is set LogMessage ignores calls, so nothing is logged until
        /// a path has been picked.
        /// </summary>
        private void InitializeLogFile()
        {
            initializingLogFile = true;

            string logpath;
            if (string.IsNullOrWhiteSpace(DOCPath))
            {
                logfilename = @"C:\Exports" + DSFExtension + ".log";
            }
            else
            {
                logpath = Path.Combine(DOCPath, "Exports");
                // Verify the path before trying to log, to avoid looping exceptions.
                if (!Directory.Exists(logpath))
                {
                    try
                    {
                        Directory.CreateDirectory(logpath);
                    }
                    catch { }
                }

                // Example: DOCPath 'D:\Common\DOC\' gives 'D:\Common\DOC\Exports\DSF.log'; if the
                // folder still does not exist the name is null and logging stays off.
                logfilename = Directory.Exists(logpath) ? Path.Combine(logpath, DSFExtension) + ".log" : null;
            }
            initializingLogFile = false;

            // A new DateTimeFormats captures the start time used in the header.
            DateTimeFormats dtf = new DateTimeFormats();
            if (Client)
            {
                LogMessage("\r\n\r\n\r\n", false);
                LogMessage("*** " + Caption + " started " + dtf.Regdate + " at " + dtf.Regtime + ":\r\n_________________________________________________________________", true);
            }
            else
            {
                LogMessage("\r\n", false);
                LogMessage("*** Snapshot Server started " + dtf.Regdate + " at " + dtf.Regtime + ":", true);
                LogMessage("___________________________________________________", true);
            }
        }
    }
}

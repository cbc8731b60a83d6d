/*
 * Installs and removes an ODBC driver entry and a system data source through the Windows ODBC
 * installer API in odbccp32.dll. Program.Main runs a silent install straight away, and MainForm
 * offers Install, UnInstall and Exit buttons over the same operations. Both go through
 * OdbcInstaller, which reads its target folder from the 32-bit registry view once, when it is
 * constructed. OdbcInstaller then clears the older and the current driver entries, installs the
 * driver, configures it and adds the data source, in that order. OdbcManager wraps each native
 * call and turns the installer's first error record into display text.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace OdbcDriverInstaller
{
    /// <summary>
    /// Main window of the ODBC driver installer
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// Built with silent mode off, so the installer shows its own failure boxes before the
        /// click handlers show their summaries.
        /// </summary>
        private readonly OdbcInstaller odbcInstaller;
        private IContainer components;
        private Label label1;
        private Button buttonInstall;
        private Button buttonUnInstall;
        private Button buttonExit;

        public MainForm()
        {
            // The title is set after InitializeComponent, so it replaces the Text that
            // InitializeComponent assigns.
            InitializeComponent();

            this.Text = "Install Pelnero 64-bit ODBC Driver";
            this.odbcInstaller = new OdbcInstaller();

        }

        private void buttonInstall_Click(object sender, EventArgs e)
        {
            // When installing fails, the user sees the installer's detailed error boxes first and
            // then this summary box.
            if (this.odbcInstaller.InstallAndConfigureOdbcDriver())
            {
                MessageBox.Show("Odbc driver successfully installed.", "Pelnero Dental Systems", MessageBoxButtons.OK);
            }
            else
            {
                MessageBox.Show("Failure: Odbc Driver couldn't be installed.", "Pelnero Dental Systems",
                    MessageBoxButtons.OK);
            }

        }

        private void buttonUnInstall_Click(object sender, EventArgs e)
        {
            // The result is discarded here because a non-silent installer already reports success
            // or failure itself.
            this.odbcInstaller.RemoveDriver();
        }

        private void buttonExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            // The code shown never assigns components, so only the base disposal does any work.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(MainForm));
            this.label1 = new Label();
            this.buttonInstall = new Button();
            this.buttonUnInstall = new Button();
            this.buttonExit = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoEllipsis = true;
            this.label1.Location = new Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(292, 73);
            this.label1.TabIndex = 0;
            this.label1.Text = resources.GetString("label1.Text");
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // buttonInstall
            // 
            this.buttonInstall.Location = new Point(15, 85);
            this.buttonInstall.Name = "buttonInstall";
            this.buttonInstall.Size = new Size(75, 23);
            this.buttonInstall.TabIndex = 1;
            this.buttonInstall.Text = "Install";
            this.buttonInstall.UseVisualStyleBackColor = true;
            this.buttonInstall.Click += new EventHandler(this.buttonInstall_Click);
            // 
            // buttonUnInstall
            // 
            this.buttonUnInstall.Location = new Point(105, 85);
            this.buttonUnInstall.Name = "buttonUnInstall";
            this.buttonUnInstall.Size = new Size(75, 23);
            this.buttonUnInstall.TabIndex = 1;
            this.buttonUnInstall.Text = "UnInstall";
            this.buttonUnInstall.UseVisualStyleBackColor = true;
            this.buttonUnInstall.Click += new EventHandler(this.buttonUnInstall_Click);
            // 
            // buttonExit
            // 
            this.buttonExit.Location = new Point(229, 85);
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Size = new Size(75, 23);
            this.buttonExit.TabIndex = 1;
            this.buttonExit.Text = "Exit";
            this.buttonExit.UseVisualStyleBackColor = true;
            this.buttonExit.Click += new EventHandler(this.buttonExit_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(316, 117);
            this.Controls.Add(this.buttonExit);
            this.Controls.Add(this.buttonUnInstall);
            this.Controls.Add(this.buttonInstall);
            this.Controls.Add(this.label1);
            this.Name = "MainForm";
            this.Text = "Install Pelnero ODBC Driver";
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// The Odbc installer class that handles installing and configuring the driver for the application
    /// </summary>
    public class OdbcInstaller
    {
        /// <summary>
        /// Uses the installer's list format: the driver description comes first, then NUL-separated
        /// keyword=value pairs, and a double NUL ends the list. Passing this string to removal as
        /// well as installation keeps both calls pointed at the same entry.
        /// </summary>
        private const string OLD_DRIVER = "c-treeACE ODBC Driver\0Driver=ctodbc9.dll\0Database=PelneroSQL\0Description=c-treeACE ODBC Driver\0Host=6597\0Setup=ctsetup9.dll\0\0";
        /// <summary>
        /// Attribute list for the data source: the DSN keyword names it, and the double NUL ends
        /// the list.
        /// </summary>
        private const string DRIVER_ATTRIBUTES = "DSN=c-treeACE ODBC Driver\0\0";


        private const string DRIVER = "c-treeACE 64-bit ODBC Driver\0Driver=ctodbc9.dll\0Database=PelneroSQL\0Description=c-treeACE 64-bit ODBC Driver\0Host=6597\0Setup=ctsetup9.dll\0\0";

        private readonly OdbcManager odbcManager;
        private readonly string driverPath;
        /// <summary>
        /// When true, every message box inside this class is suppressed and callers rely only on
        /// the bool results.
        /// </summary>
        private readonly bool isSilentMode;

        /// <summary>
        /// Constructor for OdbcInstaller Class
        /// </summary>
        public OdbcInstaller(bool isSilent = false)
        {
            this.isSilentMode = isSilent;
            this.odbcManager = new OdbcManager();
            // The folder is resolved once, so any registry change after construction is not picked
            // up by this instance.
            this.driverPath = GetPelneroExePath();
        }


        /// <summary>
        /// Removes the odbc driver
        /// </summary>
        public bool RemoveDriver()
        {

            // remove old driver
            this.odbcManager.SQLRemoveDriver(OLD_DRIVER);

            // remove 64-bit driver
            var status = this.odbcManager.SQLRemoveDriver(DRIVER);

            // Only the removal of the current driver decides the outcome; the result of removing
            // the older entry is ignored.
            if (!this.isSilentMode)
            {
                if (status)
                {
                    MessageBox.Show("Success: Uninstall Complete.", "Pelnero Dental Systems",
                        MessageBoxButtons.OK);
                }
                else
                {
                    MessageBox.Show("Failure: Odbc Driver couldn't be uninstalled.", "Pelnero Dental Systems",
                        MessageBoxButtons.OK);
                }
            }

            return status;
        }

        /// <summary>
        /// Install and congiure the OdbcDriver
        /// </summary>
        /// <returns></returns>
        public bool InstallAndConfigureOdbcDriver()
        {
            var driverInstalled = false;
            var driverConfigured = false;

            // Uninstall all the old drivers
            this.odbcManager.SQLRemoveDriver(OLD_DRIVER);

            // Uninstall current drivers in case they are already installed
            this.odbcManager.SQLRemoveDriver(DRIVER);

            // Removing both entries first means this install starts without a prior entry under
            // either description.
            driverInstalled = this.odbcManager.SQLInstallDriver(DRIVER, this.driverPath);

            if (!driverInstalled)
            {
                if (!this.isSilentMode)
                {
                    MessageBox.Show(this.odbcManager.GetLastSQLInstallerError(), "Failure", MessageBoxButtons.OK);
                }
            }

            // This step runs even when the install failed, so a double failure can show two error
            // boxes in a row.
            driverConfigured = this.odbcManager.SQLConfigDriver(DRIVER);

            if (!driverConfigured)
            {
                if (!this.isSilentMode)
                {
                    MessageBox.Show(this.odbcManager.GetLastSQLInstallerError(), "Failure", MessageBoxButtons.OK);
                }
            }

            // The data source is added only when both earlier steps succeeded. For example,
            // install true and configure false skips it and returns false.
            if (driverInstalled && driverConfigured)
            {
                var isDriverDataSourceCreated = this.odbcManager.SQLConfigDataSource(DRIVER, DRIVER_ATTRIBUTES);

                if (!isDriverDataSourceCreated)
                {
                    if (!this.isSilentMode)
                    {
                        MessageBox.Show(this.odbcManager.GetLastSQLInstallerError(), "Failure", MessageBoxButtons.OK);
                    }
                }

                return isDriverDataSourceCreated;
            }

            return false;
        }

        /// <summary>
        /// Gets the path of the folder that contain the Pelnero executable file
        /// </summary>
        /// <returns></returns>
        private string GetPelneroExePath()
        {
            RegistryKey baseKey;

            // Opens the 32-bit view of HKLM, so on 64-bit Windows the lookup reads the WOW6432Node
            // branch.
            baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);

            var exePath = ReadRegistryKey(baseKey, "Software\\Pelnero Dental Systems, Inc.\\Pelnero\\General", "exepath");

            // The stored path must end with a separator. A value "X\" gives "X\64-bit\". A missing
            // value gives null, and concatenation turns that into the relative "64-bit\".
            return exePath + "64-bit\\"; // Add 64-bit folder
        }

        /// <summary>
        /// Reads the value of the key within the Registry
        /// </summary>
        /// <param name="baseKey"></param>
        /// <param name="keyName"></param>
        /// <param name="valueName"></param>
        /// <returns></returns>
        private static string ReadRegistryKey(RegistryKey baseKey, string keyName, string valueName)
        {
            // A missing key returns null straight away, before any value is read.
            var subKey = baseKey.OpenSubKey(keyName);

            if (subKey == null)
                return null;

            try
            {
                // Registry value names are case-insensitive, so ToUpper does not change which
                // value is found. A missing value returns null. A non-string value fails the cast
                // and is caught, which also returns null.
                return (string)subKey.GetValue(valueName.ToUpper());
            }
            catch
            {
                return null;
            }
        }
    }


    /// <summary>
    /// OdbcManager class that wraps the SQLInstaller Win APIs
    /// See https://docs.microsoft.com/en-us/windows/win32/api/odbcinst/
    /// </summary>
    public class OdbcManager
    {
        /// <summary>
        /// Request codes passed as fRequest: 2 performs a full driver install, 1 installs a
        /// driver's configuration, and 4 adds a system DSN visible to all users.
        /// </summary>
        private const ushort ODBC_INSTALL_COMPLETE = 2;
        private const ushort MAX_PATH = 260;
        private const ushort SQL_MAX_MESSAGE_LENGTH = 512;
        private const ushort ODBC_INSTALL_DRIVER = 1;
        private const ushort ODBC_ADD_SYS_DSN = 4;
        private const int SQL_SUCCESS = 0;
        private const int SQL_SUCCESS_WITH_INFO = 1;

        /// <summary>
        /// Adds a driver definition to the Odbc Driver Setup
        /// </summary>
        /// <returns><c>True</c> if the driver path provided was copied to the driver machine path, </returns>
        [DllImport("odbccp32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool SQLInstallDriverEx([In] [MarshalAs(UnmanagedType.LPStr)] string lpszDriver,
            [In][MarshalAs(UnmanagedType.LPStr)] string lpszPathIn,
            [MarshalAs(UnmanagedType.LPStr)] StringBuilder lpszPathOut, ushort cbPathOutMax, ref ushort pcbPathOut,
            ushort fRequest, ref uint lpdwUsageCount);

        /// <summary>
        /// Remove the Driver.
        /// If the fRemoveDSN parameter is TRUE, SQLRemoveDriver performs means of the UsageCount, 
        /// but does not update UsageCount by itself. For more information, see Remarks in the driver manager.
        /// </summary>
        [DllImport("odbccp32.dll", SetLastError = true)]
#pragma warning disable CA1401 // P/Invokes should not be visible
        private static extern bool SQLRemoveDriver([In][MarshalAs(UnmanagedType.LPStr)] string lpszDriver,
            bool fRemoveDSN, ref uint lpdwUsageCount);
#pragma warning restore CA1401 // P/Invokes should not be visible

        /// <summary>
        /// configures (adds, modifies, or removes) a driver in registry.
        /// Driver-specific keyword-value pairs are also stored in the registry.
        /// </summary>
        [DllImport("odbccp32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool SQLConfigDriver(IntPtr hwndParent, ushort fRequest,
            [In][MarshalAs(UnmanagedType.LPStr)] string lpszDriver,
            [In][MarshalAs(UnmanagedType.LPStr)] string lpszArgs,
            [MarshalAs(UnmanagedType.LPStr)][Out] StringBuilder lpszMsg, ushort cchMsgMax, ref ushort pcchMsgOut);

        /// <summary>
        /// Retrieves errors associated with the ODBCCP32.dll.
        /// </summary>
        [DllImport("odbccp32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int SQLInstallerError(int iError, ref uint pfErrorCode,
            [MarshalAs(UnmanagedType.LPStr)][Out] StringBuilder lpszErrorMsg, ushort cchErrorMsgMax,
            ref ushort pcchErrorMsg);


        /// <summary>
        /// Configures (adds, modifies, or removes) a data source.
        /// </summary>
        [DllImport("odbccp32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool SQLConfigDataSource(IntPtr hwndParent, ushort fRequest,
            [In][MarshalAs(UnmanagedType.LPStr)] string lpszDriver,
            [In][MarshalAs(UnmanagedType.LPStr)] string lpszAttributes);


        /// <summary>
        /// Installs the ODBC driver
        /// </summary>
        /// <param name="odbcDriverConfig"></param>
        /// <param name="odbcDriverPath"></param>
        /// <returns></returns>
        public bool SQLInstallDriver(string odbcDriverConfig, string odbcDriverPath)
        {
            // The buffer is pre-filled with the input path and sized to MAX_PATH, and the same
            // limit is passed as cbPathOutMax.
            var lpszPathOut = new StringBuilder(MAX_PATH);
            lpszPathOut.Append(odbcDriverPath);

            ushort cbPathOut = 0;
            uint usageCount = 0;
            // The path and usage count the call writes back are not used; only the bool result is
            // returned.
            var driverInstalled = SQLInstallDriverEx(odbcDriverConfig, odbcDriverPath, lpszPathOut, MAX_PATH,
                ref cbPathOut, ODBC_INSTALL_COMPLETE, ref usageCount);

            return driverInstalled;
        }

        /// <summary>
        /// Removes the driver
        /// </summary>
        public bool SQLRemoveDriver(string odbcDriverConfig, int numberOfRetries = 50)
        {
            uint usageCount = 0;
            var tries = numberOfRetries;
            var isDriverRemoved = false;

            // The native removal is called once with fRemoveDSN true, then repeated while it still
            // reports a usage count above zero.
            isDriverRemoved = SQLRemoveDriver(odbcDriverConfig, true, ref usageCount);

            // Each retry lowers tries, and the loop stops when tries reaches exactly zero. With
            // the default 50, that means at most 51 calls. The result of the last call is
            // returned. A starting value of zero or less never reaches zero, so the loop then ends
            // only when usageCount does.
            while (usageCount > 0)
            {
                isDriverRemoved = SQLRemoveDriver(odbcDriverConfig, true, ref usageCount);

                tries--;

                if (tries == 0)
                {
                    break;
                }
            }

            return isDriverRemoved;
        }

        /// <summary>
        /// Configures a driver
        /// </summary>
        /// <param name="odbcDriverConfig">The config string parsed to main </param>
        public bool SQLConfigDriver(string odbcDriverConfig)
        {
            // A string holding only a NUL stands for an empty argument list.
            var odbcDriverAttributes = "\0";


            var lpszMsg = new StringBuilder(SQL_MAX_MESSAGE_LENGTH);
            ushort pcchMsgOut = 0;
            // One character less than the buffer size leaves room for the terminating NUL.
            ushort cchMsgMax = SQL_MAX_MESSAGE_LENGTH - 1;

            // IntPtr.Zero as the parent window means no setup dialog has an owner window; the
            // message text written to lpszMsg is not read.
            var isDriverConfigured = SQLConfigDriver(IntPtr.Zero, ODBC_INSTALL_DRIVER, odbcDriverConfig,
                odbcDriverAttributes, lpszMsg, cchMsgMax, ref pcchMsgOut);

            return isDriverConfigured;
        }

        /// <summary>
        /// Configures the data source
        /// </summary>
        /// <param name="odbcDriverConfig">The config string parsed to main </param>
        /// <param name="odbcDriverAttributes">driver attributes</param>
        public bool SQLConfigDataSource(string odbcDriverConfig, string odbcDriverAttributes)
        {
            // Adds a system-wide data source for the driver named in odbcDriverConfig, using the
            // DSN attributes passed in.
            var isDriverConfigured =
                SQLConfigDataSource(IntPtr.Zero, ODBC_ADD_SYS_DSN, odbcDriverConfig, odbcDriverAttributes);

            return isDriverConfigured;
        }


        /// <summary>
        /// Gets the last error returned by SQLInstaller
        /// </summary>
        /// <returns></returns>
        public string GetLastSQLInstallerError()
        {
            var description = "Unknown error occured during configuring an ODBC driver.";

            // Record 1 is the first error the installer API holds for the most recent failed call.
            var iError = 1;
            uint pfErrorCode = 0;

            var cchErrorMsg = new StringBuilder(SQL_MAX_MESSAGE_LENGTH);
            ushort pcchErrorMsg = 0;
            ushort cchErrorMsgMax = SQL_MAX_MESSAGE_LENGTH - 1;

            SQLInstallerError(iError, ref pfErrorCode, cchErrorMsg, cchErrorMsgMax, ref pcchErrorMsg);

            // The default text is kept unless the call filled in both a non-zero error code and
            // some message text.
            if (pfErrorCode != 0 && cchErrorMsg.Length > 0)
            {
                description =
                    $"An error occured during configuring ODBC driver.\n\nError Code: {pfErrorCode}\n\n{cchErrorMsg.ToString()}";
            }

            return description;
        }
    }

    internal class Program
    {
        static void Main(string[] args)
        {

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Runs silently: none of the installer's own message boxes appear, and only the
            // summary below can be shown.
            var odbcInstaller = new OdbcInstaller(true);

            var driverConfigured = odbcInstaller.InstallAndConfigureOdbcDriver();

            // A summary box appears only when a first argument is given and it is not "+". No
            // arguments or "+" runs without any box, while any other first argument shows one.
            if (args.Any() && args[0] != "+")
            {

                if (driverConfigured)
                {
                    MessageBox.Show("Odbc driver successfully installed.", "Pelnero Dental Systems", MessageBoxButtons.OK);
                }
                else
                {
                    MessageBox.Show("Failure: Odbc Driver couldn't be installed.", "Pelnero Dental Systems",
                        MessageBoxButtons.OK);
                }
            }
        }
    }
}

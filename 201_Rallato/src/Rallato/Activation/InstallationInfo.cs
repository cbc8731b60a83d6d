/*
 * Gathers a Pelnero installation's facts for activation. The constructor resolves helpers from an
 * IoC container and reads the install paths, category and version from product registry values. It
 * then optionally loads and validates the serial number, first from the common settings file and
 * then from a legacy source. The path initializers run before the serial lookup because the
 * settings file location is built from COMMONPath, and InstallPath is derived from COMMONPath
 * afterwards. IsValidSerialNumber both answers and records state, and Phone reads that state; most
 * other properties hold the activation dialog's entries and outcome.
 */
using Rallato.CommonHelpers.Interfaces;
using Rallato.Updater;
using Rallato.Updater.Interfaces;
using System.IO;
using Rallato.Shared.Legacy;
using System.Text.RegularExpressions;
using System;
using Rallato.Activation.BusinessLogic;
using Rallato.Activation.Interfaces;

namespace Rallato.Activation
{
    public class InstallationInfo
    {
        private const string DTXNAME = "Pelnero Dental Systems";
        private const string RALLATO_PRODUCT_NAME = "Pelnero";
        private const string REGISTER_FILENAME = "rallato0001.bin";
        private const string VERIFIED_FILENAME = "rallato0002.bin";
        private const string INSTALL_CATEGORY_LEARNING_EDITION = "3";
        /// <summary>
        /// Matches six digits, a hyphen, "D", two letters A through G, two digits, one letter H
        /// through Z and two digits, e.g. "123456-DAB12H34". The Canadian pattern differs only in
        /// using "C", and both matches are case-sensitive.
        /// </summary>
        private const string US_SERIAL_NUMBER_REGEX_STRING = @"^\d{6}-D([A-G]){2}\d{2}([H-Z]){1}\d{2}$";
        private const string CA_SERIAL_NUMBER_REGEX_STRING = @"^\d{6}-C([A-G]){2}\d{2}([H-Z]){1}\d{2}$";
        private const string LEARNING_EDITION_SERIAL_NUMBER = "000000+LEA09B74";
        private const string SETTINGS_FILENAME = "AutoDLSettings.ini";

        private string InsCat;
        private readonly bool isTutorMode;
        private readonly IRegistryHelper registryHelper;
        private readonly IPassKeyValidationHelper passKeyValidationHelper;
        private readonly IIniSettingsAdapter iniSettingsAdapter;
        private readonly ISettingsProvider SettingsProvider;

        public InstallationInfo() : this(new IocContainer(), new ValtaNixHelper()) { }

        public InstallationInfo(bool bGetSN) : this(new IocContainer(), new ValtaNixHelper(), bGetSN)
        { }

        public InstallationInfo(IIocContainer container, IValtaNixHelper valtaNixHelper) : this(container, valtaNixHelper, true) { }

        /// <summary>
        /// Passing false for bGetSN skips the serial lookup, leaving SerialNumber null and
        /// ValidSerialNumber false.
        /// </summary>
        public InstallationInfo(IIocContainer container, IValtaNixHelper valtaNixHelper, bool bGetSN)
        {
            IocContainer = container;

            ActivationMode = CheckActivationMode.AppStart;
            registryHelper = IocContainer.ResolveRegistryHelper();         
            iniSettingsAdapter = IocContainer.ResolveDefaultIniSettingsAdapter();
            passKeyValidationHelper = IocContainer.ResolvePassKeyValidationHelper();
            SettingsProvider = IocContainer.ResolveSettingsProvider();
            PastDue = false;
            DaysLeft = 30;
            InstallDate = string.Empty;
            IsAutoReg = true;
            EXEPath = string.Empty;
            DATAPath = string.Empty;
            COMMONPath = string.Empty;
            InsCat = string.Empty;
            InstallVer = string.Empty;
            // Order matters: GetSerialNumber reads the settings file under COMMONPath, so
            // InitCommonPath must run before it. The path and version fields were just set to
            // empty, so each initializer's blank-check passes here and the registry is always
            // read.
            InitPelneroExePath();
            InitDatabasePath();
            InitCommonPath();
            InitInstallCategory();
            InitInstalledVersion();
            // Any exception escaping the serial lookup is swallowed so construction still
            // completes; SerialNumber then keeps its prior value, which is null if it was never
            // assigned.
            try
            {
                if (bGetSN)
                {
                    GetSerialNumber();
                }
            }
            catch
            {
            }
            // Relies on InitCommonPath having added the trailing backslash, e.g.
            // "C:\PELNERO\Common\" gives "C:\PELNERO\Common\Installs". An empty registry value
            // leaves just "Installs".
            InstallPath = COMMONPath + "Installs";
            ConfirmationEntered = string.Empty;
            ActivationEntered = string.Empty;
            EmailEntered = string.Empty;
            isTutorMode = valtaNixHelper.IsInTutorMode();
            DialogExit = DialogExitType.NONE;
        }

        public string EXEPath { get; private set; }

        public string DATAPath { get; private set; }

        public string COMMONPath { get; private set; }

        public string InstallVer { get; private set; }

        public string SerialNumber { get; set; }

        internal bool ValidSerialNumber { get; set; }

        public bool IsLearningSerialNum { get; private set; }

        public bool IsCanadaInstallation { get; private set; }

        public string InstallPath { get; private set; }
        
        public IIocContainer IocContainer { get; }

        public string ProductName => RALLATO_PRODUCT_NAME;

        public CheckActivationMode ActivationMode { get; set; }

        public bool PastDue { get; set; }

        public bool IsAutoReg { get; set; }

        public int DaysLeft { get; set; }

        public string InstallDate { get; set; }

        public string ConfirmationEntered { get; set; }

        public string ConfirmationGenerated { get; set; }

        public string ActivationEntered { get; set; }

        public string EmailEntered { get; set; }

        public DialogExitType DialogExit { get; set; }


        /// <summary>
        /// Uses ValidSerialNumber and IsCanadaInstallation as left by the most recent
        /// IsValidSerialNumber call; without a valid serial, both numbers are returned in one
        /// string.
        /// </summary>
        internal string Phone
        {
            get
            {
                string phone;

                if (ValidSerialNumber == true)
                {
                    phone = IsCanadaInstallation ? "800.555.0101" : "800.555.0100";
                }
                else
                {
                    phone = "800.555.0100 (US), 800.555.0101 (CAN)";
                }
                return phone;
            }
        }

        public string Caption => DTXNAME;

        public string Product => "RALLATO";

        public string RegisterFile => REGISTER_FILENAME;

        public string VerifiedFile => VERIFIED_FILENAME;

        public bool IsLearningEdition { get; private set; }

        /// <summary>
        /// Unlike the data and common paths, a backslash is appended even when the registry value
        /// is blank, so an empty value yields a lone "\".
        /// </summary>
        private void InitPelneroExePath()
        {
            if (string.IsNullOrWhiteSpace(EXEPath))
            {
                EXEPath = registryHelper.GetProductRegistryValue("General", "ExePath", @"C:\Program Files\Pelnero\");
            }

            if (!EXEPath.EndsWith("\\"))
            {
                EXEPath += "\\";
            }
        }

        private void InitDatabasePath()
        {
            if (string.IsNullOrWhiteSpace(DATAPath))
            {
                DATAPath = registryHelper.GetProductRegistryValue("General", "Path", @"C:\PELNERO\Common\PelneroSQL\");
            }

            if (!string.IsNullOrWhiteSpace(DATAPath) && !DATAPath.EndsWith("\\"))
            {
                DATAPath += "\\";
            }
        }

        private void InitCommonPath()
        {
            if (string.IsNullOrWhiteSpace(COMMONPath))
            {
                COMMONPath = registryHelper.GetProductRegistryValue("General", "CommonPath", @"C:\PELNERO\Common\");
            }

            if (!string.IsNullOrWhiteSpace(COMMONPath) && !COMMONPath.EndsWith("\\"))
            {
                COMMONPath += "\\";
            }
        }

        private void InitInstalledVersion()
        {
            if (string.IsNullOrWhiteSpace(InstallVer))
            {
                InstallVer = registryHelper.GetProductRegistryValue("General", "Installed Version", "");
            }
            // Cuts the value at the first lowercase "i" and trims trailing spaces, e.g. "19.2 i3"
            // becomes "19.2"; an uppercase "I" is left alone.
            if(InstallVer.Contains("i"))
            {
                InstallVer = InstallVer.Remove(InstallVer.IndexOf('i')).TrimEnd();
            }
        }

        private void InitInstallCategory()
        {
            if (string.IsNullOrWhiteSpace(InsCat))
            {
                InsCat = registryHelper.GetProductRegistryValue("General", "InsCat", "n");
                // IsLearningEdition is only set inside this guard; because InsCat is reset to
                // empty just before the call, it is always evaluated at construction. The default
                // "n" makes it false when the registry value is missing.
                IsLearningEdition = (InsCat == INSTALL_CATEGORY_LEARNING_EDITION);
            }
        }

        public bool InTutorMode() => isTutorMode;

        /// <summary>
        /// First tries the encoded "updatePrefsMask" entry in Installs\AutoDLSettings.ini, decoded
        /// through a service resolved from the container. If reading or decoding throws, or the
        /// result does not validate, it falls back to the legacy lookup. Whichever value is
        /// accepted is stored uppercased; if neither validates, SerialNumber becomes empty.
        /// </summary>
        private void GetSerialNumber()
        {
            var modernSerialNumber = string.Empty;

            try
            {
                var encodedSerialFromFile = iniSettingsAdapter.GetIniStringOrDefault("General", "updatePrefsMask", "", 
                    Path.Combine(COMMONPath, "Installs", SETTINGS_FILENAME));
                modernSerialNumber = IocContainer.ResolveObfuscationService().DecodeSerialNumber(encodedSerialFromFile);
            }
            catch
            {
            }

            if (IsValidSerialNumber(modernSerialNumber))
            {
                SerialNumber = modernSerialNumber.ToUpperInvariant();
            }
            else
            {
                // Seeded with the decoded value so that, if the legacy call throws, the second
                // validation simply rechecks that same value.
                var legacySerialNumber = modernSerialNumber;

                try
                {
                    legacySerialNumber = LegacyFuncs.GetSerialNumber();
                }
                catch
                {
                }

                SerialNumber = IsValidSerialNumber(legacySerialNumber) ? legacySerialNumber.ToUpperInvariant() : string.Empty;
            }
        }

        /// <summary>
        /// Resets ValidSerialNumber and IsCanadaInstallation before checking, so those two flags
        /// describe this argument. The learning-edition comparison ignores case while the regex
        /// checks do not, so "123456-dab12h34" fails. A null argument throws at ToUpperInvariant.
        /// </summary>
        internal bool IsValidSerialNumber(string serialNum)
        {
            ValidSerialNumber = false;
            IsCanadaInstallation = false;
            if (serialNum.ToUpperInvariant() == LEARNING_EDITION_SERIAL_NUMBER.ToUpperInvariant()) 
            {
                ValidSerialNumber = true;
                IsLearningSerialNum = true;
            }
            
            else if (Regex.IsMatch(serialNum, US_SERIAL_NUMBER_REGEX_STRING)) ValidSerialNumber = true;
            
            else if (Regex.IsMatch(serialNum, CA_SERIAL_NUMBER_REGEX_STRING)) 
            {
                ValidSerialNumber = true;
                IsCanadaInstallation = true;
            }
            return ValidSerialNumber;
        }

        internal bool PassKeyGood(string user_entered_passkey)
        {
            // Delegates entirely to the pass-key helper, passing false as its second argument.
            return passKeyValidationHelper.CanCreate(user_entered_passkey, false);
        }

        /// <summary>
        /// Following Path.Combine rules, a rooted InstallPath from the settings provider would
        /// discard COMMONPath from the result.
        /// </summary>
        internal string SettingsFile => Path.Combine(COMMONPath, SettingsProvider.InstallPath, SETTINGS_FILENAME);
    }
}

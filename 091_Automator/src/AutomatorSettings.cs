using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Automator.Utility;
using BitFactory.Logging;
using Rallato.Shared.Nondb;

namespace Automator
{
    /// <summary>
    /// Smart Image settings. Practice-wide values sit in the INI file in the Automator folder of the
    /// common path; user-scoped ones in the user's own copy of that file.
    /// </summary>
    public static partial class AutomatorSettings
    {
        public static string IniFilename => "Automator.ini";

        /// <summary>
        /// The Automator folder under the practice's common path.
        /// </summary>
        public static string AutomatorPath => Path.Combine(RegFuncs.GetCommonPath(), "Automator");

        public static string AcquisitionPresetsPath => Path.Combine(AutomatorPath, "Presets");

        /// <summary>
        /// The common path must exist; the Automator and presets folders are created under it.
        /// </summary>
        public static bool DoesAutomatorPathExist(CompositeLogger logger)
        {
            try
            {
                if (!Directory.Exists(RegFuncs.GetCommonPath()))
                {
                    return false;
                }
                Directory.CreateDirectory(AcquisitionPresetsPath);
                return true;
            }
            catch (System.Exception e)
            {
                logger.LogError(e);
                return false;
            }
        }

        /// <summary>
        /// Bounds are valid when they are not empty and lie at least partly on a screen.
        /// </summary>
        public static bool AreBoundsValid(Rectangle bounds)
        {
            return bounds.Width > 0 && bounds.Height > 0 && Screen.AllScreens.Any(s => s.WorkingArea.IntersectsWith(bounds));
        }

        /// <summary>
        /// Moves and shrinks the bounds to fit the working area of the screen they are mostly on.
        /// </summary>
        public static Rectangle AdjustBoundsToScreen(Rectangle bounds)
        {
            Rectangle area = Screen.FromRectangle(bounds).WorkingArea;
            int width = System.Math.Min(bounds.Width, area.Width);
            int height = System.Math.Min(bounds.Height, area.Height);
            int x = System.Math.Max(area.Left, System.Math.Min(bounds.X, area.Right - width));
            int y = System.Math.Max(area.Top, System.Math.Min(bounds.Y, area.Bottom - height));
            return new Rectangle(x, y, width, height);
        }

        // Per-connector bridge settings: a section named by the connector guid.
        public static string ReadBridgeId(string connectorGuid) => ReadConnectorValue(connectorGuid, "BridgeId", "GUID");
        public static void WriteBridgeId(string connectorGuid, string value) => WriteConnectorValue(connectorGuid, "BridgeId", value);
        public static bool ReadMiddleMerge(string connectorGuid) => bool.TryParse(ReadConnectorValue(connectorGuid, "MiddleMerge", "False"), out bool b) && b;
        public static void WriteMiddleMerge(string connectorGuid, bool value) => WriteConnectorValue(connectorGuid, "MiddleMerge", value.ToString());
        public static bool ReadBridgeOnly(string connectorGuid) => bool.TryParse(ReadConnectorValue(connectorGuid, "BridgeOnly", "False"), out bool b) && b;
        public static void WriteBridgeOnly(string connectorGuid, bool value) => WriteConnectorValue(connectorGuid, "BridgeOnly", value.ToString());

        [SettingSection("General")]
        [DefaultSettingValue("False")]
        public static bool AllowSampleConnector
        {
            get => (bool) ReadPropertyValue(nameof(AllowSampleConnector));
            set => WritePropertyValue(nameof(AllowSampleConnector), value);
        }

        [SettingSection("General")]
        [DefaultSettingValue("False")]
        [UserScopedSetting]
        public static bool AlwaysSelectDoNotPostCodes
        {
            get => (bool) ReadPropertyValue(nameof(AlwaysSelectDoNotPostCodes));
            set => WritePropertyValue(nameof(AlwaysSelectDoNotPostCodes), value);
        }

        [SettingSection("General")]
        [DefaultSettingValue("False")]
        [UserScopedSetting]
        public static bool AutoShowDiagnosticForAI
        {
            get => (bool) ReadPropertyValue(nameof(AutoShowDiagnosticForAI));
            set => WritePropertyValue(nameof(AutoShowDiagnosticForAI), value);
        }

        [SettingSection("General")]
        [DefaultSettingValue("False")]
        [UserScopedSetting]
        public static bool AutomaticAISubmission
        {
            get => (bool) ReadPropertyValue(nameof(AutomaticAISubmission));
            set => WritePropertyValue(nameof(AutomaticAISubmission), value);
        }

        [SettingSection("General")]
        [DefaultSettingValue("False")]
        [UserScopedSetting]
        public static bool DiagnosticAutoPin
        {
            get => (bool) ReadPropertyValue(nameof(DiagnosticAutoPin));
            set => WritePropertyValue(nameof(DiagnosticAutoPin), value);
        }

        [SettingSection("General")]
        [DefaultSettingValue("False")]
        [UserScopedSetting]
        public static bool DiagnosticOnDoubleClick
        {
            get => (bool) ReadPropertyValue(nameof(DiagnosticOnDoubleClick));
            set => WritePropertyValue(nameof(DiagnosticOnDoubleClick), value);
        }

        [SettingSection("General")]
        [DefaultSettingValue("False")]
        public static bool EnableSydatraLogging
        {
            get => (bool) ReadPropertyValue(nameof(EnableSydatraLogging));
            set => WritePropertyValue(nameof(EnableSydatraLogging), value);
        }

        [SettingSection("General")]
        [DefaultSettingValue("True")]
        public static bool SydatraRetrieveAIDiagnostics
        {
            get => (bool) ReadPropertyValue(nameof(SydatraRetrieveAIDiagnostics));
            set => WritePropertyValue(nameof(SydatraRetrieveAIDiagnostics), value);
        }

        [SettingSection("General")]
        [DefaultSettingValue("False")]
        [UserScopedSetting]
        public static bool SydatraSubmitAllAges
        {
            get => (bool) ReadPropertyValue(nameof(SydatraSubmitAllAges));
            set => WritePropertyValue(nameof(SydatraSubmitAllAges), value);
        }

        [SettingSection("General")]
        [DefaultSettingValue("True")]
        [UserScopedSetting]
        public static bool UseExternalAcquisitionDetection
        {
            get => (bool) ReadPropertyValue(nameof(UseExternalAcquisitionDetection));
            set => WritePropertyValue(nameof(UseExternalAcquisitionDetection), value);
        }

        [SettingSection("General")]
        [DefaultSettingValue("True")]
        [UserScopedSetting]
        public static bool UsePostedProcedureDetection
        {
            get => (bool) ReadPropertyValue(nameof(UsePostedProcedureDetection));
            set => WritePropertyValue(nameof(UsePostedProcedureDetection), value);
        }

        [SettingSection("General")]
        [DefaultSettingValue("0")]
        [UserScopedSetting]
        public static int DefaultFilterCategory
        {
            get => (int) ReadPropertyValue(nameof(DefaultFilterCategory));
            set => WritePropertyValue(nameof(DefaultFilterCategory), value);
        }

        [SettingSection("General")]
        [DefaultSettingValue("0")]
        public static int LicenseCheckDelay
        {
            get => (int) ReadPropertyValue(nameof(LicenseCheckDelay));
            set => WritePropertyValue(nameof(LicenseCheckDelay), value);
        }

        [SettingSection("General")]
        [DefaultSettingValue("120")]
        public static int SydatraSubmissionTimeout
        {
            get => (int) ReadPropertyValue(nameof(SydatraSubmissionTimeout));
            set => WritePropertyValue(nameof(SydatraSubmissionTimeout), value);
        }

        [SettingSection("General")]
        [DefaultSettingValue("")]
        public static string AutoUpdateUrl
        {
            get => (string) ReadPropertyValue(nameof(AutoUpdateUrl));
            set => WritePropertyValue(nameof(AutoUpdateUrl), value);
        }

        [SettingSection("General")]
        [DefaultSettingValue("")]
        public static string LicenseUrl
        {
            get => (string) ReadPropertyValue(nameof(LicenseUrl));
            set => WritePropertyValue(nameof(LicenseUrl), value);
        }

        [SettingSection("General")]
        [DefaultSettingValue("")]
        public static string SydatraEndpoint
        {
            get => (string) ReadPropertyValue(nameof(SydatraEndpoint));
            set => WritePropertyValue(nameof(SydatraEndpoint), value);
        }

        [SettingSection("General")]
        [DefaultSettingValue("")]
        public static string SydatraLaunchEndpoint
        {
            get => (string) ReadPropertyValue(nameof(SydatraLaunchEndpoint));
            set => WritePropertyValue(nameof(SydatraLaunchEndpoint), value);
        }

        [SettingSection("General")]
        [DefaultSettingValue("")]
        public static string SydatraPartnerIdentifier
        {
            get => (string) ReadPropertyValue(nameof(SydatraPartnerIdentifier));
            set => WritePropertyValue(nameof(SydatraPartnerIdentifier), value);
        }

        [SettingSection("General")]
        [DefaultSettingValue("")]
        [UserScopedSetting]
        public static string LastUpdateCheck
        {
            get => (string) ReadPropertyValue(nameof(LastUpdateCheck));
            set => WritePropertyValue(nameof(LastUpdateCheck), value);
        }

        [SettingSection("General")]
        [DefaultSettingValue("")]
        [UserScopedSetting]
        public static string DefaultFilterConnector
        {
            get => (string) ReadPropertyValue(nameof(DefaultFilterConnector));
            set => WritePropertyValue(nameof(DefaultFilterConnector), value);
        }

        [SettingSection("General")]
        [DefaultSettingValue("")]
        [UserScopedSetting]
        public static string IntraoralXrayDefaultConnector
        {
            get => (string) ReadPropertyValue(nameof(IntraoralXrayDefaultConnector));
            set => WritePropertyValue(nameof(IntraoralXrayDefaultConnector), value);
        }

        [SettingSection("General")]
        [DefaultSettingValue("")]
        [UserScopedSetting]
        public static string ExtraoralXrayDefaultConnector
        {
            get => (string) ReadPropertyValue(nameof(ExtraoralXrayDefaultConnector));
            set => WritePropertyValue(nameof(ExtraoralXrayDefaultConnector), value);
        }

        [SettingSection("General")]
        [DefaultSettingValue("")]
        [UserScopedSetting]
        public static string IntraoralColorDefaultConnector
        {
            get => (string) ReadPropertyValue(nameof(IntraoralColorDefaultConnector));
            set => WritePropertyValue(nameof(IntraoralColorDefaultConnector), value);
        }

        [SettingSection("General")]
        [DefaultSettingValue("")]
        [UserScopedSetting]
        public static string ExtraoralColorDefaultConnector
        {
            get => (string) ReadPropertyValue(nameof(ExtraoralColorDefaultConnector));
            set => WritePropertyValue(nameof(ExtraoralColorDefaultConnector), value);
        }

        [SettingSection("General")]
        [DefaultSettingValue("")]
        [UserScopedSetting]
        public static string ThreeDeeModelDefaultConnector
        {
            get => (string) ReadPropertyValue(nameof(ThreeDeeModelDefaultConnector));
            set => WritePropertyValue(nameof(ThreeDeeModelDefaultConnector), value);
        }

        [SettingSection("General")]
        [DefaultSettingValue("")]
        [UserScopedSetting]
        public static string ThreeDeeVolumeDefaultConnector
        {
            get => (string) ReadPropertyValue(nameof(ThreeDeeVolumeDefaultConnector));
            set => WritePropertyValue(nameof(ThreeDeeVolumeDefaultConnector), value);
        }

        [SettingSection("Bounds")]
        [DefaultSettingValue("0, 0, 0, 0")]
        [UserScopedSetting]
        public static Rectangle MostRecentBounds
        {
            get => (Rectangle) ReadPropertyValue(nameof(MostRecentBounds));
            set => WritePropertyValue(nameof(MostRecentBounds), value);
        }

        [SettingSection("Bounds")]
        [DefaultSettingValue("0, 0, 0, 0")]
        [UserScopedSetting]
        public static Rectangle PeekBounds
        {
            get => (Rectangle) ReadPropertyValue(nameof(PeekBounds));
            set => WritePropertyValue(nameof(PeekBounds), value);
        }

        [SettingSection("Bounds")]
        [DefaultSettingValue("0, 0, 0, 0")]
        [UserScopedSetting]
        public static Rectangle AttachmentPickerBounds
        {
            get => (Rectangle) ReadPropertyValue(nameof(AttachmentPickerBounds));
            set => WritePropertyValue(nameof(AttachmentPickerBounds), value);
        }

        [SettingSection("Bounds")]
        [DefaultSettingValue("0, 0, 0, 0")]
        [UserScopedSetting]
        public static Rectangle DiagnosticBoundsOneOne
        {
            get => (Rectangle) ReadPropertyValue(nameof(DiagnosticBoundsOneOne));
            set => WritePropertyValue(nameof(DiagnosticBoundsOneOne), value);
        }

        [SettingSection("Bounds")]
        [DefaultSettingValue("0, 0, 0, 0")]
        [UserScopedSetting]
        public static Rectangle DiagnosticBoundsTwoOne
        {
            get => (Rectangle) ReadPropertyValue(nameof(DiagnosticBoundsTwoOne));
            set => WritePropertyValue(nameof(DiagnosticBoundsTwoOne), value);
        }

        [SettingSection("Bounds")]
        [DefaultSettingValue("0, 0, 0, 0")]
        [UserScopedSetting]
        public static Rectangle DiagnosticBoundsTwoTwo
        {
            get => (Rectangle) ReadPropertyValue(nameof(DiagnosticBoundsTwoTwo));
            set => WritePropertyValue(nameof(DiagnosticBoundsTwoTwo), value);
        }

        [SettingSection("Bounds")]
        [DefaultSettingValue("0, 0, 0, 0")]
        [UserScopedSetting]
        public static Rectangle DiagnosticBoundsThreeOne
        {
            get => (Rectangle) ReadPropertyValue(nameof(DiagnosticBoundsThreeOne));
            set => WritePropertyValue(nameof(DiagnosticBoundsThreeOne), value);
        }

        [SettingSection("Bounds")]
        [DefaultSettingValue("0, 0, 0, 0")]
        [UserScopedSetting]
        public static Rectangle DiagnosticBoundsThreeTwo
        {
            get => (Rectangle) ReadPropertyValue(nameof(DiagnosticBoundsThreeTwo));
            set => WritePropertyValue(nameof(DiagnosticBoundsThreeTwo), value);
        }

        [SettingSection("Bounds")]
        [DefaultSettingValue("0, 0, 0, 0")]
        [UserScopedSetting]
        public static Rectangle DiagnosticBoundsThreeThree
        {
            get => (Rectangle) ReadPropertyValue(nameof(DiagnosticBoundsThreeThree));
            set => WritePropertyValue(nameof(DiagnosticBoundsThreeThree), value);
        }

        [SettingSection("Bounds")]
        [DefaultSettingValue("0, 0, 0, 0")]
        [UserScopedSetting]
        public static Rectangle DiagnosticBoundsFourOne
        {
            get => (Rectangle) ReadPropertyValue(nameof(DiagnosticBoundsFourOne));
            set => WritePropertyValue(nameof(DiagnosticBoundsFourOne), value);
        }

        [SettingSection("Bounds")]
        [DefaultSettingValue("0, 0, 0, 0")]
        [UserScopedSetting]
        public static Rectangle DiagnosticBoundsFourTwo
        {
            get => (Rectangle) ReadPropertyValue(nameof(DiagnosticBoundsFourTwo));
            set => WritePropertyValue(nameof(DiagnosticBoundsFourTwo), value);
        }

        [SettingSection("Bounds")]
        [DefaultSettingValue("0, 0, 0, 0")]
        [UserScopedSetting]
        public static Rectangle DiagnosticBoundsFourThree
        {
            get => (Rectangle) ReadPropertyValue(nameof(DiagnosticBoundsFourThree));
            set => WritePropertyValue(nameof(DiagnosticBoundsFourThree), value);
        }

        [SettingSection("Bounds")]
        [DefaultSettingValue("0, 0, 0, 0")]
        [UserScopedSetting]
        public static Rectangle DiagnosticBoundsFourFour
        {
            get => (Rectangle) ReadPropertyValue(nameof(DiagnosticBoundsFourFour));
            set => WritePropertyValue(nameof(DiagnosticBoundsFourFour), value);
        }

        static string ReadConnectorValue(string connectorGuid, string key, string defaultValue)
        {
            var sb = new StringBuilder(256);
            Kernel32.GetPrivateProfileString(connectorGuid, key, defaultValue, sb, (uint) sb.Capacity, Path.Combine(AutomatorPath, IniFilename));
            return sb.ToString();
        }

        static void WriteConnectorValue(string connectorGuid, string key, string value)
        {
            Kernel32.WritePrivateProfileString(connectorGuid, key, value, Path.Combine(AutomatorPath, IniFilename));
        }

        // User-scoped values go to the user's folder; the others to the rooted file in the
        // Automator folder (IniSettingsUtility keeps a rooted name as it is).
        static object ReadPropertyValue(string propertyName)
        {
            return IniSettingsUtility.ReadPropertyValue(typeof(AutomatorSettings), FileFor(propertyName), propertyName);
        }

        static void WritePropertyValue(string propertyName, object value)
        {
            IniSettingsUtility.WritePropertyValue(typeof(AutomatorSettings), FileFor(propertyName), propertyName, value);
        }

        static string FileFor(string propertyName)
        {
            bool user = typeof(AutomatorSettings).GetProperty(propertyName).GetCustomAttributes(typeof(UserScopedSettingAttribute), false).Length > 0;
            return user ? IniFilename : Path.Combine(AutomatorPath, IniFilename);
        }
    }
}

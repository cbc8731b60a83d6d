/*
 * Exposes the connector's user options as static bool properties persisted in "Sample
 * Connector.ini" through IniSettingsUtility. Each property reads and writes its value under its
 * own name and passes this class's type along. The attributes declare the section, default and
 * scope of each property: logging defaults to off, and the model and volume options default to on.
 */
namespace Automator.SampleConnector
{
    using System.Configuration;
    using Utility;

    public static class ConnectorSettings
    {
        [SettingSection("General")]
        [DefaultSettingValue("False")]
        [UserScopedSetting]
        public static bool EnableLogging
        {
            // The cast unboxes the returned object, so it must be a boxed bool; null or any other
            // type throws here.
            get => (bool) ReadPropertyValue(nameof(EnableLogging));
            set => WritePropertyValue(nameof(EnableLogging), value);
        }

        [SettingSection("General")]
        [DefaultSettingValue("True")]
        [UserScopedSetting]
        public static bool IncludeSampleModels
        {
            get => (bool) ReadPropertyValue(nameof(IncludeSampleModels));
            set => WritePropertyValue(nameof(IncludeSampleModels), value);
        }

        [SettingSection("General")]
        [DefaultSettingValue("True")]
        [UserScopedSetting]
        public static bool IncludeSampleModelDiagnostics
        {
            // Read only when IncludeSampleModels is true, since excluded models are skipped before
            // this is checked.
            get => (bool) ReadPropertyValue(nameof(IncludeSampleModelDiagnostics));
            set => WritePropertyValue(nameof(IncludeSampleModelDiagnostics), value);
        }

        [SettingSection("General")]
        [DefaultSettingValue("True")]
        [UserScopedSetting]
        public static bool IncludeSampleModelDiagnosticData
        {
            // Consulted only when IncludeSampleModelDiagnostics is true, where it chooses Ply over
            // Bitmap as the model diagnostic format.
            get => (bool) ReadPropertyValue(nameof(IncludeSampleModelDiagnosticData));
            set => WritePropertyValue(nameof(IncludeSampleModelDiagnosticData), value);
        }

        [SettingSection("General")]
        [DefaultSettingValue("True")]
        [UserScopedSetting]
        public static bool IncludeSampleVolumes
        {
            get => (bool) ReadPropertyValue(nameof(IncludeSampleVolumes));
            set => WritePropertyValue(nameof(IncludeSampleVolumes), value);
        }

        [SettingSection("General")]
        [DefaultSettingValue("True")]
        [UserScopedSetting]
        public static bool IncludeSampleVolumeDiagnostics
        {
            // Volumes honour only this flag; no separate data setting exists for them.
            get => (bool) ReadPropertyValue(nameof(IncludeSampleVolumeDiagnostics));
            set => WritePropertyValue(nameof(IncludeSampleVolumeDiagnostics), value);
        }

        private static string IniFilename => "Sample Connector.ini";

        private static object ReadPropertyValue(string propertyName)
        {
            return IniSettingsUtility.ReadPropertyValue(typeof(ConnectorSettings), IniFilename, propertyName);
        }

        private static void WritePropertyValue(string propertyName, object value)
        {
            IniSettingsUtility.WritePropertyValue(typeof(ConnectorSettings), IniFilename, propertyName, value);
        }
    }
}

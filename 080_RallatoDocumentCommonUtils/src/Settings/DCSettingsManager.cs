using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Rallato.Common.Documents;
using Rallato.Common.RecurringTasks;
using Rallato.Shared.Nondb;

namespace Rallato.Document.CommonUtils.Settings
{
    /// <summary>What to do with an acquired image over 4000 px.</summary>
    public enum EDowngrageImageResolution
    {
        Ask,
        DowngradeImage,
        KeepOriginal
    }

    /// <summary>Document Center printing settings, kept in the app settings under DocCenter as DCZoomSettings are.</summary>
    public class DCPrinterSettings
    {
        private const string PRINTER_KEY = "DefPrinter";
        private const string LAYOUT_KEY = "PageLayout";
        private const string FOOTER_KEY = "IncludeFooter";

        public string DefaultPrinterName
        {
            get => RegFuncs.GetAppSettingsString("DocCenter", PRINTER_KEY, "");
            set => RegFuncs.WriteAppSettings("DocCenter", PRINTER_KEY, value ?? "");
        }

        public EDCPrinterPageLayoutSettings PageLayoutSettings
        {
            get => (EDCPrinterPageLayoutSettings)RegFuncs.GetAppSettingsInt("DocCenter", LAYOUT_KEY, 0u);
            set => RegFuncs.WriteAppSettings("DocCenter", LAYOUT_KEY, (int)value);
        }

        public bool IncludeFooter
        {
            get => RegFuncs.GetAppSettingsBool("DocCenter", FOOTER_KEY, true);
            set => RegFuncs.WriteAppSettings("DocCenter", FOOTER_KEY, value);
        }
    }

    /// <summary>
    /// The Document Center's user settings (app settings section DocCenter), and the event that tells open windows of a change.
    /// </summary>
    public static class DCSettingsManager
    {
        private const string SECTION = "DocCenter";

        public delegate void DCSettingChanged(EDCSettingChangedItem changedItem);
        public static event DCSettingChanged DCSettingsChangedEvent;

        public static DCZoomSettings Zoom { get; } = new DCZoomSettings();
        public static DCPrinterSettings Printer { get; } = new DCPrinterSettings();

        public static void OnSettingChanged(EDCSettingChangedItem item)
        {
            DCSettingsChangedEvent?.Invoke(item);
        }

        public static Color DisplayColor_Top
        {
            get => Color.FromArgb((int)RegFuncs.GetAppSettingsInt(SECTION, "ColorTop", (uint)Color.White.ToArgb()));
            set { RegFuncs.WriteAppSettings(SECTION, "ColorTop", value.ToArgb()); OnSettingChanged(EDCSettingChangedItem.DisplayColorChanged); }
        }

        public static Color DisplayColor_Bottom
        {
            get => Color.FromArgb((int)RegFuncs.GetAppSettingsInt(SECTION, "ColorBottom", (uint)Color.LightGray.ToArgb()));
            set { RegFuncs.WriteAppSettings(SECTION, "ColorBottom", value.ToArgb()); OnSettingChanged(EDCSettingChangedItem.DisplayColorChanged); }
        }

        public static SortOrder DateSortOrder
        {
            get => (SortOrder)RegFuncs.GetAppSettingsInt(SECTION, "DateSortOrder", (uint)SortOrder.Descending);
            set { RegFuncs.WriteAppSettings(SECTION, "DateSortOrder", (int)value); OnSettingChanged(EDCSettingChangedItem.DisplaySortOrderChanged); }
        }

        public static ETreeState TreeState
        {
            get => (ETreeState)RegFuncs.GetAppSettingsInt(SECTION, "TreeState", 0u);
            set { RegFuncs.WriteAppSettings(SECTION, "TreeState", (int)value); OnSettingChanged(EDCSettingChangedItem.TreeState); }
        }

        public static EImageExportFormat ExportImageFormat
        {
            get => (EImageExportFormat)RegFuncs.GetAppSettingsInt(SECTION, "ExportImageFormat", 0u);
            set => RegFuncs.WriteAppSettings(SECTION, "ExportImageFormat", (int)value);
        }

        public static EDowngrageImageResolution DowngrageImageResolution
        {
            get => (EDowngrageImageResolution)RegFuncs.GetAppSettingsInt(SECTION, "DowngradeImage", 0u);
            set => RegFuncs.WriteAppSettings(SECTION, "DowngradeImage", (int)value);
        }

        /// <summary>The day on which the document info form shows its file diagnostics (set by support).</summary>
        public static DateTime DisplayZedFileName
        {
            get
            {
                DateTime day;
                return DateTime.TryParse(RegFuncs.GetAppSettingsString(SECTION, "DisplayZedFileName", ""), CultureInfo.InvariantCulture, DateTimeStyles.None, out day) ? day.Date : DateTime.MinValue;
            }
            set => RegFuncs.WriteAppSettings(SECTION, "DisplayZedFileName", value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
        }

        public static int AutoAttachRelativeValue
        {
            get => (int)RegFuncs.GetAppSettingsInt(SECTION, "AutoAttachValue", 0u);
            set => RegFuncs.WriteAppSettings(SECTION, "AutoAttachValue", value);
        }

        public static ERelativeDateOffset AutoAttachRelativeOffset
        {
            get => (ERelativeDateOffset)RegFuncs.GetAppSettingsInt(SECTION, "AutoAttachOffset", (uint)ERelativeDateOffset.Days);
            set => RegFuncs.WriteAppSettings(SECTION, "AutoAttachOffset", (int)value);
        }
    }
}

using System.Configuration;
using Automator.Utility;

namespace Automator
{
    /// <summary>
    /// Settings of the Smart Image attachment provider (166), kept with the other Automator settings.
    /// </summary>
    public static partial class AutomatorSettings
    {
        [SettingSection("Attachments")]
        [DefaultSettingValue("90")]
        [UserScopedSetting]
        public static int AttachmentDateRange
        {
            get => (int) ReadPropertyValue(nameof(AttachmentDateRange));
            set => WritePropertyValue(nameof(AttachmentDateRange), value);
        }

        [SettingSection("Attachments")]
        [DefaultSettingValue("False")]
        [UserScopedSetting]
        public static bool ComposeAttachedExams
        {
            get => (bool) ReadPropertyValue(nameof(ComposeAttachedExams));
            set => WritePropertyValue(nameof(ComposeAttachedExams), value);
        }

        [SettingSection("Attachments")]
        [DefaultSettingValue("False")]
        [UserScopedSetting]
        public static bool UsePreviewsInComposedExams
        {
            get => (bool) ReadPropertyValue(nameof(UsePreviewsInComposedExams));
            set => WritePropertyValue(nameof(UsePreviewsInComposedExams), value);
        }

        [SettingSection("Attachments")]
        [DefaultSettingValue("4")]
        public static int MaximumAttachmentCandidates
        {
            get => (int) ReadPropertyValue(nameof(MaximumAttachmentCandidates));
            set => WritePropertyValue(nameof(MaximumAttachmentCandidates), value);
        }
    }
}

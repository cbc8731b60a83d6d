namespace Rallato.Shared.Nondb
{
    /// <summary>The workstation's voice settings (the suite's settings, section Voice).</summary>
    public static partial class VoiceDynLoad
    {
        /// <summary>True when voice is switched on for this workstation (Voice\Enabled non-zero).</summary>
        public static bool IsVoiceRegistrySet()
        {
            return RegFuncs.GetAppSettingsBool("Voice", "Enabled", false);
        }

        /// <summary>True when teeth are spoken digit by digit (Voice\ToothDigits non-zero) rather than as whole numbers.</summary>
        public static bool UsingToothDigitRecognition()
        {
            return RegFuncs.GetAppSettingsBool("Voice", "ToothDigits", false);
        }
    }
}

namespace Rallato.Shared.Nondb
{
    /// <summary>
    /// Mends text typed or pasted into a multi-line text box: lone carriage returns and line feeds become
    /// CR LF, and text longer than the box allows is cut.
    /// </summary>
    public static class TextboxCorrection
    {
        /// <summary>The text with every line break as CR LF; changed tells whether any was not.</summary>
        public static string FixCrLf(string text, out bool changed)
        {
            changed = false;
            if (string.IsNullOrEmpty(text))
                return text ?? string.Empty;
            string fixedText = text.Replace("\r\n", "\n").Replace('\r', '\n').Replace("\n", "\r\n");
            changed = fixedText != text;
            return fixedText;
        }

        /// <summary>The text cut to maxLength characters (none when maxLength is 0 or less); truncated tells whether it was.</summary>
        public static string TruncateText(string text, int maxLength, out bool truncated)
        {
            truncated = maxLength > 0 && text != null && text.Length > maxLength;
            return truncated ? text.Substring(0, maxLength) : text;
        }
    }
}

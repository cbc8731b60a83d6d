namespace Rallato.Common.Reports
{
    /// <summary>
    /// Main Registered Report class. We set settings on the report (title, version, security, etc), let the user select those settings, then exectue the report using those settings.
    /// </summary>
    public interface IRegisteredReportTemplate : IReportTemplate
    {
        /// <summary>
        /// Preview and or Print can both be done here. When registered report on a template, we pass a List of this std template (was IList, changed for wcf legacy's sake).
        /// </summary>
        /// <param name="generationSettings">settings data stream from <see cref="GetReportSettingsString"/></param>
        /// <param name="eDataType">type of data in the data parameter</param>
        /// <param name="data">data stream, string, file, etc of source that can be passed to a report viewer (type outlined in eDataType enum)</param>
        /// <returns>boo if errors generating report</returns>
        bool GenerateReportFromSettings(byte[] generationSettings, out ERegisteredReportDataType eDataType, out object data);
    }
}

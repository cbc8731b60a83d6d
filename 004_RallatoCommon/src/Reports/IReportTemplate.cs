using System.Collections.Generic;
using System.ComponentModel;
using Rallato.Common.Security;

namespace Rallato.Common.Reports
{
    /// <summary>
    /// xxxDC = Document center, SecDll=Security Dll, also loadable for totals
    /// </summary>
    public interface IReportTemplate
    {
        /// <summary>
        /// Dialog overrides this to show for reports in UserControlDocumentCenter
        /// </summary>
        object Glyph { get; }
        /// <summary>
        /// Identifies the descriptive tags that will be be index values for this report
        /// </summary>
        IEnumerable<string> Tags { get; }
        /// <summary>
        /// Settable from config - report center category
        /// </summary>
        string Category { get; }
        /// <summary>
        /// report version
        /// </summary>
        decimal Version { get; }
        /// <summary>
        /// Permission level - security call for template accessibility, and for user rights security call within (in order to remove from list if in appropriate)
        /// </summary>
        EPermission ESecurityPermission { get; }
        /// <summary>
        /// Readable report name
        /// </summary>
        string Title { get; }
        /// <summary>
        /// Globally unique ID for storing settings in server setting tables tied to UniqueName - see Rallato.Reports/TemplateLoader.cs
        /// </summary>
        string GUID { get; }
    }
}

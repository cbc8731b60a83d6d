using System.Collections.Generic;
using Rallato.Common.Reports;
using Rallato.Common.Security;
using Report.Common.ReportBase;
using Report.ContinuingCareStatistics.Models;
using Report.ContinuingCareStatistics.Properties;
using Rallato.Persist.Core;
using Ninject.Modules;
using ReportData = Rallato.Common.Reports.ReportData;

namespace Report.ContinuingCareStatistics
{
    /// <summary>
    /// The report main class to handle initializing the report and providing found reports with 
    /// the needed information about the report.
    /// </summary>
    public class ReportMain : BaseHTMLReportMain<ContinuingCareStatisticsReport>, IStandardReportTemplate
    {
        #region Properties

        /// <summary>
        /// Search tags used to categorize the report.
        /// </summary>
        private readonly List<string> _tags = new List<string>()
        {
            "CC", "continuing care", "statistics", "scheduled", "prophy", "perio", "appointment", "month", "due", "due date"
        };

        /// <summary>
        /// Returns a list of tags to categorize the report.
        /// </summary>
        public IEnumerable<string> Tags
        {
            get { return _tags; }
        }

        /// <summary>
        /// Returns the glyph of the given report.
        /// </summary>
        public object Glyph
        {
            get { return null; }
        }

        /// <summary>
        /// The category for the report.
        /// </summary>
        public string Category
        {
            get { return "Management"; }
        }

        /// <summary>
        /// The version identification of this report.
        /// </summary>
        public decimal Version
        {
            get { return 1m; }
        }

        /// <summary>
        /// The security permission that the user account will need to have in order to run this report
        /// </summary>
        public EPermission ESecurityPermission
        {
            get { return EPermission.ReportsOpen; }
        }

        /// <summary>
        /// The title of the report.
        /// </summary>
        public override string Title
        {
            get { return Resources.Title; }
        }

        /// <summary>
        /// Returns the GUID of the report.
        /// </summary>
        public string GUID
        {
            // Fixed identifier for this report; changing it would make it appear as a different
            // report.
            get { return "4378BEF7-685E-46D9-AE4B-A4569AF8131C"; }
        }

        #endregion

        #region MEHODS

        /// <summary>
        /// Implements report generation for a given set of parameters. This allows a report to be generated outside of the GUI.
        /// </summary>
        /// <param name="generationSettings">The serialized report options</param>
        /// <param name="eDataType">The type of class storing the generated data returned by the method Examples of types are XML, JSON, classes, etc</param>
        /// <param name="data">A reference to the report data after the report has been generated</param>
        /// <returns></returns>
        public bool GenerateReportFromSettings(byte[] generationSettings, out ERegisteredReportDataType eDataType, out object data)
        {
            (eDataType, data) = GenerateReportFromSettings<ReportOptionsData>(generationSettings, new ReportModule());
            // Always reports success; failures surface from the base generation call rather than
            // through this return value.
            return true;
        }


        /// <summary>
        /// Populates the out data with the report's settings stored within a ReportData and returns true for success
        /// returns false if no report data exists
        /// </summary>
        /// <param name="data"> The report settings and basic information of this report</param>
        /// <returns></returns>
        public bool GetReportSettings(out ReportData data)
        {
            // Settings come from the filter dialog built with FilterModule and FilterView.
            data = new ReportData
            {
                Description = Title,
                Settings = GetReportSettings<ReportOptionsData>(new FilterModule(), typeof(Views.FilterView))
            };

            // Settings are null when no options were produced, for example when the dialog yields
            // nothing, and then false is returned.
            return data.Settings != null;
        }

        #endregion
    }
}

namespace Rallato.Common.Reports
{
    /// <summary>
    /// What the Report Manager (174) needs to know about a report's data type: its file extension,
    /// whether it is a PDF or landscape, the page width its HTML is laid out for, and whether it
    /// can be exported.
    /// </summary>
    public static class ReportTemplateExtensions
    {
        // A letter page at 96 pixels an inch: 8.5 inches portrait, 11 inches landscape.
        private const int PortraitWidth = 816;
        private const int LandscapeWidth = 1056;

        public static string DefaultFileExtension(this ERegisteredReportDataType type)
        {
            switch (type)
            {
                case ERegisteredReportDataType.HTMLStream:
                case ERegisteredReportDataType.HTMLFile:
                case ERegisteredReportDataType.HTMLStreamLandscape:
                case ERegisteredReportDataType.HTMLFileLandscape:
                    return "html";
                case ERegisteredReportDataType.PDFStream:
                case ERegisteredReportDataType.PDFFile:
                    return "pdf";
                case ERegisteredReportDataType.DataStream:
                case ERegisteredReportDataType.DataFile:
                    return "txt";
                case ERegisteredReportDataType.CSVStream:
                case ERegisteredReportDataType.CSVFile:
                    return "csv";
                default:
                    return "dat";
            }
        }

        public static bool IsPDF(this ERegisteredReportDataType type)
        {
            return type == ERegisteredReportDataType.PDFStream || type == ERegisteredReportDataType.PDFFile;
        }

        public static bool IsLandscape(this ERegisteredReportDataType type)
        {
            return type == ERegisteredReportDataType.HTMLStreamLandscape || type == ERegisteredReportDataType.HTMLFileLandscape;
        }

        public static int HtmlViewerWidth(this ERegisteredReportDataType type)
        {
            return type.IsLandscape() ? LandscapeWidth : PortraitWidth;
        }

        public static bool IsExportable(this ERegisteredReportDataType type)
        {
            return type != ERegisteredReportDataType.Unknown;
        }

        /// <summary>
        /// A report can be generated again once its last run has ended, well or with an error.
        /// </summary>
        public static bool IsRegeneratable(this EEnhancedReportStatus status)
        {
            return status == EEnhancedReportStatus.Generated || status == EEnhancedReportStatus.GenerationError;
        }
    }
}

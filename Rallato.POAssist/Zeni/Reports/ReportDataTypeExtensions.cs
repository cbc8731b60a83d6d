using Rallato.Common.Reports;

namespace Rallato.POAssist.Zeni.Reports
{
    public static class ReportDataTypeExtensions
    {
        /// <summary>
        /// The type that report data has once it is packed into a file: each stream type gives the
        /// file type of its group; other types stay as they are.
        /// </summary>
        public static ERegisteredReportDataType MapToFileDataType(this ERegisteredReportDataType type)
        {
            switch (type)
            {
                case ERegisteredReportDataType.HTMLStream:
                    return ERegisteredReportDataType.HTMLFile;
                case ERegisteredReportDataType.HTMLStreamLandscape:
                    return ERegisteredReportDataType.HTMLFileLandscape;
                case ERegisteredReportDataType.PDFStream:
                    return ERegisteredReportDataType.PDFFile;
                case ERegisteredReportDataType.DataStream:
                    return ERegisteredReportDataType.DataFile;
                case ERegisteredReportDataType.CSVStream:
                    return ERegisteredReportDataType.CSVFile;
                default:
                    return type;
            }
        }
    }
}

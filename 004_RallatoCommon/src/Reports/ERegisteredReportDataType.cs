namespace Rallato.Common.Reports
{
    /// <summary>
    /// Types of streaming data passed back from the RegisteredReport GenerateReportFromSetting
    /// Then handled by the consumer: document center, on desktop, etc	INTERFACE SPEC v4.docx
    /// </summary>
    public enum ERegisteredReportDataType : int
    {
        /// <summary>
        /// Values are grouped by tens per format: HTML from 1, PDF 10, data 20, CSV 30. Within a
        /// group the stream comes before the file, so new kinds should keep that layout.
        /// </summary>
        Unknown = 0, 
        HTMLStream = 1, // full data (html and associated files) as a byte stream
        HTMLFile = 2, // string path and file name of an html file in a local or accessable server location
        HTMLStreamLandscape = 3, 
        HTMLFileLandscape = 4, 
        PDFStream = 10, 
        PDFFile = 11, 
        DataStream = 20, 
        DataFile = 21, 
        CSVStream = 30, // comma delimited file stream with $ signs in place of commas where 
        CSVFile = 31
    }
}

using Rallato.Common.Documents;

namespace Rallato.Common.Reports
{
    /// <summary>
    /// Individual standardized data for third party printing
    /// </summary>
    public interface IThirdPartyPrint
    {
        /// <summary>
        /// DocumentData has to match DocumentFormat; Date and Field2 are printed as footer text.
        /// </summary>
        EDocumentFormat DocumentFormat { get; }
        object DocumentData { get; } 
        string DefaultPrinterName { get; set; }
        /// <summary>
        /// Number of copies (to be passed to dataview); if <c>default or 0</c>, it means use the default number set on the computer
        /// </summary>
        int NumberOfCopies { get; set; }
        /// <summary>
        /// Collate only matters when more than one copy is printed.
        /// </summary>
        bool Collate { get; set; }

        string Date { get; }
        string Field2 { get; }
        string Field2Value { get; }
        bool IncludeFooters { get; }
    }
}

/*
 * Contract between the formatter and the letter runner. It provides one positional string array
 * per letter template, the template folder, the preview and auto-print flags, and a by-name check
 * of which letters were selected. Each array's order must match its template's COMMENTS field
 * order.
 */
using System;

namespace RptPerioLetters
{
  public interface IFormattedData
  {
    System.String[] InsConsultantStrings
    {
      get;
    }
    System.String[] PatFileStrings
    {
      get;
    }
    System.String[] PatInitialStrings
    {
      get;
    }
    System.String[] PatProgressStrings
    {
      get;
    }
    System.String[] PatCompletionStrings
    {
      get;
    }
    System.String[] RefDentistInitialStrings
    {
      get;
    }
    System.String[] RefDentistProgressStrings
    {
      get;
    }
    System.String[] RefDentistCompletionStrings
    {
      get;
    }
    System.String PelneroDocumentPath
    {
      get;
    }
    bool PreviewReport
    {
      get;
    }
    bool PrintLettersAutomatically
    {
      get;
    }
    bool IsReportSelected(System.String ReportName);
  }
}

/*
 * Provides the report manager's data and system operations behind IReportManagerDao. Report
 * records are read, created, updated and deleted through an IReportDataManager, and registered
 * templates are cached per instance. File work such as ZENI unpacking, HTML/PDF conversion, CSV
 * previews, printing and export goes through a private temp folder. Setup must run before temp
 * files are used, because it creates that folder, marks stale in-progress reports and starts usage
 * tracking; Cleanup removes the folder and stops tracking. Many methods log an exception and
 * rethrow it, while DeleteDirectory, MoveFile and PrintData log it and swallow it, the last two
 * returning false.
 */
using Rallato.PORep.Partners;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.Common;
using System.Collections.Generic;
using System;
using System.Drawing.Printing;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Rallato.Shared.Legacy;
using Rallato.Left.Filer.Patient;
using System.Data;
using Rallato.POAssist.Zeni.Reports;
using Microsoft.Win32;
using Rallato.Common.Reports;
using Rallato.Common.Tracker;
using System.Linq;
using Brivino.Logging;
using Rallato.ReportManager.Core;
using Rallato.Common.Security;
using Rallato.ReportManager.Core.Data;
using Pelnero.Common.Main.HtmlToPdf;
using System.Web;
using Pelnero.Common.Main.PrintPdf;

namespace Rallato.ReportManager
{
  public class ReportManagerDao : IReportManagerDao
  {
    /// <summary>
    /// Shared by every database call except Update, which opens its own connection.
    /// </summary>
    private readonly IGenerationConnection _connection;
    private readonly IReportDataManager    _dataManager;
    /// <summary>
    /// Stays null until the first successful GetReportTemplates call, and is then reused for the
    /// life of the instance.
    /// </summary>
    private List<RegisteredReportTemplateRecord> _reportTemplates = null;

    /// <summary>
    /// Each instance gets its own randomly named folder path. The folder itself exists only after
    /// Setup calls CreateDirectory.
    /// </summary>
    private readonly String _tempIOPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    private readonly ILog _log = Logging.MakeLogger(typeof(ReportManagerDao));

    #region constructors
    public ReportManagerDao(IGenerationConnection con, IReportDataManager dataManager)
    {
      _connection  = con;
      _dataManager = dataManager;
    }//constructor
    /// <summary>
    /// The data manager is built on the same connection, so record access and raw SQL share one
    /// connection.
    /// </summary>
    public ReportManagerDao(IGenerationConnection con)
    {
      _connection = con;
      _dataManager = new ReportDataManager(_connection);
    }//constructor
    /// <summary>
    /// Chains through the single-connection constructor, so a new connection and a matching data
    /// manager are both created.
    /// </summary>
    public ReportManagerDao() : this (Manager.GetNewConnection())
    {
    }//constructor
    #endregion

    #region IReportManagerDao implementation

    /// <summary>
    /// Called from Setup. Because both sides are cast to date, only rows whose status date falls on
    /// an earlier calendar day change: a row stamped yesterday at 23:59 is updated at 00:01 today,
    /// while one stamped earlier today is left alone.
    /// </summary>
    public void ClearGeneratingStatus()
    {
        // update status to Failed for lingering Report which was set to In Progress before today
        string SQL = "UPDATE admin.enhancedreport SET Status=6"
             + " WHERE status=2"
             + " AND CONVERT (date,statusdate) < CONVERT (date,Current_TimeStamp())";
        _connection.ExecuteSQLNonQuery(SQL, null);
    }//ClearGeneratingStatus

    public IEnumerable<RegisteredReportTemplateRecord> GetReportTemplates()
    {
      try
      {
        // Load the available report templates registered for the machine
        // these will be matched with the enhanced report record to determine the appription template class
        // Cache the templates to avoid retrieving everytime a row is clicked
        if (_reportTemplates == null)
        {
          // If this load throws, the field stays null, so the next call tries again instead of
          // caching a failure.
          _reportTemplates = RegisteredReportTemplateRecord.LoadAvailableReports(Environment.MachineName, _connection);
        }

        return _reportTemplates;
      }
      catch (Exception ex)
      {
        _log.Error(ex.Message, ex);
        throw;
      }
    }

      public DateTime GetTheServerTime()
      {
          try
        {
            return _connection.GetServerTime();
        }
      catch (Exception ex)
      {
        _log.Error(ex.Message, ex);
        throw;
      }
    }
      
    public IEnumerable<IEnhancedReport> GetReports(bool reload)
    {
      return _dataManager.GetReports(reload);
    }

    public IEnhancedReport CreateReportRecord(ReportData data, string templateGUID)
    {
        return _dataManager.Create(data, templateGUID);
    }

    /// <summary>
    /// Uses a fresh connection per call, disposed by the using block, with a data manager that
    /// lives only for this call, instead of _connection and _dataManager.
    /// </summary>
    public bool Update(IEnhancedReport report)
    {
        try
        {
        using(Connection con = (Connection)Manager.GetNewConnection())
        {
            var dataManager = new ReportDataManager(con);
            return dataManager.Update(report);
        }
      }
      catch(Exception ex)
      {
        _log.Error(ex.Message, ex);
        throw;
      }
    }

    public bool CreateZeniFileAndUpdateReportRecord(IEnhancedReport report, Object data, ERegisteredReportDataType dataType)
    {
      try
      {
        // The type is set on the caller's object before the update, so the stored record describes
        // the payload; the object keeps the new type even if the update throws.
        report.ReportDataType = dataType;

        return _dataManager.Update(report, data);
      }
      catch (Exception ex)
      {
        _log.Error(ex.Message, ex);
        throw;
      }
    }

    public IRegisteredReportTemplate GetReportTemplateInstance(RegisteredReportTemplateRecord reportTemplate)
    {
      try
      {
        return reportTemplate.GetReportTemplateInstance();
      }
      catch (Exception ex)
      {
        _log.Error(ex.Message, ex);
        throw;
      }
    }

    public Boolean CheckPasswordRights(EPermission eSecurityPermission)
    {
      try
      {
        return Password.CheckRights(eSecurityPermission);
      }
      catch (Exception ex)
      {
        _log.Error(ex.Message, ex);
        throw;
      }
    }

      public bool DoesUserHaveRight(EPermission eSecurityPermission)
      {
          try
          {
              // Checks the right for the currently logged-in user's id.
              return Password.DoesUserHaveRight(Password.GetLoggedUserId(), eSecurityPermission);
          }
          catch (Exception ex)
          {
              _log.Error(ex.Message, ex);
              throw;
          }
      }

    public bool DeleteReports(List<IEnhancedReport> selectedReports)
    {
      return _dataManager.Delete(selectedReports);
    }

    private void CreateDirectory()
    {
        try
        {
            Directory.CreateDirectory(_tempIOPath);
      }
        catch (Exception ex)
        {
            _log.Error(ex.Message, ex);
            throw;
        }
    }

    /// <summary>
    /// Only top-level files are deleted before the folder. A non-recursive Directory.Delete throws
    /// if anything else remains, and that error is logged rather than rethrown, so the folder
    /// stays.
    /// </summary>
    public void DeleteDirectory()
    {
      if (_tempIOPath != null && Directory.Exists(_tempIOPath))
      {

        try
        {
          foreach (string file in Directory.GetFiles(_tempIOPath))
          {
            File.Delete(file);
          }
          Directory.Delete(_tempIOPath);
        }
        catch (Exception ex)
        {
          Console.WriteLine("[E]Error unable to delete temp file " + ex.Message);
          _log.Error(ex.Message, ex);
        }
      }
    }

    public bool UnpackZeni(String reportGuid, Int32 reportId, String fileName)
    {
      try
      {
        // Each call builds a ZENI manager for the report GUID; this overload writes to a file,
        // while the next returns the bytes through the out parameter.
        return new ReportZENIManager(reportGuid).UnpackToFile(reportId, fileName);
      }
      catch (Exception ex)
      {
        _log.Error(ex.Message, ex);
        throw;
      }
    }

    public bool UnpackZeni(String reportGuid, Int32 reportId, out byte[] stream)
    {
      try
      {
        return new ReportZENIManager(reportGuid).UnpackToStream(reportId, out stream);
      }
      catch (Exception ex)
      {
        _log.Error(ex.Message, ex);
        throw;
      }
    }


    /// <summary>
    /// Use the windows SaveFileDialog to allow the user to rename the export filename
    /// </summary>
    public string GetExportFileName(ERegisteredReportDataType eType)
    {
        // The dialog starts with the PDF extension. CSV and data types replace it with their own
        // extension and a filter matching "*." plus that extension. A cancelled dialog returns
        // null.
        System.Windows.Forms.SaveFileDialog dlg = new System.Windows.Forms.SaveFileDialog();
        dlg.Title = "Export To File";
        dlg.CheckPathExists = true;
        dlg.DefaultExt = ReportTemplateExtensions.DefaultFileExtension(ERegisteredReportDataType.PDFFile);
        dlg.ValidateNames = true;
        if (eType == ERegisteredReportDataType.CSVFile || eType == ERegisteredReportDataType.DataFile)
        {
            dlg.DefaultExt = ReportTemplateExtensions.DefaultFileExtension(eType);
            dlg.Filter = "Comma Separated Values File(" + dlg.DefaultExt + ")|*." + dlg.DefaultExt;
        }
        else
        {
            dlg.Filter = "PDF File((pdf)|*.pdf";
        }
        if (dlg.ShowDialog() == DialogResult.OK)
        {
            return dlg.FileName;
        }
        return null;
    }

    /// <summary>
    /// Overwrites an Exported File and moves its Temp File back to its Dir
    /// </summary>
    public bool MoveFile(string tempFileName, string fileName)
    {
      try
      {
        // File.Delete does not throw for an absent target file, so this also works for a first
        // export. Any failure leaves the method returning false.
        File.Delete(fileName);
        File.Move(tempFileName, fileName);
      }
      catch (Exception ex)
      {
        Console.WriteLine("Unable to write file : " + ex.Message);
        _log.Error(ex.Message, ex);
        return false;
      }
      return true;
    }

    public bool ConvertHTML2PDF(string tempFileName, string fileName, ERegisteredReportDataType eReportType)
    {
        try
        {
            // Orientation and HTML viewer width both come from the report type, so the landscape
            // HTML type renders differently from plain HTML.
            bool isLandscape = eReportType.IsLandscape();
            int viewerWidth = eReportType.HtmlViewerWidth();

            return ConvertHtmlToPdfWithEvoPdf.ConvertHtmlToPdf(tempFileName, fileName, isLandscape, viewerWidth); 
        }
        catch (Exception ex)
        {
            _log.Error(ex.Message, ex);
            throw;
        }
    }

    /// <summary>
    /// A method which converts a CSV file into a HTML file.
    /// </summary>
    /// <param name="fileName">filepath where the file is saved. </param>
    /// <returns> A string containing the HTML contents of the Csv. Returns an exception in event of an error.</returns>
    public string ConvertCSV2HTML(string fileName)
    {
        try
        {
            string[] lines = File.ReadAllLines(fileName);
            StringBuilder csvContent = new StringBuilder(5000);
            csvContent.Append("<html><head></head><body>" +
                "<h2><center>CSV Contents</center></h2><table>");
            int count = 0;
            foreach (string line in File.ReadAllLines(fileName))
            {
                if (count++ % 2 == 1)
                {
                    csvContent.Append("<tr bgcolor=\"AliceBlue\"><td>" +
                    new string(HttpUtility.HtmlEncode(line).Select(c => c).ToArray()) + "</td></tr>");
                }
                else
                {
                    csvContent.Append("<tr><td>" + new string(HttpUtility.HtmlEncode(line).Select(c => c).ToArray()) + "</td></tr>");
                }
            }
            csvContent.Append("</table></body></html>");
            return csvContent.ToString();
        }
        catch (Exception ex)
        {
            _log.Error(ex.Message, ex);
            throw;
        }
    }

    /// <summary>
    /// Gets the Printer Settings
    /// </summary>
    /// <param name="printerSettings">Out parameter that stores the printer settings</param>
    /// <returns>Returns true if the user confirmed the print dialog, otherwise false.</returns>
    public bool GetPrinterSettings(out PrinterSettings printerSettings)
    {
        PrintDialog pDialog = new PrintDialog();
        DialogResult result = pDialog.ShowDialog();
        // The settings are returned even when the dialog is cancelled; callers must check the
        // returned flag.
        printerSettings = pDialog.PrinterSettings;
        return (result == DialogResult.OK);
    }

    /// <summary>
    /// Print the Specified report.
    /// </summary>
    public bool PrintData(Byte[] data, ERegisteredReportDataType eReportType, string description, PrinterSettings printerSettings)
    {
        try
        {
            switch (eReportType)
            {
                // HTML-like data is decoded as UTF-8, rendered to a PDF at a fixed temp name and
                // then printed. Each such print overwrites that file, and the temp folder must
                // already exist from Setup.
                case ERegisteredReportDataType.HTMLFile:
                case ERegisteredReportDataType.HTMLFileLandscape:
                case ERegisteredReportDataType.DataFile:
                    string htmlString = System.Text.Encoding.UTF8.GetString(data);
                    string sTmpFile = GetTempFileName(401, ERegisteredReportDataType.PDFFile);
                    bool isLandscape = eReportType.IsLandscape();
                    int viewerWidth = eReportType.HtmlViewerWidth();
                    bool createPDFSuccess = ConvertHtmlToPdfWithEvoPdf.ConvertHtmlToPdf2(htmlString, sTmpFile, isLandscape, viewerWidth);
                    if (createPDFSuccess)
                    {
                        PrintPdfWithEvoPdfPrint.PrintPDF(sTmpFile, description, printerSettings);
                        return true;
                    }             
                    return false;
                case ERegisteredReportDataType.PDFFile:
                    // PDF bytes go straight to the printer with no temp file; any type not listed
                    // returns false.
                    PrintPdfWithEvoPdfPrint.PrintPDF(data, description, printerSettings);
                    break;
                default:
                    return false;
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine("[E]Unable to print report " + description + " : " + ex.Message);
            _log.Error(ex.Message, ex);
            return false;
        }
        return true;
    }

    private string GetTempFileName(Int32 reportId, ERegisteredReportDataType eDataType)
    {
        // For report id 12 and a type whose extension is "pdf", this gives the temp folder path
        // plus "12.pdf".
        return Path.Combine(_tempIOPath, reportId.ToString()) + "." + eDataType.DefaultFileExtension();
    }

    public string GetTempFileName(IEnhancedReport report)
    {
      return GetTempFileName(report.Id, report.ReportDataType);
    }

    #endregion

   
    #region setup SYSTEM CALLS
    public void Setup()
    {
      CreateDirectory();
      // Order matters: the temp folder is created first, stale report statuses are cleared next,
      // and tracking starts last.
      ClearGeneratingStatus();

      Tracker.Start("Pelnero Reports", LegacyFuncs.GetSerialNumber());
    }

    public void Cleanup()
    {
      // Removes the temp folder before tracking stops; folder errors are logged inside
      // DeleteDirectory and do not prevent StopTracking.
      DeleteDirectory();
      Tracker.StopTracking();
    }

    public void TrackReport(string title, string description)
    {
      Tracker.TrackEvent(title, description);
    }
    #endregion
  }
}

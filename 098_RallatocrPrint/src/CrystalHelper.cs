using System;
using System.Data;
using System.Drawing.Printing;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.Windows.Forms;

namespace Rallato.crPrint
{
  public class crReport
  {
    private DataSet m_reportDataset;
    private CrystalDecisions.CrystalReports.Engine.ReportClass m_crystalReport;
    private string m_reportName;

    public crReport()
    {
      m_reportDataset = null;
      m_crystalReport = null;
      m_reportName = string.Empty;
    }

    /// <summary>
    /// The data source is bound here, so the report must be non-null before this call.
    /// </summary>
    public void Populate(DataSet reportDataset, CrystalDecisions.CrystalReports.Engine.ReportClass crystalReport, string reportName)
    {
      m_reportDataset = reportDataset;
      m_crystalReport = crystalReport;
      m_reportName = reportName;
      this.m_crystalReport.SetDataSource(m_reportDataset);
    }

    public void ClearMemory()
    {
      m_reportDataset = null;
      m_crystalReport = null;
    }

    public DataSet ReportDataset
    {
      get
      {
        return m_reportDataset;
      }
    }

    public CrystalDecisions.CrystalReports.Engine.ReportClass CrystalReport
    {
      get
      {
        return m_crystalReport;
      }
      set
      {
        m_crystalReport = value;
      }
    }

    public string ReportName
    {
      get
      {
        return m_reportName;
      }
      set
      {
        m_reportName = value;
      }
    }
  }

  // This interface class will allow the main containing application to keep track of
  // all the various print previews without contanting with PrintPreviewDlg directly.
  // Example:  If this is a multi page report and this criteria changes, all the reports
  // need to be regenerated.  Have the app regenerate all the reports in a crReport
  // array and call ResetReports so the preview dialog can handle the updates.  Also,
  // the preview dialog can have many children (created by crPrintLib), so keeping
  // track of the current print preview dialog is essential.
  // The app can call the shared functions (and have the static variable only existing
  // in this class if CR_Runner is the only outside access point) in this class to keep track
  // of only one print preview dialog.  All children print previews that can be kept 
  // track of by the app should be kept track of by the main print preview dialog, and
  // the main dialog will decide whether to bring the children to top when bringing
  // the parent to top.
  public class CR_Runner
  {
    /// <summary>
    /// A single preview dialog is shared across the process. Every static method works on this one
    /// instance until ResetDialog clears it.
    /// </summary>
    static PrintPreviewDlg m_printPreviewDlg;
    public CR_Runner()
    {
    }

    // Call this either before calling GetPrintPreviewDlg or if you would like to use
    // a new preview dialog, otherwise the Get function will just send the dialog to top.
    public static void ResetDialog()
    {
      try
      {
        if (m_printPreviewDlg != null)
        {
          // If the internal report exists, close it out gracefully before removing it.
          if (m_printPreviewDlg.InternalReport != null)
          {
            m_printPreviewDlg.InternalReport.Close();
            m_printPreviewDlg.InternalReport = null;
            m_printPreviewDlg.ClearMemory();
          }
        }
        // The reference is always dropped, even when no report was attached, so the next Get
        // creates a fresh dialog.
        m_printPreviewDlg = null;
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message,
          "Reset Dialog",
          MessageBoxButtons.OK,
          MessageBoxIcon.Hand);
      }
    }

    // If the dialog is new (ResetDialog has been called), create a new dialog and fill it with the first report,
    // else just populate the existing report and bring the dialog to top, etc.  This function should be used
    // when there is only one report to be displayed.
    public static PrintPreviewDlg GetPrintPreviewDlg(DataSet reportDataset, ReportClass crystalReport)
    {
      try
      {
        // When the dialog already exists it is reused: the old report is closed and the new report
        // is bound to it.
        if (m_printPreviewDlg == null)
        {
          // Create dialog as it doesn't exist.
          m_printPreviewDlg = new PrintPreviewDlg(reportDataset, crystalReport);
        }
        else
        {
          // Create a new dialog if the current dialog is not already set to this report
          // and the old report has a reference to the dialog.  This will prevent creating
          // recursive dialogs.
          // Remove any reference the old report may have had.
          if (m_printPreviewDlg.InternalReport != null)
          {
            m_printPreviewDlg.InternalReport.Close();
            m_printPreviewDlg.InternalReport = null;
          }
          // Memory is cleared whether or not an old report existed, unlike the array overload,
          // which clears it only when one did.
          m_printPreviewDlg.ClearMemory();
          crystalReport.SetDataSource(reportDataset);
          m_printPreviewDlg.InternalReport = crystalReport;
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message,
          "Get Preview Dlg",
          MessageBoxButtons.OK,
          MessageBoxIcon.Hand);
      }

      return m_printPreviewDlg;
    }

    public static void ShowReportsComboBox(bool showComboBox)
    {
      if (m_printPreviewDlg != null)
        m_printPreviewDlg.ShowReportsComboBox(showComboBox);
    }    

    // If the dialog is new (ResetDialog has been called), create a new dialog and fill it with the first report,
    // else just populate the existing report and bring the dialog to top, etc.  This function should be used
    // when there any number of reports to be displayed.
    public static PrintPreviewDlg GetPrintPreviewDlg(crReport[] crReportArray)
    {
      try
      {
        if (m_printPreviewDlg == null)
        {
          m_printPreviewDlg = new PrintPreviewDlg(crReportArray);
        }
        else
        {
          // Create a new dialog if the current dialog is not already set to this report
          // and the old report has a reference to the dialog.  This will prevent creating
          // recursive dialogs.
          // Remove any reference the old report may have had.
          if (m_printPreviewDlg.InternalReport != null)
          {
            m_printPreviewDlg.InternalReport.Close();
            m_printPreviewDlg.InternalReport = null;
            m_printPreviewDlg.ClearMemory();
          }

          // The first entry becomes the shown report. The whole array is passed on only when there
          // is more than one. An empty array throws here, the exception is reported, and the old
          // dialog is returned.
          CrystalDecisions.CrystalReports.Engine.ReportClass currentCrReport = crReportArray[0].CrystalReport;
          currentCrReport.SetDataSource((DataSet)crReportArray[0].ReportDataset);
          m_printPreviewDlg.InternalReport = currentCrReport;
          if (crReportArray.Length > 1)
            m_printPreviewDlg.ResetReports(crReportArray, true);
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message,
          "Get print Preview",
          MessageBoxButtons.OK,
          MessageBoxIcon.Hand);
      }

      return m_printPreviewDlg;
    }
  }
}

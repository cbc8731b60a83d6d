/*
 * Runs the perio letters report through the staged report interface. Input is accepted if it
 * implements IPerioLetters and passes unchanged through gathering. Formatting wraps it in a
 * DataFormatter, a ReportRunner becomes the destination, and sending runs every selected letter.
 * Each Get method hands back what the previous stage stored in a field, so the stages rely on
 * being called in pipeline order. Failures are written to the console and returned as false or
 * Error instead of being thrown.
 */
using System;
using System.Windows.Forms;

using Rallato.ReportBase;
using Rallato.Common.Reports.Perio;

namespace RptPerioLetters
{
  public class PerioLetters : IBaseReport
  {
    private Object m_exeData;
    private Object m_gatheredData;
    private ReportRunner m_peroReportRunner;
    private DataFormatter m_dataFormatter;

    public PerioLetters() 
    {
      m_exeData = null;
      m_dataFormatter = null;
    }

    #region IBaseReport Members

    public bool VerifyExeData(object exeData)
    {
      bool verificationResult = false;

      try
      {
        m_exeData = exeData;
        // The type is matched by interface name only. A null argument throws here and is caught,
        // giving false. The argument is stored in m_exeData even when verification fails.
        if( exeData.GetType().GetInterface("IPerioLetters") == null)
        {
          Console.WriteLine("Invalid data for Pero Letters report");
        }
        else
        {
          verificationResult = true;
        }
      }
      catch(Exception ex)
      {
        Console.WriteLine(ex.Message);
      }

      return verificationResult;
    }

    public object GetDataForTheDialog()
    {
      // There is no dialog: this stage supplies no input data, and RunDialog always reports OK.
      return null;
    }

    public DialogResult RunDialog(object data)
    {
      return System.Windows.Forms.DialogResult.OK;
    }

    public object GetDataForGathering()
    {
      return m_exeData;
    }

    public EReportStatus GatherReportData(object data)
    {
      EReportStatus retVal = EReportStatus.DataGathered;

      // No gathering work is done; the input is stored as it is and always reported as gathered.
      m_gatheredData = data;

      return retVal;
    }

    public object GetDataForFormatting()
    {
      return m_gatheredData;
    }

    public EReportStatus FormatData(object data)
    {
      EReportStatus retVal = EReportStatus.Error;

      try
      {
        // An object of the wrong type fails this cast and gives Error. A null argument passes the
        // cast, so the formatter wraps null and the status is still DataFormated.
        m_dataFormatter = new DataFormatter((IPerioLetters)data);
        retVal = EReportStatus.DataFormated;
      }
      catch(Exception ex)
      {
        Console.WriteLine(ex.Message);
      }

      return retVal;
    }

    public object GetFormattedData()
    {
      return m_dataFormatter;
    }

    public EReportStatus SetupDataDestinationObject(object data)
    {
      EReportStatus retVal = EReportStatus.Error;

      try
      {
        m_peroReportRunner = new ReportRunner((IFormattedData)data);
        retVal = EReportStatus.DestinationObjectCreated;
      }
      catch(Exception ex)
      {
        Console.WriteLine(ex.Message);
      }

      return retVal;
    }

    public object GetDataDestinationObject()
    {
      return m_peroReportRunner;
    }

    public EReportStatus SendReportToDestination(object data, object destinationObject)
    {
      EReportStatus retVal = EReportStatus.Error;

      try
      {
        ReportRunner reportRunner = ((ReportRunner)destinationObject);
        IFormattedData formattedData = ((IFormattedData)data);

        retVal = ProcessReports(formattedData, reportRunner);
      }
      catch(Exception ex)
      {
        Console.WriteLine(ex.Message);
      }

      return retVal;
    }

    private EReportStatus ProcessReports(IFormattedData formattedData, ReportRunner runner)
    {
      EReportStatus retVal = EReportStatus.Error;

      try
      {
        // Letters run one after another in this fixed order, each in its own Word instance. An
        // exception in one letter stops the rest, and the method returns Error.
        if (formattedData.IsReportSelected("Insurance Consultant"))
        {
          runner.RunInsuranceConsultant();
        }

        if (formattedData.IsReportSelected("Patient File"))
        {
          runner.RunPatientFile();
        }

        if (formattedData.IsReportSelected("Patient Initial"))
        {
          runner.RunPatientInitial();
        }

        if (formattedData.IsReportSelected("Patient Progress"))
        {
          runner.RunPatientProgress();
        }

        if (formattedData.IsReportSelected("Patient Completion"))
        {
          runner.RunPatientCompletion();
        }

        if (formattedData.IsReportSelected("Referring Dentist Initial"))
        {
          runner.RunReferringDentistInitial();
        }

        if (formattedData.IsReportSelected("Referring Dentist Progress"))
        {
          runner.RunReferringDentistProgress();
        }

        if (formattedData.IsReportSelected("Referring Dentist Completion"))
        {
          runner.RunReferringDentistCompletion();
        }

        // The status depends only on the preview flag, not on whether any letter was selected or
        // printed.
        if (formattedData.PreviewReport)
        {
          retVal = EReportStatus.ReportPreviewed;
        }
        else
        {
          retVal = EReportStatus.ReportPrinted;
        }
      }
      catch(Exception ex)
      {
        Console.WriteLine(ex.Message);
      }

      return retVal;
    }

    #endregion
  }
}

/*
 * Runs the multi-code and appointment-reason replacement dialogs, offering a retry while either
 * reports pending replacements, then shows the collected log. Both dialogs write to one shared log
 * source. An exception ends the loop after a region-specific error message, and the method returns
 * true whenever it completes.
 */
using System;
using System.Windows.Forms;
using Rallato.Common;
using Rallato.Office.API.Properties;
using Rallato.Shared;
using Rallato.Shared.Forms;

namespace Rallato.Office.API.ProcedureCodes
{
  public class ProcedureCodesUpdateController
  {
    public static bool UpdateRemovedProcedureCodes(IntPtr hWnd)
    {
      var logBoxSource = new LogBoxSource();
      while (true)
      {
        try
        {
          // A false result from either dialog is treated as replacements still pending.
          var multiCodesReplacementAvailable = !MultiCodeProcedureCodeReplacementDialog.Launch(hWnd, logBoxSource.AsLogger());
          var apptReasonCodesReplacementAvailable = !ApptReasonProcedureCodeReplacementDialog.Launch(hWnd, logBoxSource.AsLogger());
          if ((multiCodesReplacementAvailable || apptReasonCodesReplacementAvailable) &&
              MessageBox.Show(Resources.CDTUpdateLockedMessage + Environment.NewLine +
                              Resources.CDTUpdateRetryQuestion,
                Resources.MessageBoxCaption,
                MessageBoxButtons.RetryCancel,
                MessageBoxIcon.Warning) == DialogResult.Retry)
          {
            // Retry re-runs both dialogs, each reloading its data; cancelling, or having nothing
            // pending, reaches the break below.
            continue;
          }
        }
        catch (Exception ex)
        {
          string exMessage = BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.Canada ? Resources.CDTUpdateExceptionCanada : Resources.CDTUpdateExceptionUS;
          MessageBox.Show(
            exMessage + Environment.NewLine + Environment.NewLine + "Details:" + Environment.NewLine + ex.Message,
            Resources.MessageBoxCaption,
            MessageBoxButtons.OK,
            MessageBoxIcon.Error);
        }
        break;
      }
      // The log is shown only if the dialogs wrote at least one entry.
      if (logBoxSource.Count() > 0)
      {
        ShowADACDTDLog(hWnd, logBoxSource);
      }
      return true;
    }

    private static void ShowADACDTDLog(IntPtr hWnd, LogBoxSource logBoxSource)
    {
      var cdtYear = OptionsProvider.Default.GetOptionValue(OptionKey.ProcCodeVersion, "");
      // Only the first four characters of the version option go into the help text.
      if (cdtYear.Length > 4) cdtYear = cdtYear.Substring(0, 4);
      
      var logBoxCaption = RegionSpecificStringGetter.GetADACDTLabel() + " Log";
      var logBoxHelpText = RegionSpecificStringGetter.GetADACDTLabel() + " " + cdtYear + " Update Complete";

      LogBox.Show(logBoxSource, hWnd, logBoxCaption, logBoxHelpText);
    }
  }
}

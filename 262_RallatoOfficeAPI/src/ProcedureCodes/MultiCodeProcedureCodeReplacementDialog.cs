/*
 * Finds stored multi-codes that contain at least one deprecated procedure code and, if there are
 * any, opens a replacement dialog for them, owned by the given parent window. The handle overload
 * wraps the raw handle and delegates to the IWin32Window overload.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Rallato.Common;
using Rallato.Common.Helpers;
using Rallato.Office.API.ProcedureCodes.Data;
using Rallato.Office.API.ProcedureCodes.Models;
using Rallato.Office.API.ProcedureCodes.Presenters;
using Rallato.Office.API.ProcedureCodes.Views;
using Rallato.Shared;

namespace Rallato.Office.API.ProcedureCodes
{
  public static class MultiCodeProcedureCodeReplacementDialog
  {
    public static bool Launch(IntPtr parentHandle, ISimpleLogger logger)
    {
      // A NativeWindow attached to the raw handle gives the form an IWin32Window owner.
      var window = new NativeWindow();
      window.AssignHandle(parentHandle);
      return Launch(window, logger);
    }

    public static bool Launch(IWin32Window parent, ISimpleLogger logger)
    {
      string cdtYear = OptionsProvider.Default.GetOptionValue(OptionKey.ProcCodeVersion, string.Empty);
      var view = new MultiCodeProcedureCodeReplacementForm
      {
        CDTYear = StringHelpers.ProcCodeYear(cdtYear),
      };

      // The unit of work used for loading is also handed to the presenter below.
      var unitOfWork = new ProcedureCodesUnitOfWork();
      var deprecatedMultiCodes = unitOfWork.MultiCodes
        .LoadAll()
        .Where(mc => mc.Any(code => code.IsDeprecated))
        .ToList();

      // With no deprecated multi-codes the view is never shown and the result is true, which the
      // update controller reads as nothing left to replace.
      if (!deprecatedMultiCodes.Any())
        return true;
      var presenter = new MultiCodeProcedureCodeReplacementPresenter(view, unitOfWork, logger, deprecatedMultiCodes);
      return presenter.Launch(true, parent);
    }
  }
}

/*
 * Shows the form for replacing deprecated procedure codes on appointment reasons, with either a
 * raw window handle or an IWin32Window as parent, and skips the form when nothing needs replacing.
 */
using System;
using Rallato.Common;
using Rallato.Common.Helpers;
using Rallato.Office.API.ProcedureCodes.Data;
using Rallato.Office.API.ProcedureCodes.Models;
using Rallato.Office.API.ProcedureCodes.Presenters;
using Rallato.Office.API.ProcedureCodes.Views;
using Rallato.Shared;
using System.Linq;
using System.Windows.Forms;

namespace Rallato.Office.API.ProcedureCodes
{
    public static class ApptReasonProcedureCodeReplacementDialog
    {
        public static bool Launch(IntPtr parentHandle, ISimpleLogger logger)
        {
            // Wraps the raw handle so it can act as the dialog's owner window.
            var parentWindow = new NativeWindow();
            parentWindow.AssignHandle(parentHandle);
            return Launch(parentWindow, logger);
        }

        public static bool Launch(IWin32Window parent, ISimpleLogger logger)
        {
            var defaultCdtVerion = OptionsProvider.Default.GetOptionValue(OptionKey.ProcCodeVersion, string.Empty);
            var form = new ApptReasonProcedureCodeReplacementForm
            {
                CDTYear = StringHelpers.ProcCodeYear(defaultCdtVerion)
            };

            var unitOfWork = new ProcedureCodesUnitOfWork();
            // Keeps only reasons that have a code and whose code is deprecated; the
            // null-conditional also drops null reasons.
            var apptReasons = unitOfWork.ApptReasons.LoadAll().Where(r => r?.Code != null && r.Code.IsDeprecated);
            if (!apptReasons.Any())
            {
                // With no deprecated codes there is nothing to replace, so this returns success
                // without showing the form.
                return true;
            }

            var presenter = new ApptReasonProcedureCodeReplacementPresenter(form, unitOfWork, logger, apptReasons);
            return presenter.Launch(true, parent);
        }
    }
}

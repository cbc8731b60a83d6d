/*
 * Opens the appointment reason editor: it reads the configured procedure code version option,
 * derives a year from it for the view, and passes the view, a unit of work and the replacer to a
 * presenter whose Launch result is returned.
 */
using Rallato.Common;
using Rallato.Office.API.ProcedureCodes.Data;
using Rallato.Office.API.ProcedureCodes.Presenters;
using Rallato.Office.API.ProcedureCodes.Views;
using System.Windows.Forms;

namespace Rallato.Office.API.ProcedureCodes
{
    public static class ApptReasonEditDialog
    {
        public static bool Show(IWin32Window parent, IProcedureCodesUnitOfWork unitOfWork, IApptReasonProcedureCodeReplacer replacer)
        {
            var defaultCdtVerion = OptionsProvider.Default.GetOptionValue(OptionKey.ProcCodeVersion, string.Empty);
            var view = new ApptReasonEditView
            {
                CdtYear = Common.Helpers.StringHelpers.ProcCodeYear(defaultCdtVerion)
            };

            var presenter = new ApptReasonEditPresenter(view, unitOfWork, replacer);

            return presenter.Launch(true, parent);
        }

        /// <summary>
        /// Creates a new unit of work and then delegates to the three-argument Show.
        /// </summary>
        public static bool Show(IWin32Window parent, IApptReasonProcedureCodeReplacer replacer)
        {
            var unitOfWork = new ProcedureCodesUnitOfWork();

            return Show(parent, unitOfWork, replacer);
        }
    }
}

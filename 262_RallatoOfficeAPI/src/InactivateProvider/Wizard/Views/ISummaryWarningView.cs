/*
 * Wizard page that shows a settable block of warning text.
 */
namespace Rallato.Office.API.InactivateProvider.Wizard.Views
{
    using Rallato.Common.MVPCore;

    public interface ISummaryWarningView : IWizardPageView
    {
        string WarningText { get; set; }
    }
}

/*
 * Wizard steps, each with a matching page view on the wizard; Replace has value 0 and Commit 6.
 */
namespace Rallato.Office.API.InactivateProvider.Wizard.Views
{
    using Rallato.Common.MVPCore;

    public enum InactivateProviderStep
    {
        Replace,
        ReplacePracticeContacts,
        ProviderBalanceCheck,        
        AllocateBalances,
        SummaryInactivate,
        SummaryWarning,
        Commit
    }
}

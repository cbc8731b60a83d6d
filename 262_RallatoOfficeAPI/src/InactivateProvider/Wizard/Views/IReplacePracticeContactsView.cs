/*
 * Wizard page for choosing who replaces the provider as administrative contact and HIPAA officer.
 * It holds the candidate lists, the chosen staff and whether each role should be updated, plus a
 * CanNext flag and an event that requests its validation.
 */
namespace Rallato.Office.API.InactivateProvider.Wizard.Views
{
    using System.Collections.Generic;
    using Rallato.Common.MVPCore;
    using Rallato.Office.API.InactivateProvider.Models;

    public interface IReplacePracticeContactsView : IWizardPageView
    {
        event ViewActionRequestEventHandler ValidateCanNextRequest;

        Provider Provider { get; set; }
        IEnumerable<Staff> PossibleReplacementsForAdminContact { get; set; }
        IEnumerable<Staff> PossibleReplacementsForHipaaOfficer { get; set; }
        Staff ReplacementAdministrativeContact { get; set; }
        Staff ReplacementHipaaOfficer { get; set; }
        bool ShouldUpdateAdministrativeContact { get; set; }
        bool ShouldUpdateHipaaOfficer { get; set; }
        bool CanNext { get; set; }
    }
}

using System.Linq;
using Rallato.Common.MVPCore;
using Rallato.Office.API.InactivateProvider.Models;
using Rallato.Office.API.InactivateProvider.Wizard.ViewModels;
using Rallato.Office.API.InactivateProvider.Wizard.Views;

namespace Rallato.Office.API.InactivateProvider.Wizard.Presenters
{
    /// <summary>
    /// The Replacement wizard page.
    /// </summary>
    internal class ReplacePracticeContactsPresenter : WizardPagePresenter<IReplacePracticeContactsView>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReplacePracticeContactsPresenter"/> class.
        /// </summary>
        /// <param name="view">The wizard page view.</param>
        public ReplacePracticeContactsPresenter(IReplacePracticeContactsView view) : base(view)
        {
        }

        /// <summary>
        /// Gets the inactivate provider context.
        /// </summary>
        protected IInactivateProviderContext Context { get; set; }

        #region Overrides of InteractiveObject

        public override void OnInteractionStart()
        {
            base.OnInteractionStart();
            // Paired with the unsubscribe in OnInteractionFinished so the view does not keep this
            // presenter alive through the handler.
            View.ValidateCanNextRequest += OnProviderStaffComboBoxSelectionChangeCommitted;
        }

        public override void OnInteractionFinished(System.Windows.Forms.DialogResult dialogResult)
        {
            base.OnInteractionFinished(dialogResult);
            View.ValidateCanNextRequest -= OnProviderStaffComboBoxSelectionChangeCommitted;
        }

        #endregion

        /// <summary>
        /// Method called when navigating to this wizard page.
        /// </summary>
        /// <param name="dataContext">The wizard context for this presenter.</param>
        public override void OnNavigatedTo(object dataContext)
        {
            base.OnNavigatedTo(dataContext);

            Context = dataContext as IInactivateProviderContext;

            SetupView();
            // Must follow SetupView, since it reads the Should* flags and replacements SetupView
            // sets.
            UpdateCanNext();
        }

        /// <summary>
        /// Method called when navigating away from this wizard page.
        /// </summary>
        /// <param name="dataContext">The wizard context for this presenter.</param>
        public override void OnNavigatedFrom(object dataContext)
        {
            base.OnNavigatedFrom(dataContext);
            if (Context != null)
            {
                // Copied from the view even when the page did not require a change; a null means
                // no replacement was chosen.
                Context.ReplacementAdministrativeContact = View.ReplacementAdministrativeContact;
                Context.ReplacementHipaaOfficer = View.ReplacementHipaaOfficer;
            }
        }

        /// <summary>
        /// Method called to setup view before displaying
        /// </summary>
        protected virtual void SetupView()
        {
            View.ShouldUpdateAdministrativeContact = Context.IsProviderTheAdministrativeContact;
            View.ShouldUpdateHipaaOfficer = Context.IsProviderTheHipaaOfficer;

            // Both roles draw from the same candidate list.
            View.PossibleReplacementsForAdminContact = Context.PossibleReplacementsForPracticeContact;
            View.PossibleReplacementsForHipaaOfficer = Context.PossibleReplacementsForPracticeContact;

            View.Provider = Context.Provider;

            // Earlier choices are restored first so returning to the page keeps them.
            View.ReplacementHipaaOfficer = Context.ReplacementHipaaOfficer;
            View.ReplacementAdministrativeContact = Context.ReplacementAdministrativeContact;

            // Set replacement provider as replacement administrative contact and replacement HIPAA officer if appropriate
            if (!string.IsNullOrWhiteSpace(Context.ReplacementProvider.Phone))
            {
                // The replacement provider is offered by default only when it has a phone, and
                // only for a role this provider holds that has no replacement yet.
                if (Context.IsProviderTheAdministrativeContact && Context.ReplacementAdministrativeContact == null)
                {
                    View.ReplacementAdministrativeContact = Context.ReplacementProvider;
                }
                if (Context.IsProviderTheHipaaOfficer && Context.ReplacementHipaaOfficer == null)
                {
                    View.ReplacementHipaaOfficer = Context.ReplacementProvider;
                }
            }
        }

        /// <summary>
        /// Method called to update what can be done from this view.
        /// </summary>
        protected virtual void UpdateCanNext()
        {
            // A role that needs no update never blocks Next.
            bool replacementAdminChosen = View.ShouldUpdateAdministrativeContact ? (View.ReplacementAdministrativeContact != null) : true;
            bool replacementHIPPAChosen = View.ShouldUpdateHipaaOfficer ? (View.ReplacementHipaaOfficer != null) : true;

            View.CanNext = replacementAdminChosen && replacementHIPPAChosen;
        }

        /// <summary>
        /// Updates can next when the provider staff combo box selection is changed.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void OnProviderStaffComboBoxSelectionChangeCommitted(object sender, Rallato.Common.MVPCore.ViewActionRequestEventArgs e)
        {
            UpdateCanNext();
        }
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Rallato.Common.MVPCore;
using Rallato.Office.API.InactivateProvider.Models;
using Rallato.Office.API.InactivateProvider.Wizard.ViewModels;

namespace Rallato.Office.API.InactivateProvider.Wizard.Presenters
{
    /// <summary>
    /// The Replacement wizard page.
    /// </summary>
    public class ReplaceProviderPresenter : WizardPagePresenter<IWizardPageView>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReplaceProviderPresenter"/> class.
        /// </summary>
        /// <param name="view">The wizard page view.</param>
        public ReplaceProviderPresenter(IWizardPageView view)
            : base(view)
        {
            // Created once in the constructor, so the view model outlives visits; SetupView
            // refreshes its contents each time.
            ViewModel = new InactivateProviderReplaceViewModel(this);
            View.DataContext = ViewModel;
        }

        /// <summary>
        /// Gets or sets the view model for this wizard page.
        /// </summary>
        protected virtual InactivateProviderReplaceViewModel ViewModel { get; private set; }

        /// <summary>
        /// Gets the inactivate provider context.
        /// </summary>
        protected virtual IInactivateProviderContext Context { get; set; }

        /// <summary>
        /// Method called when navigating to this wizard page.
        /// </summary>
        /// <param name="dataContext">The wizard context for this presenter.</param>
        public override void OnNavigatedTo(object dataContext)
        {
            base.OnNavigatedTo(dataContext);

            Context = dataContext as IInactivateProviderContext;
            SetupView();
        }

        /// <summary>
        /// Method called when navigating away from this wizard page.
        /// </summary>
        /// <param name="dataContext">The the data context for this view.</param>
        public override void OnNavigatedFrom(object dataContext)
        {
            base.OnNavigatedFrom(dataContext);
            if (Context != null && ViewModel != null)
            {
                Context.ReplacementProvider = ViewModel.ReplacementProvider;
            }
        }

        /// <summary>
        /// Determines whether this wizard page is ready to go to next page. Called when next button is pressed.
        /// </summary>
        /// <returns>Whether this wizard page is ready to go to next page.</returns>
        public bool CanNext()
        {
            // Next is allowed only once a replacement provider is selected.
            return ViewModel?.ReplacementProvider != null;
        }

        /// <summary>
        /// Prepares the view before navigating to it.
        /// </summary>
        protected virtual void SetupView()
        {
            if (Context == null || ViewModel == null)
            {
                return;
            }

            ViewModel.ReplacementProviders = new BindingList<Provider>(GetReplacementProviders());
            ViewModel.Provider = Context.Provider;
            // A replacement chosen earlier is restored when the user comes back to the page.
            ViewModel.ReplacementProvider = Context.ReplacementProvider;
            ViewModel.CanNext = ViewModel.ReplacementProvider != null;
        }

        /// <summary>
        /// Gets list of providers suitable to become replacement Provider.
        /// </summary>
        /// <returns>List of not inactivated by providers, sorted by ID.</returns>
        protected virtual List<Provider> GetReplacementProviders()
        {
            // A primary provider may only be replaced by another active primary provider;
            // otherwise any active provider other than itself qualifies.
            if (Context.Provider.IsPrimary)
            {
                return Context.Providers
                  .Where(p => !p.Equals(Context.Provider) && !p.IsInactive && p.IsPrimary)
                  .OrderBy(p => p.Id)
                  .ToList();
            }

            return Context.Providers
                          .Where(p => !p.Equals(Context.Provider) && !p.IsInactive)
                          .OrderBy(p => p.Id)
                          .ToList();
        }
    }
}

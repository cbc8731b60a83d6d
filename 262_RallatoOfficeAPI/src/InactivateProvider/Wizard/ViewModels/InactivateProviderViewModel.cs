/*
 * Holds all the bindable state of the provider-inactivation wizard. This covers the provider being
 * inactivated, the chosen replacement provider and staff, and the option flags. It also holds
 * progress and status, the error and timeout flags, the navigation-button flags, a log of action
 * messages, and the commands that start or retry the work. Every settable property is assigned
 * through the inherited Set helper, and the summary view relies on the resulting PropertyChanged
 * notifications. Providers and ActionMassages are created once and only their contents change.
 * ReplacementProviders can be replaced as a whole.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using Rallato.Common.MVPCore;
using Rallato.Common.MVPCore.Commands;
using Rallato.Office.API.InactivateProvider.Models;

namespace Rallato.Office.API.InactivateProvider.Wizard.ViewModels
{
    public class InactivateProviderViewModel : NotifyPropertyChangedBase
    {
        private Provider _provider;
        private Provider _replacementProvider;
        private Staff _replacementAdministrativeContact;
        private Staff _replacementHipaaOfficer;
        private BindingList<Provider> _replacementProviders;
        private readonly BindingList<Provider> _providers;
        private readonly ObservableCollection<string> _actionMessages;
        private bool _canNext;
        private bool _canCancel;
        private bool _canClose;
        private bool _shouldUpdateAdministrativeContact;
        private bool _shouldUpdateHipaaOfficer;
        private string _statusText;
        private int _inactivationProgressPercent;
        private int _numberOfPatientsWithBalances;
        private bool _shouldTransferBalances;
        private bool _shouldUpdatePostDatedCheques;
        private bool _isErrorState;
        private bool _isTimeoutWarningState;
        private bool _isTimeoutState;

        /// <summary>
        /// Creating the collections here means Providers, ActionMassages and ReplacementProviders
        /// are never null after construction. The context constructor runs this one first.
        /// </summary>
        public InactivateProviderViewModel()
        {
            _providers = new BindingList<Provider>();
            _replacementProviders = new BindingList<Provider>();
            _actionMessages = new ObservableCollection<string>();
        }

        /// <summary>
        /// Seeds the wizard from the context. The update flags start true exactly when the provider
        /// currently holds the administrative-contact or HIPAA-officer role.
        /// </summary>
        public InactivateProviderViewModel(IInactivateProviderContext context) : this()
        {
            Provider = context.Provider;
            ReplacementProvider = context.ReplacementProvider;
            ReplacementAdministrativeContact = context.ReplacementAdministrativeContact;
            ReplacementHipaaOfficer = context.ReplacementHipaaOfficer;
            ShouldUpdateAdministrativeContact = context.IsProviderTheAdministrativeContact;
            ShouldUpdateHipaaOfficer = context.IsProviderTheHipaaOfficer;
            ShouldTransferBalances = context.ShouldTransferBalances;
            ShouldUpdatePostDatedCheques = context.ShouldUpdatePostDatedCheques;
        }

        /// <summary>
        /// The navigation flags are virtual so a step can compute them. The summary view binds
        /// CanCancel and CanClose to the Visible property of the wizard's Cancel and Close buttons.
        /// </summary>
        public virtual bool CanNext
        {
            get { return _canNext; }
            set { Set(ref _canNext, value); }
        }

        public virtual bool CanCancel
        {
            get { return _canCancel; }
            set { Set(ref _canCancel, value); }
        }

        public virtual bool CanClose
        {
            get { return _canClose; }
            set { Set(ref _canClose, value); }
        }

        public bool ShouldTransferBalances
        {
            get { return _shouldTransferBalances; }
            set { Set(ref _shouldTransferBalances, value); }
        }

        public virtual bool ShouldUpdateAdministrativeContact
        {
            get { return _shouldUpdateAdministrativeContact; }
            set { Set(ref _shouldUpdateAdministrativeContact, value); }
        }

        public virtual bool ShouldUpdateHipaaOfficer
        {
            get { return _shouldUpdateHipaaOfficer; }
            set { Set(ref _shouldUpdateHipaaOfficer, value); }
        }

        /// <summary>
        /// The summary view binds this one-way (DataSourceUpdateMode.Never) to its status label.
        /// </summary>
        public string StatusText
        {
            get { return _statusText; }
            set { Set(ref _statusText, value); }
        }

        /// <summary>
        /// Bound to the summary view's progress bar, which keeps the default 0 to 100 range, so the
        /// value should stay within it. While it is 0 the bar is drawn as a marquee.
        /// </summary>
        public int InactivationProgressPercent
        {
            get { return _inactivationProgressPercent; }
            set { Set(ref _inactivationProgressPercent, value); }
        }

        public int NumberOfPatientsWithBalances
        {
            get { return _numberOfPatientsWithBalances; }
            set { Set(ref _numberOfPatientsWithBalances, value); }
        }

        public virtual Provider Provider
        {
            get { return _provider; }
            set { Set(ref _provider, value); }
        }

        public virtual Provider ReplacementProvider
        {
            get { return _replacementProvider; }
            set { Set(ref _replacementProvider, value); }
        }

        public virtual Staff ReplacementAdministrativeContact
        {
            get { return _replacementAdministrativeContact; }
            set { Set(ref _replacementAdministrativeContact, value); }
        }

        public virtual Staff ReplacementHipaaOfficer
        {
            get { return _replacementHipaaOfficer; }
            set { Set(ref _replacementHipaaOfficer, value); }
        }

        /// <summary>
        /// Read-only, so bound lists keep the same instance and only the items change.
        /// </summary>
        public virtual BindingList<Provider> Providers { get { return _providers; } }

        public virtual BindingList<Provider> ReplacementProviders
        {
            get { return _replacementProviders; }
            set { Set(ref _replacementProviders, value); }
        }

        /// <summary>
        /// The summary view appends each added string as a log line, skips strings already shown,
        /// and clears the log on a Reset.
        /// </summary>
        public virtual ObservableCollection< string> ActionMassages { get { return _actionMessages; } }

        public virtual bool ShouldUpdatePostDatedCheques
        {
            get { return _shouldUpdatePostDatedCheques; }
            set { Set(ref _shouldUpdatePostDatedCheques, value); }
        }

        /// <summary>
        /// When true, the summary view draws the status text and later log lines in red and stops
        /// bulleting new lines.
        /// </summary>
        public bool IsErrorState 
        {
            get { return _isErrorState; }
            set { Set(ref _isErrorState, value); }
        }

        /// <summary>
        /// When true, the summary view shows the timeout warning label with its error icon and
        /// switches the progress bar to marquee.
        /// </summary>
        public bool IsTimeoutWarningState
        {
            get { return _isTimeoutWarningState; }
            set { Set(ref _isTimeoutWarningState, value); }
        }

        /// <summary>
        /// Only a change to true triggers the summary view's retry-or-cancel prompt.
        /// </summary>
        public bool IsTimeoutState
        {
            get { return _isTimeoutState; }
            set { Set(ref _isTimeoutState, value); }
        }

        /// <summary>
        /// Supplied from outside. The summary view invokes InactivateCommand when it loads and
        /// RetryCommand when the user chooses Retry after a timeout.
        /// </summary>
        public ICommand InactivateCommand { get; set; }
        public ICommand RetryCommand { get; set; }
    }
}

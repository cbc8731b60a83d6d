using System;
using System.Linq;
using System.Threading.Tasks;
using Rallato.Common.MVPCore;
using Rallato.Common.MVPCore.Commands;
using Rallato.Office.API.InactivateProvider.Data;
using Rallato.Office.API.InactivateProvider.Wizard.ViewModels;
using Rallato.Office.API.InactivateProvider.Wizard.Views;
using Rallato.Persist.Core;

namespace Rallato.Office.API.InactivateProvider.Wizard.Presenters
{
    /// <summary>
    /// The summary wizard page presenter.
    /// </summary>
    public class SummaryInactivatePresenter : WizardPagePresenter<IWizardPageView>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SummaryInactivatePresenter"/> class.
        /// </summary>
        /// <param name="view">The wizard page view.</param>
        public SummaryInactivatePresenter(IWizardPageView view)
            : base(view)
        {
            // Cancel is available and Close is not until the run finishes or fails.
            ViewModel = new InactivateProviderViewModel()
            {
                CanCancel = true,
                CanClose = false,
                InactivateCommand = new DelegateCommand(BeginInactivation),
                RetryCommand = new DelegateCommand(RetryInactivation)
            };
            view.DataContext = ViewModel;
        }

        /// <summary>
        /// Gets the view model for this presenters view.
        /// </summary>
        protected InactivateProviderViewModel ViewModel { get; set; }

        /// <summary>
        /// Gets the inactivation context.
        /// </summary>
        protected IInactivateProviderContext Context { get; set; }

        /// <summary>
        /// Method called when navigating to the wizard page.
        /// </summary>
        /// <param name="dataContext">The inactivate provider context.</param>
        public override void OnNavigatedTo(object dataContext)
        {
            base.OnNavigatedTo(dataContext);
            Context = dataContext as IInactivateProviderContext;
        }

        /// <summary>
        /// Method called when navigating away from the wizard page.
        /// </summary>
        /// <param name="dataContext">The inactivate provider context.</param>
        public override void OnNavigatedFrom(object dataContext)
        {
            base.OnNavigatedFrom(dataContext);
            // Events from a run still in progress stop reaching this page once the user leaves it.
            UnsubscribeInactivator();
        }

        /// <summary>
        /// Method called when the inactivator logs a new message.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        protected virtual void OnInactivatorLogNewMessageLogged(object sender, LogUpdatedEventArgs e)
        {
            // Inactivator events may come from a background thread, so view model updates are
            // marshalled through the view.
            View.SafeInvoke(() =>
            {
                ViewModel.ActionMassages.Add(e.LogEntry);
                return null;
            });
        }

        /// <summary>
        /// Method called when the inactivator logs a new status.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        protected virtual void OnInactivatorNewStatusLogged(object sender, LogUpdatedEventArgs e)
        {
            View.SafeInvoke(() =>
            {
                ViewModel.StatusText = e.LogEntry;
                return null;
            });
        }

        /// <summary>
        /// Method called when the inactivator logs an exception.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        protected virtual void OnInactivatorExceptionLogged(object sender, LogUpdatedEventArgs e)
        {
            View.SafeInvoke(() =>
            {
                // The log is cleared so the exception message stands alone.
                ViewModel.ActionMassages.Clear();
                ViewModel.ActionMassages.Add(e.LogEntry);
                return null;
            });
        }

        /// <summary>
        /// Method called when the inactivator executes an inactivation step.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        protected virtual void OnInactiovationActionExecuted(object sender, ProgressChangedEventArgs e)
        {
            View.SafeInvoke(() =>
            {
                // 100u times the index is divided as a double and rounded: step 1 of 3 gives 33,
                // step 2 gives 67.
                ViewModel.InactivationProgressPercent = (int)Math.Round(100u * e.CurrentActionIndex / (double)e.ActionsTotal);
                return null;
            });
        }

        /// <summary>
        /// Prepares the view model when the inactivation has finished.
        /// </summary>
        protected virtual void OnInactivationFinished()
        {
            ViewModel.IsErrorState = false;
            ViewModel.IsTimeoutWarningState = false;
            ViewModel.IsTimeoutState = false;
            ViewModel.CanCancel = false;
            ViewModel.CanClose = true;
        }

        /// <summary>
        /// Method called when the inactivator switches to a new step.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void OnStepChanged(object sender, EventArgs e)
        {
            View.SafeInvoke(() =>
            {
                // A new step clears any soft timeout warning from the previous one.
                ViewModel.IsTimeoutWarningState = false;
                return null;
            });
        }

        /// <summary>
        /// Method called when <see cref="IProviderInactivator"/> timeouts.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void OnSoftTimeout(object sender, EventArgs e)
        {
            View.SafeInvoke(() =>
            {
                ViewModel.IsTimeoutWarningState = true;
                return null;
            });
        }

        /// <summary>
        /// Method called when <see cref="IProviderInactivator"/> timeouts.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void OnHardTimeout(object sender, EventArgs e)
        {
            View.SafeInvoke(() =>
            {
                // After a hard timeout no further inactivator events reach the page.
                UnsubscribeInactivator();

                ViewModel.IsTimeoutState = true;
                return null;
            });
        }

        /// <summary>
        /// Method that invokes the actual inactivation.
        /// </summary>
        protected virtual async void BeginInactivation()
        {
            // async void: exceptions are handled inside, since no caller awaits this method.
            if (Context == null || Context.Inactivator == null) return;

            try
            {
                UnsubscribeInactivator();
                SubscribeInactivator();
                // ConfigureAwait(true) resumes on the UI thread, so the view model is set directly
                // afterwards.
                await Context.Inactivator.InactivateAsync().ConfigureAwait(true);

                OnInactivationFinished();
            }
            catch (Exception ex)
            {
                // Cancellation is not shown as an error, because the user asked for it.
                if (!(ex is OperationCanceledException))
                {
                    OnInactivationError();
                }
            }
        }

        /// <summary>
        /// Method to prepare the view model on an inactivation error.
        /// </summary>
        protected virtual void OnInactivationError()
        {
            ViewModel.IsErrorState = true;
            ViewModel.CanCancel = false;
            ViewModel.CanClose = true;

            // Cancels the failed run before the failure status and message are logged.
            Context.Inactivator.CancelInactivation();

            Context.Inactivator.Logger.LogStatus(string.Format(Properties.Resources.ExceptionStatus, Context.Inactivator.CurrentStepNameAware?.StepName));
            Context.Inactivator.Logger.LogException(string.Format(Properties.Resources.ExceptionMessage, Context.Provider.Id));
        }

        /// <summary>
        /// Method to subscribe to inactivator events.
        /// </summary>
        protected virtual void SubscribeInactivator()
        {
            Context.Inactivator.Logger.NewMessageLogged += OnInactivatorLogNewMessageLogged;
            Context.Inactivator.Logger.NewStatusLogged += OnInactivatorNewStatusLogged;
            Context.Inactivator.Logger.ExceptionMessageLogged += OnInactivatorExceptionLogged;
            Context.Inactivator.ProgressChanged += OnInactiovationActionExecuted;
            Context.Inactivator.SoftTimeout += OnSoftTimeout;
            Context.Inactivator.HardTimeout += OnHardTimeout;
            Context.Inactivator.StepChanged += OnStepChanged;
        }

        /// <summary>
        /// Method to unsubscribe from inactivator events.
        /// </summary>
        protected virtual void UnsubscribeInactivator()
        {
            if (Context == null)
            {
                return;
            }

            Context.Inactivator.Logger.NewMessageLogged -= OnInactivatorLogNewMessageLogged;
            Context.Inactivator.Logger.NewStatusLogged -= OnInactivatorNewStatusLogged;
            Context.Inactivator.Logger.ExceptionMessageLogged -= OnInactivatorExceptionLogged;
            Context.Inactivator.ProgressChanged -= OnInactiovationActionExecuted;
            Context.Inactivator.SoftTimeout -= OnSoftTimeout;
            Context.Inactivator.HardTimeout -= OnHardTimeout;
            Context.Inactivator.StepChanged -= OnStepChanged;
        }

        /// <summary>
        /// Method to retry the inactivation.
        /// </summary>
        protected virtual void RetryInactivation()
        {
            ResetViewModel();
            // A retry uses a new unit of work on a new connection rather than the one in use when
            // the run failed.
            Context.Inactivator.UnitOfWork = new InactivateProviderUnitOfWork(Manager.GetNewConnection());
            BeginInactivation();
        }

        /// <summary>
        /// Resets the view model for the inactivate provider.
        /// </summary>
        private void ResetViewModel()
        {
            ViewModel.CanCancel = true;
            ViewModel.CanClose = false;
            ViewModel.IsErrorState = false;
            ViewModel.IsTimeoutWarningState = false;
            ViewModel.IsTimeoutState = false;
            ViewModel.ActionMassages.Clear();
            ViewModel.StatusText = string.Empty;
            ViewModel.InactivationProgressPercent = 0;
        }
    }
}

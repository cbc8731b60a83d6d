/*
 * Hosts the provider-inactivation wizard as a form and lets a listener of ShowStepRequest decide
 * which pages stay. The constructor builds the designer controls and then maps each
 * InactivateProviderStep to its page. When the form's control is created at run time,
 * InitializeSteps asks about each step and removes the declined pages. If the summary-warning step
 * is approved, it alone is kept. The first remaining page, in the order the designer added the
 * pages, then receives the form's DataContext and becomes current.
 */
using Rallato.Common.MVPCore;
using Rallato.Common.MVPCore.Forms;
using Rallato.Controls.Core.Panels.Wizard;
using Rallato.Office.API.Properties;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Rallato.Office.API.InactivateProvider.Wizard.Views
{
    public partial class InactivateProviderWizardView : FormView, IInactivateProviderWizardView
    {
        protected event ViewActionRequestEventHandler<InactivateProviderStep> ShowStepRequest;
        /// <summary>
        /// Subscribers to the interface event are stored in the protected event, so StepRequest
        /// reaches them.
        /// </summary>
        event ViewActionRequestEventHandler<InactivateProviderStep> IInactivateProviderWizardView.ShowStepRequest
        {
            add { ShowStepRequest += value; }
            remove { ShowStepRequest -= value; }
        }

        /// <summary>
        /// Filled by RegisterSteps; Dictionary.Add throws if a step is registered twice.
        /// </summary>
        private readonly Dictionary<InactivateProviderStep, WizardPage> _steps = new Dictionary<InactivateProviderStep, WizardPage>();

        public ISummaryWarningView SummaryWarningView => _inactivateProviderSummaryWarningView;
        public IWizardPageView SummaryInactivateView => _inactivateProviderSummaryInactivateView;
        public IWizardPageView CommitView => _inactivateProviderCommitView;
        public IWizardPageView ReplaceView => _inactivateProviderReplaceView;
        public IWizardPageView ProviderBalanceCheckView => _providerBalanceCheckView;
        public IWizardPageView AllocateBalancesView => _allocateBalancesView;
        public IReplacePracticeContactsView ReplacePracticeContactsView => _inactivateProviderReplacePracticeContactsView;

        public string Header
        {
            // Returns the whole label text, including the resource prefix, not only the value last
            // set.
            get { return _titleLabel.Text; }
            set
            {
                // Clearing first keeps repeated sets from stacking prefixes; only the appended
                // value is highlighted.
                _titleLabel.Clear();
                _titleLabel.AppendText(Resources.InactivateProviderWizardHeader);
                _titleLabel.AppendText(value);

                _titleLabel.Highlight(value);
            }
        }

        /// <summary>
        /// Displays a cancel confirmation message
        /// </summary>
        public bool ShowConfirmationMessage(string provider)
        {
            // True only when the user picks Yes; the provider is placed into the resource message
            // format.
            return MessageBox.Show(this, string.Format(Resources.InactivateProviderWizardCancelConfirmationMessage, provider), Resources.InactivateProviderWizardTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        public InactivateProviderWizardView()
        {
            InitializeComponent();

            // Must follow InitializeComponent, since the page fields are assigned there.
            RegisterSteps();

            IgnoreCancelDialogResultOnCanFinish = true;

            Text = Resources.InactivateProviderWizardTitle;

            KeyPreview = true;
        }

        /// <summary>
        /// Initializes the wizard steps at run time
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            // Skipped at design time, so the designer keeps all pages and no step requests are
            // raised.
            if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
            {
                InitializeSteps();
            }
        }

        /// <summary>
        /// Close the wizard if the escape key is pressed
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Escape with no modifier keys closes the form directly; returning true stops the base
            // class from handling the key further.
            if (Control.ModifierKeys == Keys.None && (keyData == Keys.Escape))
            {
                Close();
                return true;
            }

            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Adds the steps to the dictionary
        /// </summary>
        private void RegisterSteps()
        {
            _steps.Add(InactivateProviderStep.Replace, _replacementPage);
            _steps.Add(InactivateProviderStep.ReplacePracticeContacts, _replacementForPracticeContactsPage);
            _steps.Add(InactivateProviderStep.ProviderBalanceCheck, _providerBalanceCheckPage);
            _steps.Add(InactivateProviderStep.AllocateBalances, _allocateBalancesPage);
            _steps.Add(InactivateProviderStep.SummaryWarning, _summaryWarningPage);
            _steps.Add(InactivateProviderStep.SummaryInactivate, _summaryInactivatePage);
            _steps.Add(InactivateProviderStep.Commit, _commitPage);
        }

        private void InitializeSteps()
        {
            if (StepRequest(InactivateProviderStep.SummaryWarning))
            {
                // An approved warning replaces the whole flow, so every other page is dropped
                // without asking about it.
                var pages = _steps.Where(k => k.Key != InactivateProviderStep.SummaryWarning).Select(k => k.Value);

                foreach (var page in pages)
                {
                    _wizardControl.Pages.Remove(page);
                }
            }
            else
            {
                // Asks about each step, SummaryWarning included a second time, and removes each
                // declined page. Example: if Replace is declined and ReplacePracticeContacts
                // approved, Practice Contacts becomes the first page.
                foreach (var step in _steps)
                {
                    if (!StepRequest(step.Key))
                    {
                        _wizardControl.Pages.Remove(step.Value);
                    }
                }
            }

            // Pages keep the designer's order, not the dictionary's, when choosing the first one.
            var current = _wizardControl.Pages.FirstOrDefault();
            current.DataContext = DataContext;
            _wizardControl.CurrentPage = current;
        }

        /// <summary>
        /// Raise the ShowStepRequest event
        /// </summary>
        private bool StepRequest(InactivateProviderStep step)
        {
            var eventArguments = new ViewActionRequestEventArgs<InactivateProviderStep>(step);
            ShowStepRequest?.Invoke(this, eventArguments);
            // The result is whatever CanProceed the handlers left on the shared arguments.
            return eventArguments.CanProceed;
        }
    }
}

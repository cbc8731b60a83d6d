/*
 * Hosts the patient archive wizard as a dialog with five pages, each given its step view at
 * construction and mapped by step in a dictionary. When the form's control is created at run time,
 * it raises ShowStepRequest once per step and keeps only the pages whose request comes back with
 * CanProceed set. It then hands Context to the first kept page as its DataContext and shows that
 * page. Context and any ShowStepRequest handlers therefore need to be in place before the control
 * is created.
 */
using Pelnero.Family.Properties;
using Rallato.Common.MVPCore;
using Rallato.Common.MVPCore.Forms;
using Rallato.Controls.Core.Panels;
using Rallato.Controls.Core.Panels.Wizard;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Pelnero.Family.Views.PatientArchive
{
    public class PatientArchiveWizardView : FormView, IPatientArchiveWizardView
    {
        /// <summary>
        /// InitializeSteps adds pages in the order this dictionary enumerates, which is filled by
        /// RegisterSteps, so the designer's page list does not set the run-time order.
        /// </summary>
        private readonly Dictionary<PatientArchiveStep, WizardPage> _steps;

        private IContainer components;
        private Button _cancelButton;
        private WizardControl _wizardControl;
        private Button _nextButton;
        private Button _backButton;
        private TableLayoutPanel _mainTableLayoutPanel;
        private Panel _bottomPanel;
        private Button _archiveButton;
        private Label _bottomSeparator;
        private WizardPage _commitPage;
        private WizardPage _insuranceCheckPage;
        private Label _titleLabel;
        private Label _topSeparator;
        private WizardPage _providerBalancePage;
        private WizardPage _offsettingAdjustmentsPage;
        private WizardPage _settingsPage;

        /// <summary>
        /// InitializeComponent must run first, because the other two methods use the page fields
        /// that it creates.
        /// </summary>
        public PatientArchiveWizardView()
        {
            _steps = new Dictionary<PatientArchiveStep, WizardPage>();
            InitializeComponent();
            InitializeStepContent();
            RegisterSteps();
        }

        #region Protected Events

        protected event ViewActionRequestEventHandler<PatientArchiveStep> ShowStepRequest;

        /// <summary>
        /// Handlers attached through the interface land on the protected event, so StepRequest
        /// reaches them.
        /// </summary>
        event ViewActionRequestEventHandler<PatientArchiveStep>  IPatientArchiveWizardView.ShowStepRequest
        {
            add { ShowStepRequest += value; }
            remove { ShowStepRequest -= value; }
        }

        #endregion Protected Events

        #region Public Properties

        /// <summary>
        /// If the page is null, ?. gives null, and if the content is not this view type, as gives
        /// null; the indexer itself succeeds because the constructor registers all five steps.
        /// </summary>
        public IPatientArchiveCommitView CommitView
        {
            get { return _steps[PatientArchiveStep.Commit]?.Content as IPatientArchiveCommitView; }
        }

        public IPatientArchiveInsuranceCheckView InsuranceCheckView
        {
            get { return _steps[PatientArchiveStep.CheckInsurance]?.Content as IPatientArchiveInsuranceCheckView; }
        }

        public IPatientArchiveProviderBalanceView ProviderBalanceCheckView
        {
            get { return _steps[PatientArchiveStep.ProviderBalanceCheck]?.Content as IPatientArchiveProviderBalanceView; }
        }

        public IPatientArchiveOffsettingAdjustmentsView OffsetingAdjustmentsView
        {
            get { return _steps[PatientArchiveStep.OffsetingAdjustments]?.Content as IPatientArchiveOffsettingAdjustmentsView; }
        }

        public IPatientArchiveAllocateBalancesSettingsView AllocateBalancesSettingsView
        {
            get { return _steps[PatientArchiveStep.AllocateBalancesSettings]?.Content as IPatientArchiveAllocateBalancesSettingsView; }
        }

        /// <summary>
        /// The setter puts value only into the header label through the format resource and sets
        /// the window text to a fixed resource title, so the getter returns that fixed title rather
        /// than the value that was set.
        /// </summary>
        public string Title
        {
            get { return Text; }
            set
            {
                _titleLabel.Text = string.Format(Resources.PatientArchiveWizardTitleFormat, value);      
                Text = Resources.PatientArchiveWizardTitle;
            }
        }

        /// <summary>
        /// InitializeSteps passes this to the first visible page as its DataContext.
        /// </summary>
        public object Context { get; set; }

        #endregion Public Properties

        #region Methods

        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            // In the designer, no steps are requested and the designer's page list stays as is.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
                return;

            InitializeSteps();
        }

        private void RegisterSteps()
        {
            _steps.Add(PatientArchiveStep.CheckInsurance, _insuranceCheckPage);
            _steps.Add(PatientArchiveStep.ProviderBalanceCheck, _providerBalancePage);
            _steps.Add(PatientArchiveStep.AllocateBalancesSettings, _settingsPage);
            _steps.Add(PatientArchiveStep.OffsetingAdjustments, _offsettingAdjustmentsPage);
            _steps.Add(PatientArchiveStep.Commit, _commitPage);
        }

        private void InitializeStepContent()
        {
            _insuranceCheckPage.Content = new PatientArchiveInsuranceCheckView();
            _providerBalancePage.Content = new PatientArchiveProviderBalanceView();
            _offsettingAdjustmentsPage.Content = new PatientArchiveOffsettingAdjustmentsView();
            _settingsPage.Content = new PatientArchiveAllocateBalancesSettingsView();
            _commitPage.Content = new PatientArchiveCommitView();
        }

        /// <summary>
        /// Clears the designer's page list and rebuilds it from the approved steps. Only the first
        /// page receives Context here.
        /// </summary>
        private void InitializeSteps()
        {
            _wizardControl.Pages.Clear();
            foreach (var item in _steps)
            {
                if (!StepRequest(item.Key))
                    continue;

                _wizardControl.Pages.Add(item.Value);
            }

            var page = _wizardControl.Pages.FirstOrDefault();
            page.DataContext = Context;

            _wizardControl.CurrentPage = page;
        }

        /// <summary>
        /// Builds fresh event args for each step, lets every handler see them, and returns
        /// CanProceed as it stands after the last handler has run.
        /// </summary>
        private bool StepRequest(PatientArchiveStep step)
        {
            var request = new ViewActionRequestEventArgs<PatientArchiveStep>(step);
            ShowStepRequest?.Invoke(this, request);
            return request.CanProceed;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Methods

        #region Windows Form Designer generated code

        /// <summary>
        /// Lays out a five-row table: a 40-pixel title, a 2-pixel separator, the wizard filling the
        /// remaining space, an auto-sized bottom separator and a 42-pixel button panel. The Archive
        /// button sits at the same spot as Next and closes the dialog with OK as the AcceptButton,
        /// while Cancel closes it with Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this._cancelButton = new System.Windows.Forms.Button();
            this._nextButton = new System.Windows.Forms.Button();
            this._backButton = new System.Windows.Forms.Button();
            this._mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._bottomSeparator = new System.Windows.Forms.Label();
            this._wizardControl = new Rallato.Controls.Core.Panels.WizardControl();
            this._archiveButton = new System.Windows.Forms.Button();
            this._insuranceCheckPage = new Rallato.Controls.Core.Panels.Wizard.WizardPage();
            this._providerBalancePage = new Rallato.Controls.Core.Panels.Wizard.WizardPage();
            this._offsettingAdjustmentsPage = new Rallato.Controls.Core.Panels.Wizard.WizardPage();
            this._settingsPage = new Rallato.Controls.Core.Panels.Wizard.WizardPage();
            this._commitPage = new Rallato.Controls.Core.Panels.Wizard.WizardPage();
            this._bottomPanel = new System.Windows.Forms.Panel();
            this._titleLabel = new System.Windows.Forms.Label();
            this._topSeparator = new System.Windows.Forms.Label();
            this._mainTableLayoutPanel.SuspendLayout();
            this._bottomPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _cancelButton
            // 
            this._cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Location = new System.Drawing.Point(647, 10);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Size = new System.Drawing.Size(75, 23);
            this._cancelButton.TabIndex = 2;
            this._cancelButton.Text = "Cancel";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // _nextButton
            // 
            this._nextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._nextButton.Location = new System.Drawing.Point(566, 10);
            this._nextButton.Name = "_nextButton";
            this._nextButton.Size = new System.Drawing.Size(75, 23);
            this._nextButton.TabIndex = 1;
            this._nextButton.Text = "&Next >";
            this._nextButton.UseVisualStyleBackColor = true;
            // 
            // _backButton
            // 
            this._backButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._backButton.Location = new System.Drawing.Point(485, 10);
            this._backButton.Name = "_backButton";
            this._backButton.Size = new System.Drawing.Size(75, 23);
            this._backButton.TabIndex = 0;
            this._backButton.Text = "< &Back";
            this._backButton.UseVisualStyleBackColor = true;
            // 
            // _mainTableLayoutPanel
            // 
            this._mainTableLayoutPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this._mainTableLayoutPanel.ColumnCount = 1;
            this._mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._mainTableLayoutPanel.Controls.Add(this._bottomSeparator, 0, 3);
            this._mainTableLayoutPanel.Controls.Add(this._wizardControl, 0, 2);
            this._mainTableLayoutPanel.Controls.Add(this._bottomPanel, 0, 4);
            this._mainTableLayoutPanel.Controls.Add(this._titleLabel, 0, 0);
            this._mainTableLayoutPanel.Controls.Add(this._topSeparator, 0, 1);
            this._mainTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._mainTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._mainTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this._mainTableLayoutPanel.Name = "_mainTableLayoutPanel";
            this._mainTableLayoutPanel.RowCount = 5;
            this._mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this._mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this._mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 42F));
            this._mainTableLayoutPanel.Size = new System.Drawing.Size(731, 457);
            this._mainTableLayoutPanel.TabIndex = 0;
            // 
            // _bottomSeparator
            // 
            this._bottomSeparator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._bottomSeparator.Dock = System.Windows.Forms.DockStyle.Fill;
            this._bottomSeparator.Location = new System.Drawing.Point(0, 413);
            this._bottomSeparator.Margin = new System.Windows.Forms.Padding(0);
            this._bottomSeparator.Name = "_bottomSeparator";
            this._bottomSeparator.Size = new System.Drawing.Size(731, 2);
            this._bottomSeparator.TabIndex = 2;
            // 
            // _wizardControl
            // 
            this._wizardControl.BackButton = this._backButton;
            this._wizardControl.CommitButton = this._archiveButton;
            this._wizardControl.CurrentPage = this._insuranceCheckPage;
            this._wizardControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._wizardControl.HideBackOnFirstPage = true;
            this._wizardControl.HideNextOnLastPage = true;
            this._wizardControl.HideNextWhenCommitButton = true;
            this._wizardControl.Location = new System.Drawing.Point(0, 42);
            this._wizardControl.Margin = new System.Windows.Forms.Padding(0);
            this._wizardControl.Name = "_wizardControl";
            this._wizardControl.NextButton = this._nextButton;
            this._wizardControl.PaddingAlt = new System.Windows.Forms.Padding(16);
            this._wizardControl.Pages.Add(this._insuranceCheckPage);
            this._wizardControl.Pages.Add(this._providerBalancePage);
            this._wizardControl.Pages.Add(this._offsettingAdjustmentsPage);
            this._wizardControl.Pages.Add(this._settingsPage);
            this._wizardControl.Pages.Add(this._commitPage);
            this._wizardControl.PageTabFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._wizardControl.Size = new System.Drawing.Size(731, 371);
            this._wizardControl.TabIndex = 1;
            // 
            // _archiveButton
            // 
            this._archiveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._archiveButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._archiveButton.Location = new System.Drawing.Point(566, 10);
            this._archiveButton.Name = "_archiveButton";
            this._archiveButton.Size = new System.Drawing.Size(75, 23);
            this._archiveButton.TabIndex = 1;
            this._archiveButton.Text = "&Archive";
            this._archiveButton.UseVisualStyleBackColor = true;
            // 
            // _insuranceCheckPage
            // 
            this._insuranceCheckPage.Content = null;
            this._insuranceCheckPage.DataContext = null;
            this._insuranceCheckPage.IsCommitButtonVisible = false;
            this._insuranceCheckPage.Title = "Insurance Check";
            // 
            // _providerBalancePage
            // 
            this._providerBalancePage.Content = null;
            this._providerBalancePage.DataContext = null;
            this._providerBalancePage.IsCommitButtonVisible = false;
            this._providerBalancePage.Title = "Provider Balance Check";
            // 
            // _offsettingAdjustmentsPage
            // 
            this._offsettingAdjustmentsPage.Content = null;
            this._offsettingAdjustmentsPage.DataContext = null;
            this._offsettingAdjustmentsPage.Title = "Offsetting Adjustments";
            // 
            // _settingsPage
            // 
            this._settingsPage.Content = null;
            this._settingsPage.DataContext = null;
            this._settingsPage.Title = "Allocate Balances";
            // 
            // _commitPage
            // 
            this._commitPage.Content = null;
            this._commitPage.DataContext = null;
            this._commitPage.InheritButtonVisibility = false;
            this._commitPage.Title = "Archive Patient";
            // 
            // _bottomPanel
            // 
            this._bottomPanel.BackColor = System.Drawing.SystemColors.ControlLight;
            this._bottomPanel.Controls.Add(this._archiveButton);
            this._bottomPanel.Controls.Add(this._cancelButton);
            this._bottomPanel.Controls.Add(this._backButton);
            this._bottomPanel.Controls.Add(this._nextButton);
            this._bottomPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._bottomPanel.Location = new System.Drawing.Point(0, 415);
            this._bottomPanel.Margin = new System.Windows.Forms.Padding(0);
            this._bottomPanel.Name = "_bottomPanel";
            this._bottomPanel.Size = new System.Drawing.Size(731, 42);
            this._bottomPanel.TabIndex = 0;
            // 
            // _titleLabel
            // 
            this._titleLabel.AutoSize = true;
            this._titleLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._titleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._titleLabel.ForeColor = System.Drawing.Color.SteelBlue;
            this._titleLabel.Location = new System.Drawing.Point(3, 0);
            this._titleLabel.Name = "_titleLabel";
            this._titleLabel.Padding = new System.Windows.Forms.Padding(8);
            this._titleLabel.Size = new System.Drawing.Size(725, 40);
            this._titleLabel.TabIndex = 3;
            this._titleLabel.Text = "Archive Patient";
            this._titleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _topSeparator
            // 
            this._topSeparator.AutoSize = true;
            this._topSeparator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._topSeparator.Dock = System.Windows.Forms.DockStyle.Fill;
            this._topSeparator.Location = new System.Drawing.Point(0, 40);
            this._topSeparator.Margin = new System.Windows.Forms.Padding(0);
            this._topSeparator.Name = "_topSeparator";
            this._topSeparator.Size = new System.Drawing.Size(731, 2);
            this._topSeparator.TabIndex = 4;
            // 
            // PatientArchiveWizardView
            // 
            this.AcceptButton = this._archiveButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.ClientSize = new System.Drawing.Size(731, 457);
            this.Controls.Add(this._mainTableLayoutPanel);
            this.DoubleBuffered = true;
            this.MinimumSize = new System.Drawing.Size(400, 250);
            this.Name = "PatientArchiveWizardView";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this._mainTableLayoutPanel.ResumeLayout(false);
            this._mainTableLayoutPanel.PerformLayout();
            this._bottomPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}

namespace Rallato.Office.API.InactivateProvider.Wizard.Views
{
    partial class InactivateProviderWizardView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._closeButton = new System.Windows.Forms.Button();
            this._nextButton = new System.Windows.Forms.Button();
            this._backButton = new System.Windows.Forms.Button();
            this._mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._bottomSeparator = new System.Windows.Forms.Label();
            this._wizardControl = new Rallato.Controls.Core.Panels.WizardControl();
            this._cancelButton = new System.Windows.Forms.Button();
            this._inactivateButton = new System.Windows.Forms.Button();
            this._summaryInactivatePage = new Rallato.Controls.Core.Panels.Wizard.WizardPage();
            this._inactivateProviderSummaryInactivateView = new Rallato.Office.API.InactivateProvider.Wizard.Views.SummaryInactivateView();
            this._replacementPage = new Rallato.Controls.Core.Panels.Wizard.WizardPage();
            this._inactivateProviderReplaceView = new Rallato.Office.API.InactivateProvider.Wizard.Views.ReplaceProviderView();
            this._replacementForPracticeContactsPage = new Rallato.Controls.Core.Panels.Wizard.WizardPage();
            this._inactivateProviderReplacePracticeContactsView = new Rallato.Office.API.InactivateProvider.Wizard.Views.ReplacePracticeContactsView();
            this._providerBalanceCheckPage = new Rallato.Controls.Core.Panels.Wizard.WizardPage();
            this._providerBalanceCheckView = new Rallato.Office.API.InactivateProvider.Wizard.Views.ProviderBalanceCheckView();
            this._allocateBalancesPage = new Rallato.Controls.Core.Panels.Wizard.WizardPage();
            this._allocateBalancesView = new Rallato.Office.API.InactivateProvider.Wizard.Views.AllocateBalancesView();
            this._commitPage = new Rallato.Controls.Core.Panels.Wizard.WizardPage();
            this._inactivateProviderCommitView = new Rallato.Office.API.InactivateProvider.Wizard.Views.CommitView();
            this._summaryWarningPage = new Rallato.Controls.Core.Panels.Wizard.WizardPage();
            this._inactivateProviderSummaryWarningView = new Rallato.Office.API.InactivateProvider.Wizard.Views.SummaryWarningView();
            this._bottomPanel = new System.Windows.Forms.Panel();
            this._topSeparator = new System.Windows.Forms.Label();
            this._headertableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._titleLabel = new Rallato.Controls.Core.Text.RichTextLabel();
            this._mainTableLayoutPanel.SuspendLayout();
            this._bottomPanel.SuspendLayout();
            this._headertableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _closeButton
            // 
            this._closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._closeButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._closeButton.Location = new System.Drawing.Point(650, 10);
            this._closeButton.Name = "_closeButton";
            this._closeButton.Size = new System.Drawing.Size(75, 23);
            this._closeButton.TabIndex = 2;
            this._closeButton.Text = "Close";
            this._closeButton.UseVisualStyleBackColor = true;
            // 
            // _nextButton
            // 
            this._nextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._nextButton.Location = new System.Drawing.Point(569, 10);
            this._nextButton.Name = "_nextButton";
            this._nextButton.Size = new System.Drawing.Size(75, 23);
            this._nextButton.TabIndex = 1;
            this._nextButton.Text = "&Next >";
            this._nextButton.UseVisualStyleBackColor = true;
            // 
            // _backButton
            // 
            this._backButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._backButton.Location = new System.Drawing.Point(488, 10);
            this._backButton.Name = "_backButton";
            this._backButton.Size = new System.Drawing.Size(75, 23);
            this._backButton.TabIndex = 0;
            this._backButton.Text = "< &Back";
            this._backButton.UseVisualStyleBackColor = true;
            // 
            // _mainTableLayoutPanel
            // 
            this._mainTableLayoutPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this._mainTableLayoutPanel.ColumnCount = 2;
            this._mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._mainTableLayoutPanel.Controls.Add(this._bottomSeparator, 0, 3);
            this._mainTableLayoutPanel.Controls.Add(this._wizardControl, 0, 2);
            this._mainTableLayoutPanel.Controls.Add(this._bottomPanel, 0, 4);
            this._mainTableLayoutPanel.Controls.Add(this._topSeparator, 0, 1);
            this._mainTableLayoutPanel.Controls.Add(this._headertableLayoutPanel, 0, 0);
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
            this._mainTableLayoutPanel.Size = new System.Drawing.Size(734, 461);
            this._mainTableLayoutPanel.TabIndex = 0;
            // 
            // _bottomSeparator
            // 
            this._bottomSeparator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._bottomSeparator.Dock = System.Windows.Forms.DockStyle.Fill;
            this._bottomSeparator.Location = new System.Drawing.Point(0, 417);
            this._bottomSeparator.Margin = new System.Windows.Forms.Padding(0);
            this._bottomSeparator.Name = "_bottomSeparator";
            this._bottomSeparator.Size = new System.Drawing.Size(734, 2);
            this._bottomSeparator.TabIndex = 2;
            // 
            // _wizardControl
            // 
            this._wizardControl.BackButton = this._backButton;
            this._wizardControl.CancelButton = this._cancelButton;
            this._wizardControl.CloseButton = this._closeButton;
            this._wizardControl.CommitButton = this._inactivateButton;
            this._wizardControl.CurrentPage = this._summaryInactivatePage;
            this._wizardControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._wizardControl.HideBackOnFirstPage = true;
            this._wizardControl.HideNextOnLastPage = true;
            this._wizardControl.HideNextWhenCommitButton = true;
            this._wizardControl.Location = new System.Drawing.Point(0, 42);
            this._wizardControl.Margin = new System.Windows.Forms.Padding(0);
            this._wizardControl.Name = "_wizardControl";
            this._wizardControl.NextButton = this._nextButton;
            this._wizardControl.Padding = new System.Windows.Forms.Padding(16, 16, 0, 16);
            this._wizardControl.PaddingAlt = new System.Windows.Forms.Padding(0);
            this._wizardControl.Pages.Add(this._replacementPage);
            this._wizardControl.Pages.Add(this._replacementForPracticeContactsPage);
            this._wizardControl.Pages.Add(this._providerBalanceCheckPage);
            this._wizardControl.Pages.Add(this._allocateBalancesPage);
            this._wizardControl.Pages.Add(this._commitPage);
            this._wizardControl.Pages.Add(this._summaryInactivatePage);
            this._wizardControl.Pages.Add(this._summaryWarningPage);
            this._wizardControl.PageTabFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._wizardControl.Size = new System.Drawing.Size(734, 375);
            this._wizardControl.TabIndex = 1;
            // 
            // _cancelButton
            // 
            this._cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._cancelButton.Location = new System.Drawing.Point(650, 10);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Size = new System.Drawing.Size(75, 23);
            this._cancelButton.TabIndex = 3;
            this._cancelButton.Text = "Cancel";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // _inactivateButton
            // 
            this._inactivateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._inactivateButton.Location = new System.Drawing.Point(569, 10);
            this._inactivateButton.Name = "_inactivateButton";
            this._inactivateButton.Size = new System.Drawing.Size(75, 23);
            this._inactivateButton.TabIndex = 1;
            this._inactivateButton.Text = "&Inactivate";
            this._inactivateButton.UseVisualStyleBackColor = true;
            // 
            // _summaryInactivatePage
            // 
            this._summaryInactivatePage.Content = this._inactivateProviderSummaryInactivateView;
            this._summaryInactivatePage.DataContext = null;
            this._summaryInactivatePage.InheritButtonVisibility = false;
            this._summaryInactivatePage.IsBackButtonVisible = false;
            this._summaryInactivatePage.IsCommitButtonVisible = false;
            this._summaryInactivatePage.IsNextButtonVisible = false;
            this._summaryInactivatePage.IsSummaryPage = true;
            this._summaryInactivatePage.Title = "Summary";
            // 
            // _inactivateProviderSummaryInactivateView
            // 
            this._inactivateProviderSummaryInactivateView.DataContext = null;
            this._inactivateProviderSummaryInactivateView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._inactivateProviderSummaryInactivateView.Location = new System.Drawing.Point(0, 0);
            this._inactivateProviderSummaryInactivateView.MinimumSize = new System.Drawing.Size(350, 200);
            this._inactivateProviderSummaryInactivateView.Name = "_inactivateProviderSummaryInactivateView";
            this._inactivateProviderSummaryInactivateView.Padding = new System.Windows.Forms.Padding(16, 0, 16, 0);
            this._inactivateProviderSummaryInactivateView.Size = new System.Drawing.Size(544, 343);
            this._inactivateProviderSummaryInactivateView.TabIndex = 0;
            // 
            // _replacementPage
            // 
            this._replacementPage.Content = this._inactivateProviderReplaceView;
            this._replacementPage.DataContext = null;
            this._replacementPage.InheritButtonVisibility = false;
            this._replacementPage.IsCommitButtonVisible = false;
            this._replacementPage.Title = "Replacement Provider";
            // 
            // _inactivateProviderReplaceView
            // 
            this._inactivateProviderReplaceView.DataContext = null;
            this._inactivateProviderReplaceView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._inactivateProviderReplaceView.Location = new System.Drawing.Point(0, 0);
            this._inactivateProviderReplaceView.Margin = new System.Windows.Forms.Padding(0);
            this._inactivateProviderReplaceView.MinimumSize = new System.Drawing.Size(0, 150);
            this._inactivateProviderReplaceView.Name = "_inactivateProviderReplaceView";
            this._inactivateProviderReplaceView.Padding = new System.Windows.Forms.Padding(16, 0, 16, 0);
            this._inactivateProviderReplaceView.Size = new System.Drawing.Size(544, 343);
            this._inactivateProviderReplaceView.TabIndex = 0;
            // 
            // _replacementForPracticeContactsPage
            // 
            this._replacementForPracticeContactsPage.Content = this._inactivateProviderReplacePracticeContactsView;
            this._replacementForPracticeContactsPage.DataContext = null;
            this._replacementForPracticeContactsPage.Title = "Practice Contacts";
            // 
            // _inactivateProviderReplacePracticeContactsView
            // 
            this._inactivateProviderReplacePracticeContactsView.DataContext = null;
            this._inactivateProviderReplacePracticeContactsView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._inactivateProviderReplacePracticeContactsView.Location = new System.Drawing.Point(0, 0);
            this._inactivateProviderReplacePracticeContactsView.MinimumSize = new System.Drawing.Size(0, 205);
            this._inactivateProviderReplacePracticeContactsView.Name = "_inactivateProviderReplacePracticeContactsView";
            this._inactivateProviderReplacePracticeContactsView.Padding = new System.Windows.Forms.Padding(16, 0, 16, 0);
            this._inactivateProviderReplacePracticeContactsView.Size = new System.Drawing.Size(544, 343);
            this._inactivateProviderReplacePracticeContactsView.TabIndex = 0;
            // 
            // _providerBalanceCheckPage
            // 
            this._providerBalanceCheckPage.Content = this._providerBalanceCheckView;
            this._providerBalanceCheckPage.DataContext = null;
            this._providerBalanceCheckPage.Title = "Provider Balance Check";
            // 
            // _providerBalanceCheckView
            // 
            this._providerBalanceCheckView.AllocateBalancePage = this._allocateBalancesPage;
            this._providerBalanceCheckView.DataContext = null;
            this._providerBalanceCheckView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._providerBalanceCheckView.Location = new System.Drawing.Point(0, 0);
            this._providerBalanceCheckView.Name = "_providerBalanceCheckView";
            this._providerBalanceCheckView.Padding = new System.Windows.Forms.Padding(16, 0, 16, 0);
            this._providerBalanceCheckView.Size = new System.Drawing.Size(544, 343);
            this._providerBalanceCheckView.TabIndex = 0;
            // 
            // _allocateBalancesPage
            // 
            this._allocateBalancesPage.Content = this._allocateBalancesView;
            this._allocateBalancesPage.DataContext = null;
            this._allocateBalancesPage.Title = "Allocate Balances";
            // 
            // _allocateBalancesView
            // 
            this._allocateBalancesView.DataContext = null;
            this._allocateBalancesView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._allocateBalancesView.Location = new System.Drawing.Point(0, 0);
            this._allocateBalancesView.Name = "_allocateBalancesView";
            this._allocateBalancesView.Padding = new System.Windows.Forms.Padding(16, 0, 16, 0);
            this._allocateBalancesView.Size = new System.Drawing.Size(544, 343);
            this._allocateBalancesView.TabIndex = 0;
            // 
            // _commitPage
            // 
            this._commitPage.Content = this._inactivateProviderCommitView;
            this._commitPage.DataContext = null;
            this._commitPage.InheritButtonVisibility = false;
            this._commitPage.IsNextButtonVisible = false;
            this._commitPage.Title = "Inactivate Provider";
            // 
            // _inactivateProviderCommitView
            // 
            this._inactivateProviderCommitView.AutoScroll = true;
            this._inactivateProviderCommitView.DataContext = null;
            this._inactivateProviderCommitView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._inactivateProviderCommitView.IsProvidersHighlighted = false;
            this._inactivateProviderCommitView.Location = new System.Drawing.Point(0, 0);
            this._inactivateProviderCommitView.MinimumSize = new System.Drawing.Size(300, 200);
            this._inactivateProviderCommitView.Name = "_inactivateProviderCommitView";
            this._inactivateProviderCommitView.Padding = new System.Windows.Forms.Padding(16, 0, 0, 0);
            this._inactivateProviderCommitView.Size = new System.Drawing.Size(544, 343);
            this._inactivateProviderCommitView.TabIndex = 0;
            // 
            // _summaryWarningPage
            // 
            this._summaryWarningPage.Content = this._inactivateProviderSummaryWarningView;
            this._summaryWarningPage.DataContext = null;
            this._summaryWarningPage.InheritButtonVisibility = false;
            this._summaryWarningPage.IsBackButtonVisible = false;
            this._summaryWarningPage.IsCancelButtonVisible = false;
            this._summaryWarningPage.IsCommitButtonVisible = false;
            this._summaryWarningPage.IsNextButtonVisible = false;
            this._summaryWarningPage.IsSummaryPage = true;
            this._summaryWarningPage.Title = "Summary";
            // 
            // _inactivateProviderSummaryWarningView
            // 
            this._inactivateProviderSummaryWarningView.DataContext = null;
            this._inactivateProviderSummaryWarningView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._inactivateProviderSummaryWarningView.Location = new System.Drawing.Point(0, 0);
            this._inactivateProviderSummaryWarningView.MinimumSize = new System.Drawing.Size(350, 200);
            this._inactivateProviderSummaryWarningView.Name = "_inactivateProviderSummaryWarningView";
            this._inactivateProviderSummaryWarningView.Padding = new System.Windows.Forms.Padding(16, 0, 16, 0);
            this._inactivateProviderSummaryWarningView.Size = new System.Drawing.Size(544, 343);
            this._inactivateProviderSummaryWarningView.TabIndex = 0;
            this._inactivateProviderSummaryWarningView.WarningText = "<placeholder for InactivateProviderWarningText>";
            // 
            // _bottomPanel
            // 
            this._bottomPanel.BackColor = System.Drawing.SystemColors.ControlLight;
            this._bottomPanel.Controls.Add(this._cancelButton);
            this._bottomPanel.Controls.Add(this._inactivateButton);
            this._bottomPanel.Controls.Add(this._closeButton);
            this._bottomPanel.Controls.Add(this._backButton);
            this._bottomPanel.Controls.Add(this._nextButton);
            this._bottomPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._bottomPanel.Location = new System.Drawing.Point(0, 419);
            this._bottomPanel.Margin = new System.Windows.Forms.Padding(0);
            this._bottomPanel.Name = "_bottomPanel";
            this._bottomPanel.Size = new System.Drawing.Size(734, 42);
            this._bottomPanel.TabIndex = 0;
            // 
            // _topSeparator
            // 
            this._topSeparator.AutoSize = true;
            this._topSeparator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._topSeparator.Dock = System.Windows.Forms.DockStyle.Fill;
            this._topSeparator.Location = new System.Drawing.Point(0, 40);
            this._topSeparator.Margin = new System.Windows.Forms.Padding(0);
            this._topSeparator.Name = "_topSeparator";
            this._topSeparator.Size = new System.Drawing.Size(734, 2);
            this._topSeparator.TabIndex = 4;
            // 
            // _headertableLayoutPanel
            // 
            this._headertableLayoutPanel.ColumnCount = 1;
            this._headertableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._headertableLayoutPanel.Controls.Add(this._titleLabel, 0, 1);
            this._headertableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._headertableLayoutPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._headertableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._headertableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this._headertableLayoutPanel.Name = "_headertableLayoutPanel";
            this._headertableLayoutPanel.RowCount = 3;
            this._headertableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._headertableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._headertableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._headertableLayoutPanel.Size = new System.Drawing.Size(734, 40);
            this._headertableLayoutPanel.TabIndex = 5;
            // 
            // _titleLabel
            // 
            this._titleLabel.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this._titleLabel.BorderColor = System.Drawing.SystemColors.ActiveBorder;
            this._titleLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._titleLabel.Cursor = System.Windows.Forms.Cursors.Default;
            this._titleLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._titleLabel.HighlightColor = System.Drawing.Color.SteelBlue;
            this._titleLabel.HighlightStyle = System.Drawing.FontStyle.Regular;
            this._titleLabel.LineSpacing = 245;
            this._titleLabel.Location = new System.Drawing.Point(3, 12);
            this._titleLabel.Multiline = false;
            this._titleLabel.Name = "_titleLabel";
            this._titleLabel.ReadOnly = true;
            this._titleLabel.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this._titleLabel.Size = new System.Drawing.Size(728, 16);
            this._titleLabel.TabIndex = 0;
            this._titleLabel.TabStop = false;
            this._titleLabel.Text = "<Resources.InactivateProviderWizardTitle>";
            this._titleLabel.TextMargin = new System.Drawing.Printing.Margins(16, 0, 0, 0);
            this._titleLabel.UseTransparentBackground = false;
            // 
            // InactivateProviderWizardView
            // 
            this.AcceptButton = this._closeButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.ClientSize = new System.Drawing.Size(734, 461);
            this.Controls.Add(this._mainTableLayoutPanel);
            this.DoubleBuffered = true;
            this.MinimumSize = new System.Drawing.Size(400, 250);
            this.Name = "InactivateProviderWizardView";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this._mainTableLayoutPanel.ResumeLayout(false);
            this._mainTableLayoutPanel.PerformLayout();
            this._bottomPanel.ResumeLayout(false);
            this._headertableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button _closeButton;
        private Rallato.Controls.Core.Panels.WizardControl _wizardControl;
        private System.Windows.Forms.Button _nextButton;
        private System.Windows.Forms.Button _backButton;
        private System.Windows.Forms.TableLayoutPanel _mainTableLayoutPanel;
        private System.Windows.Forms.Panel _bottomPanel;
        private System.Windows.Forms.Button _inactivateButton;
        private System.Windows.Forms.Label _bottomSeparator;
        private System.Windows.Forms.Label _topSeparator;
        private Rallato.Controls.Core.Panels.Wizard.WizardPage _commitPage;
        private CommitView _inactivateProviderCommitView;
        private Rallato.Controls.Core.Panels.Wizard.WizardPage _replacementPage;
        private ReplaceProviderView _inactivateProviderReplaceView;
        private Rallato.Controls.Core.Panels.Wizard.WizardPage _summaryInactivatePage;
        private SummaryInactivateView _inactivateProviderSummaryInactivateView;
        private Rallato.Controls.Core.Panels.Wizard.WizardPage _replacementForPracticeContactsPage;
        private ReplacePracticeContactsView _inactivateProviderReplacePracticeContactsView;
        private SummaryWarningView _inactivateProviderSummaryWarningView;
        private System.Windows.Forms.Button _cancelButton;
        private Rallato.Controls.Core.Panels.Wizard.WizardPage _providerBalanceCheckPage;
        private ProviderBalanceCheckView _providerBalanceCheckView;
        private Rallato.Controls.Core.Panels.Wizard.WizardPage _allocateBalancesPage;
        private AllocateBalancesView _allocateBalancesView;
        private Rallato.Controls.Core.Panels.Wizard.WizardPage _summaryWarningPage;
        private System.Windows.Forms.TableLayoutPanel _headertableLayoutPanel;
        private Rallato.Controls.Core.Text.RichTextLabel _titleLabel;
    }
}

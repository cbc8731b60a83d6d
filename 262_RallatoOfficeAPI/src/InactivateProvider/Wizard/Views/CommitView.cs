/*
 * Final wizard page that shows, as a bulleted list, the actions inactivation will carry out, plus
 * a header and a footer line. The text is built in two steps. InitializeLabelsText loads resource
 * strings as format templates, and FormatActionsText fills their placeholders with provider ids
 * from the view model. Because formatting overwrites the templates, every relevant change in the
 * view model rebuilds both steps from scratch. The ids can optionally be highlighted afterward.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Rallato.Common;
using Rallato.Common.MVPCore;
using Rallato.Controls.Core.Panels.Wizard;
using Rallato.Office.API.InactivateProvider.Wizard.ViewModels;

namespace Rallato.Office.API.InactivateProvider.Wizard.Views
{
    public class CommitView : WizardPageUserControl, IWizardPageView
    {
        /// <summary>
        /// This is null until a view model is assigned, which is why InitializeLabelsText checks
        /// for null before adding the optional lines.
        /// </summary>
        private InactivateProviderViewModel _viewModel;
        private IContainer components;
        private Rallato.Controls.Core.Text.RichTextLabel _actionsRichTextLabel;
        private Rallato.Controls.Core.Text.RichTextLabel _bottomLabel;
        private Rallato.Controls.Core.Text.RichTextLabel _headerLabel;
        private TableLayoutPanel _mainTableLayoutPanel;

        public CommitView()
        {
            InitializeComponent();
            // In the constructor no view model exists yet, so only the lines that are always shown
            // are loaded, and their placeholders stay unformatted.
            InitializeLabelsText();
        }

        /// <summary>
        /// Only HighlightProviders reads this. Browsable(false) hides it from the designer's
        /// property grid.
        /// </summary>
        [Browsable(false)]
        public bool IsProvidersHighlighted { get; set; }

        protected override void OnDataContextChanged(object oldValue, object newValue)
        {
            base.OnDataContextChanged(oldValue, newValue);
            _viewModel = DataContext as InactivateProviderViewModel;
            if (_viewModel != null)
            {
                _viewModel.PropertyChanged += OnViewModelPropertyChanged;
                InitializeView();
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Repaints the action list after a resize.
            _actionsRichTextLabel.Invalidate();
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A change of id needs the template rebuilt, because formatting fills the placeholders in place.
            if (e.PropertyName == nameof(InactivateProviderViewModel.Provider) ||
                e.PropertyName == nameof(InactivateProviderViewModel.ReplacementProvider) ||
                e.PropertyName == nameof(InactivateProviderViewModel.ReplacementAdministrativeContact) ||
                e.PropertyName == nameof(InactivateProviderViewModel.ReplacementHipaaOfficer))
            {
                InitializeView();
            }

            // Toggling any of these adds or removes optional lines in the list, so the text must
            // be rebuilt.
            if (e.PropertyName == nameof(InactivateProviderViewModel.ShouldUpdateAdministrativeContact) ||
                e.PropertyName == nameof(InactivateProviderViewModel.ShouldUpdateHipaaOfficer) ||
                e.PropertyName == nameof(InactivateProviderViewModel.ShouldUpdatePostDatedCheques) ||
                e.PropertyName == nameof(InactivateProviderViewModel.ShouldTransferBalances))
            {
                InitializeView();
            }
        }

        /// <summary>
        /// The order matters: templates must be reloaded before formatting, because once formatted
        /// the text no longer has placeholders.
        /// </summary>
        private void InitializeView()
        {
            InitializeLabelsText();
            FormatActionsText();
        }

        private void FormatActionsText()
        {
            _headerLabel.SuspendLayout();
            _bottomLabel.SuspendLayout();
            _actionsRichTextLabel.SuspendLayout();

            // A null Provider gives a null argument, and string.Format renders it as an empty
            // string.
            _headerLabel.Text = string.Format(_headerLabel.Text, _viewModel.Provider?.Id);
            _bottomLabel.Text = string.Format(_bottomLabel.Text, _viewModel.Provider?.Id);
            // The index meanings are {0} replacement provider, {1} inactivated provider, {2}
            // replacement administrative contact and {3} replacement HIPAA officer.
            // InitializeLabelsText remaps some resource strings so they land on the right index.
            // For example, an administrative-contact hint containing "{0}" is rewritten to "{2}"
            // and so receives ReplacementAdministrativeContact.Id.
            _actionsRichTextLabel.Text = string.Format(_actionsRichTextLabel.Text,
                _viewModel.ReplacementProvider?.Id,
                _viewModel.Provider?.Id,
                _viewModel.ReplacementAdministrativeContact?.Id,
                _viewModel.ReplacementHipaaOfficer?.Id); 
            
            _headerLabel.ResumeLayout();
            _bottomLabel.ResumeLayout();
            _actionsRichTextLabel.ResumeLayout();

            SetupActionsListStyle();
            HighlightProviders();
        }

        private void SetupActionsListStyle()
        {
            var savedScrollBars = _actionsRichTextLabel.ScrollBars;
            _actionsRichTextLabel.ScrollBars = RichTextBoxScrollBars.None;
            _actionsRichTextLabel.ScrollBars = savedScrollBars;

            // Selecting all the text applies the bullets and right indent to every line, including
            // optional lines just added by a rebuild.
            _actionsRichTextLabel.SelectAll();
            _actionsRichTextLabel.SelectionBullet = true;
            _actionsRichTextLabel.SelectionRightIndent = 16;
        }

        private void HighlightProviders()
        {
            // Missing ids are passed as null through the ?. operators.
            if (IsProvidersHighlighted && _viewModel != null)
            {
                _actionsRichTextLabel.Highlight(_viewModel.ReplacementProvider?.Id, _viewModel.Provider?.Id, _viewModel.ReplacementAdministrativeContact?.Id, _viewModel.ReplacementHipaaOfficer?.Id);
                _headerLabel.Highlight(_viewModel.Provider?.Id);
                _bottomLabel.Highlight(_viewModel.Provider?.Id);
            }
        }

        private void InitializeLabelsText()
        {
            _headerLabel.SuspendLayout();
            _bottomLabel.SuspendLayout();
            _actionsRichTextLabel.SuspendLayout();

            // This clears the previously formatted text so the fresh templates replace it rather
            // than add to it.
            _headerLabel.ResetText();
            _bottomLabel.ResetText();
            _actionsRichTextLabel.ResetText();

            _headerLabel.Text = Properties.Resources.InactivateProviderCommitHeaderText;
            _bottomLabel.Text = Properties.Resources.InactivateProviderCommitBottomText;

            // These seven lines are always present, and their strings are not remapped, so any {0}
            // in them receives the replacement provider's id.
            _actionsRichTextLabel.AppendText(Properties.Resources.InactivateProviderPatientProvidersReplacementHint + Environment.NewLine);
            _actionsRichTextLabel.AppendText(Properties.Resources.InactivateProviderTPReplacementHint + Environment.NewLine);
            _actionsRichTextLabel.AppendText(Properties.Resources.InactivateProviderApptReplacementHint + Environment.NewLine);
            _actionsRichTextLabel.AppendText(Properties.Resources.InactivateProviderUnschApptReplacementHint + Environment.NewLine);
            _actionsRichTextLabel.AppendText(Properties.Resources.InactivateProviderContCareReplacementHint + Environment.NewLine);
            _actionsRichTextLabel.AppendText(Properties.Resources.InactivateProviderFeatureDuePayPlanReplacementHint + Environment.NewLine);
            _actionsRichTextLabel.AppendText(Properties.Resources.InactivateProviderInsClaimReplacementHint + Environment.NewLine);
            
            // Optional lines appear only when a view model is present and its matching flag is
            // set.
            if (_viewModel != null && _viewModel.ShouldUpdatePostDatedCheques)
            {
                _actionsRichTextLabel.AppendText(Properties.Resources.InactivateProviderPostDatedChequesHint + Environment.NewLine);
            }

            if (_viewModel != null && _viewModel.ShouldUpdateAdministrativeContact)
            {
                // The hint's {0} is remapped to {2} so it is filled with the replacement
                // administrative contact's id.
                _actionsRichTextLabel.AppendText(Properties.Resources.InactivateProviderAdminContactHint.Replace("{0}", "{2}") + Environment.NewLine);
            }

            if (_viewModel != null && _viewModel.ShouldUpdateHipaaOfficer)
            {
                // The hint's {0} is remapped to {3} so it is filled with the replacement HIPAA
                // officer's id.
                _actionsRichTextLabel.AppendText(Properties.Resources.InactivateProviderHipaaOfficerHint.Replace("{0}", "{3}") + Environment.NewLine);
            }

            // These three lines have {0} remapped to {1} so they name the provider being
            // inactivated.
            _actionsRichTextLabel.AppendText(Properties.Resources.InactivateProviderApptBookReplacementHint.Replace("{0}", "{1}") + Environment.NewLine);
            _actionsRichTextLabel.AppendText(Properties.Resources.InactivateProviderFeatureDuePayPlanRemoveHint.Replace("{0}", "{1}") + Environment.NewLine);
            _actionsRichTextLabel.AppendText(Properties.Resources.InactivateProviderGoalsRemoveHint.Replace("{0}", "{1}") + Environment.NewLine);
            
            if (_viewModel != null && _viewModel.ShouldTransferBalances)
            {
                _actionsRichTextLabel.AppendText(Properties.Resources.InactivateProviderOffsettingAdjustmentsHint + Environment.NewLine);
            }

            _actionsRichTextLabel.AppendText(Properties.Resources.InactivateProviderAuditRecordHint + Environment.NewLine);
            // The last line gets no trailing newline, so the list ends without an empty extra
            // line.
            _actionsRichTextLabel.AppendText(Properties.Resources.InactivateProviderAuditReportHint);
            
            _headerLabel.ResumeLayout();
            _bottomLabel.ResumeLayout();
            _actionsRichTextLabel.ResumeLayout();

            // Bullet styling is reapplied after each rebuild, because the text has just been
            // replaced.
            SetupActionsListStyle();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out three rows: the header and footer size to their content, and the action list
        /// fills the remaining height. The designer Text values set here are replaced by
        /// InitializeLabelsText in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(CommitView));
            _actionsRichTextLabel = new Rallato.Controls.Core.Text.RichTextLabel();
            _bottomLabel = new Rallato.Controls.Core.Text.RichTextLabel();
            _headerLabel = new Rallato.Controls.Core.Text.RichTextLabel();
            _mainTableLayoutPanel = new TableLayoutPanel();
            _mainTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _actionsRichTextLabel
            // 
            _actionsRichTextLabel.Autosize = false;
            _actionsRichTextLabel.BackColor = SystemColors.Control;
            _actionsRichTextLabel.BorderColor = SystemColors.ActiveBorder;
            _actionsRichTextLabel.BorderStyle = BorderStyle.None;
            _actionsRichTextLabel.BulletIndent = 13;
            _actionsRichTextLabel.Cursor = Cursors.Default;
            _actionsRichTextLabel.Dock = DockStyle.Fill;
            _actionsRichTextLabel.HighlightColor = SystemColors.WindowText;
            _actionsRichTextLabel.LineSpacing = 240;
            _actionsRichTextLabel.Location = new Point(3, 24);
            _actionsRichTextLabel.Margin = new Padding(3, 3, 1, 3);
            _actionsRichTextLabel.Name = "_actionsRichTextLabel";
            _actionsRichTextLabel.ReadOnly = true;
            _actionsRichTextLabel.Size = new Size(712, 362);
            _actionsRichTextLabel.TabIndex = 3;
            _actionsRichTextLabel.TabStop = false;
            _actionsRichTextLabel.Text = resources.GetString("_actionsRichTextLabel.Text");
            _actionsRichTextLabel.TextMargin = new Margins(0, 0, 0, 0);
            _actionsRichTextLabel.UseTransparentBackground = false;
            // 
            // _bottomLabel
            // 
            _bottomLabel.BackColor = SystemColors.Control;
            _bottomLabel.BorderColor = SystemColors.ActiveBorder;
            _bottomLabel.BorderStyle = BorderStyle.None;
            _bottomLabel.Cursor = Cursors.Default;
            _bottomLabel.Dock = DockStyle.Fill;
            _bottomLabel.HighlightColor = SystemColors.WindowText;
            _bottomLabel.Location = new Point(3, 398);
            _bottomLabel.Margin = new Padding(3, 9, 3, 0);
            _bottomLabel.Name = "_bottomLabel";
            _bottomLabel.ReadOnly = true;
            _bottomLabel.ScrollBars = RichTextBoxScrollBars.None;
            _bottomLabel.Size = new Size(710, 15);
            _bottomLabel.TabIndex = 4;
            _bottomLabel.TabStop = false;
            _bottomLabel.Text = "<Resources.InactivateProviderCommitBottomText>";
            _bottomLabel.TextMargin = new Margins(0, 0, 0, 0);
            _bottomLabel.UseTransparentBackground = false;
            // 
            // _headerLabel
            // 
            _headerLabel.Autosize = false;
            _headerLabel.BackColor = SystemColors.Control;
            _headerLabel.BorderColor = SystemColors.ActiveBorder;
            _headerLabel.BorderStyle = BorderStyle.None;
            _headerLabel.Cursor = Cursors.Default;
            _headerLabel.Dock = DockStyle.Fill;
            _headerLabel.HighlightColor = SystemColors.WindowText;
            _headerLabel.Location = new Point(3, 3);
            _headerLabel.Multiline = false;
            _headerLabel.Name = "_headerLabel";
            _headerLabel.ReadOnly = true;
            _headerLabel.ScrollBars = RichTextBoxScrollBars.None;
            _headerLabel.Size = new Size(710, 15);
            _headerLabel.TabIndex = 5;
            _headerLabel.TabStop = false;
            _headerLabel.Text = "<Resources.InactivateProviderCommitHeaderText>";
            _headerLabel.TextMargin = new Margins(0, 0, 0, 0);
            _headerLabel.UseTransparentBackground = false;
            // 
            // _mainTableLayoutPanel
            // 
            _mainTableLayoutPanel.ColumnCount = 1;
            _mainTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            _mainTableLayoutPanel.Controls.Add(_actionsRichTextLabel, 0, 1);
            _mainTableLayoutPanel.Controls.Add(_bottomLabel, 0, 2);
            _mainTableLayoutPanel.Controls.Add(_headerLabel, 0, 0);
            _mainTableLayoutPanel.Dock = DockStyle.Fill;
            _mainTableLayoutPanel.Location = new Point(0, 0);
            _mainTableLayoutPanel.Name = "_mainTableLayoutPanel";
            _mainTableLayoutPanel.RowCount = 3;
            _mainTableLayoutPanel.RowStyles.Add(new RowStyle());
            _mainTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            _mainTableLayoutPanel.RowStyles.Add(new RowStyle());
            _mainTableLayoutPanel.Size = new Size(716, 413);
            _mainTableLayoutPanel.TabIndex = 7;
            // 
            // CommitView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._mainTableLayoutPanel);
            this.MinimumSize = new Size(350, 200);
            this.Name = "CommitView";
            this.Size = new Size(716, 413);
            _mainTableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #region IView implementation
        /// <summary>
        /// Forwards to the base class's navigation events, as the other wizard pages do.
        /// </summary>
        event ViewEventHandler IWizardPageView.NavigatedFrom
        {
            add { this.NavigatedFrom += value; }
            remove { this.NavigatedFrom -= value; }
        }

        event ViewEventHandler IWizardPageView.NavigatedTo
        {
            add { this.NavigatedTo += value; }
            remove { this.NavigatedTo -= value; }
        }
        #endregion
    }
}

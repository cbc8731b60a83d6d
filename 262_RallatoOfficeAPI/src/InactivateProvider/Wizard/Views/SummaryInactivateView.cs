/*
 * Wizard page that starts the provider inactivation as soon as it loads and shows its progress.
 * The view model arrives through DataContext, which sets the binding source. On load, the page
 * binds the wizard buttons, status label and progress bar, subscribes to the message log and to
 * property changes, and then invokes InactivateCommand. Property changes drive the error
 * colouring, the soft-timeout warning, and a retry-or-finish prompt on a hard timeout. Added
 * messages are appended to a read-only rich text log.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Rallato.Common.MVPCore;
using Rallato.Common.MVPCore.Commands;
using Rallato.Controls.Core.Panels.Wizard;
using Rallato.Office.API.InactivateProvider.Wizard.ViewModels;
using Rallato.Office.API.Properties;

namespace Rallato.Office.API.InactivateProvider.Wizard.Views
{
    public class SummaryInactivateView : WizardPageUserControl, IWizardPageView, IView
    {
        private InactivateProviderViewModel _viewModel;
        private BindingSource _viewModelBindingSource;
        /// <summary>
        /// Colour for the status text and for newly appended log lines. It is switched to red while
        /// the view model is in the error state.
        /// </summary>
        private Color _logColor;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label _statusLabel;
        private System.Windows.Forms.Label _statusTextLabel;
        private System.Windows.Forms.TableLayoutPanel _mainTableLayoutPanel;
        private System.Windows.Forms.ProgressBar _progressBar;
        private Rallato.Controls.Core.Text.RichTextLabel _logRichTextLabel;
        private System.Windows.Forms.Label _completedChangesLabel;
        private System.Windows.Forms.Label _headerLabel;
        private Rallato.Controls.Core.Misc.RallatoErrorProvider _errorProvider;
        private System.Windows.Forms.Label _softTimeoutLabel;

        public SummaryInactivateView()
        {
            InitializeComponent();

            InitializeBindingSource();

            // The designer shows placeholder text, so at run time the warning label starts empty
            // until IsTimeoutWarningState turns true.
            _softTimeoutLabel.Text = string.Empty;
            _errorProvider.SetIconAlignment(_softTimeoutLabel, ErrorIconAlignment.MiddleLeft);
            _logColor = SystemColors.ControlText;
            _headerLabel.Text = Resources.InactivateProviderSummaryInactivateHeaderText;
        }

        /// <summary>
        /// DataContext must already hold an InactivateProviderViewModel here, because its
        /// collections, events and commands are used without a null check.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // In the designer the warning is shown as a sample, and the method returns before any
            // binding, subscription or command runs.
            if (this.IsDesignTime())
            {
                _softTimeoutLabel.Text = Resources.InactivateProviderWizardTimeoutWarningHeader;
                _errorProvider.SetError(_softTimeoutLabel, Resources.InactivateProviderWizardTimeoutWarningText);
                return;
            }

            InitializeBindings();

            _viewModel.ActionMassages.CollectionChanged += OnMessagesCollectionChanged;
            _viewModel.PropertyChanged += OnViwModelPropertyChanged;
            if (Page?.Wizard?.CloseButton != null)
            {
                Page.Wizard.CloseButton.VisibleChanged += OnCloseButtonVisibleChanged;
            }

            // The inactivation starts as soon as the page loads. There is no separate user action
            // for it.
            CommandManager.Invoke(_viewModel.InactivateCommand);
        }

        /// <summary>
        /// When the Close button appears at the end of the run, it takes the focus.
        /// </summary>
        private void OnCloseButtonVisibleChanged(object sender, EventArgs e)
        {
            Control control = sender as Control;
            if (control != null && control.Visible)
            {
                control.Focus();
            }
        }

        /// <summary>
        /// Property names are compared as strings, so renaming a view-model property silently
        /// breaks the matching branch.
        /// </summary>
        private void OnViwModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsErrorState")
            {
                _logColor = _viewModel.IsErrorState ? Color.Red : SystemColors.ControlText;
                _statusTextLabel.ForeColor = _logColor;
            }

            if (e.PropertyName == "IsTimeoutWarningState")
            {
                // Layout is suspended so the text change and the error icon update are applied
                // together.
                this.SuspendLayout();
                _softTimeoutLabel.Text = _viewModel.IsTimeoutWarningState 
                    ? Resources.InactivateProviderWizardTimeoutWarningHeader : string.Empty;
                _errorProvider.SetError(_softTimeoutLabel, _viewModel.IsTimeoutWarningState
                    ? Resources.InactivateProviderWizardTimeoutWarningText : string.Empty);
                this.ResumeLayout(false);
            }

            if (e.PropertyName == "IsTimeoutState" && _viewModel.IsTimeoutState)
            {
                OnTimeout();
            }
        }

        /// <summary>
        /// Retry invokes RetryCommand. Any other result, such as Cancel or closing the box,
        /// finishes the wizard.
        /// </summary>
        protected virtual void OnTimeout()
        {
            if (MessageBox.Show(this.ParentForm, Resources.InactivateProviderWizardTimeoutWarningHeader 
                                                 + Environment.NewLine + Environment.NewLine 
                                                 + Resources.InactivateProviderWizardTimeoutWarningText 
                                                 + Environment.NewLine + Environment.NewLine 
                                                 + Resources.InactivateProviderWizardTimeoutRetryText, 
                Resources.InactivateProviderWizardTimeoutTitle, 
                MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning) == DialogResult.Retry)
            {
                CommandManager.Invoke(_viewModel.RetryCommand);
            }
            else
            {
                this.FinishRequest();
            }
        }

        /// <summary>
        /// Repointing the binding source lets the existing bindings follow a new view model. A
        /// DataContext of another type yields null.
        /// </summary>
        protected override void OnDataContextChanged(object oldValue, object newValue)
        {
            base.OnDataContextChanged(oldValue, newValue);

            _viewModel = DataContext as InactivateProviderViewModel;
            _viewModelBindingSource.DataSource = _viewModel;
        }

        /// <summary>
        /// The log is cleared on Reset. Added strings are appended one per line, and all other
        /// collection actions are ignored.
        /// </summary>
        private void OnMessagesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                _logRichTextLabel.Clear();
            }

            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                // Error messages are appended without bullets.
                _logRichTextLabel.SelectionBullet = !_viewModel.IsErrorState;
                // All is used only to visit every new item, since the lambda always returns true.
                // For example, adding "A" to a log already holding "A" appends nothing. Adding "B"
                // to an empty log appends "B" with no leading newline.
                e.NewItems.OfType<string>().All(msg =>
                {
                    // Scroll bars are turned off while text is appended and set back to vertical
                    // only after a line is actually added.
                    _logRichTextLabel.ScrollBars = RichTextBoxScrollBars.None;
                    _logRichTextLabel.SelectionColor = _logColor;
                    if (_logRichTextLabel.Lines.Contains(msg) == false)
                    {
                        if (_logRichTextLabel.Lines.Any())
                        {
                            _logRichTextLabel.AppendText(Environment.NewLine);
                        }

                        _logRichTextLabel.AppendText(msg);
                        _logRichTextLabel.ScrollBars = RichTextBoxScrollBars.Vertical;
                    }
                    return true;
                });
            }
        }

        private void InitializeBindingSource()
        {
            if (this.IsDesignTime())
            {
                return;
            }
            // At this point _viewModel is usually still null. OnDataContextChanged sets the real
            // data source later.
            _viewModelBindingSource = new BindingSource(_viewModel, null);
        }

        private void InitializeBindings()
        {
            SetBindingToViewModel(Page?.Wizard?.CancelButton, "Visible", "CanCancel", DataSourceUpdateMode.OnPropertyChanged);
            SetBindingToViewModel(Page?.Wizard?.CloseButton, "Visible", "CanClose", DataSourceUpdateMode.OnPropertyChanged);
            SetBindingToViewModel(_statusTextLabel, "Text", "StatusText", DataSourceUpdateMode.Never);
            SetBindingToViewModel(_progressBar, "Value", "InactivationProgressPercent", DataSourceUpdateMode.OnPropertyChanged);
            // The bar's Style is derived from IsTimeoutWarningState. A true warning gives Marquee.
            // With no warning, a bar Value of 0 still gives Marquee, and a Value of 40 gives
            // Continuous.
            var binding = new Binding("Style", _viewModelBindingSource, "IsTimeoutWarningState", true);
            binding.Format += (s, e) => { e.Value = (e.Value as bool? == true) || _progressBar.Value == 0 ? ProgressBarStyle.Marquee : ProgressBarStyle.Continuous; };
            _progressBar.DataBindings.Add(binding);
        }

        /// <summary>
        /// Binding is skipped when the view model, the binding source or the control is missing,
        /// for example a wizard without a Cancel button.
        /// </summary>
        private void SetBindingToViewModel(Control control,
            string propertyName, string dataMember, DataSourceUpdateMode dataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged)
        {
            if (_viewModel == null || _viewModelBindingSource == null || control == null)
            {
                return;
            }

            // The control is made visible while the binding is added, and then its previous
            // visibility is restored. Layout is suspended so this toggle does not trigger a
            // relayout.
            bool visibleCached = control.Visible;
            control.SuspendLayout();
            control.Visible = true;
            control.DataBindings.Add(propertyName, _viewModelBindingSource, dataMember, true, dataSourceUpdateMode);
            control.Visible = visibleCached;
            control.ResumeLayout(false);
        }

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SummaryInactivateView));
            this._statusLabel = new System.Windows.Forms.Label();
            this._statusTextLabel = new System.Windows.Forms.Label();
            this._mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._headerLabel = new System.Windows.Forms.Label();
            this._progressBar = new System.Windows.Forms.ProgressBar();
            this._logRichTextLabel = new Rallato.Controls.Core.Text.RichTextLabel();
            this._completedChangesLabel = new System.Windows.Forms.Label();
            this._softTimeoutLabel = new System.Windows.Forms.Label();
            this._errorProvider = new Rallato.Controls.Core.Misc.RallatoErrorProvider(this.components);
            this._mainTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _statusLabel
            // 
            this._statusLabel.Dock = System.Windows.Forms.DockStyle.Right;
            this._statusLabel.Location = new System.Drawing.Point(3, 36);
            this._statusLabel.Name = "_statusLabel";
            this._statusLabel.Size = new System.Drawing.Size(40, 30);
            this._statusLabel.TabIndex = 1;
            this._statusLabel.Text = "Status:";
            // 
            // _statusTextLabel
            // 
            this._statusTextLabel.AutoSize = true;
            this._statusTextLabel.Dock = System.Windows.Forms.DockStyle.Left;
            this._statusTextLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._statusTextLabel.Location = new System.Drawing.Point(49, 36);
            this._statusTextLabel.Name = "_statusTextLabel";
            this._statusTextLabel.Size = new System.Drawing.Size(0, 30);
            this._statusTextLabel.TabIndex = 3;
            // 
            // _mainTableLayoutPanel
            // 
            this._mainTableLayoutPanel.ColumnCount = 2;
            this._mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._mainTableLayoutPanel.Controls.Add(this._headerLabel, 0, 0);
            this._mainTableLayoutPanel.Controls.Add(this._statusTextLabel, 1, 1);
            this._mainTableLayoutPanel.Controls.Add(this._statusLabel, 0, 1);
            this._mainTableLayoutPanel.Controls.Add(this._progressBar, 0, 3);
            this._mainTableLayoutPanel.Controls.Add(this._logRichTextLabel, 0, 5);
            this._mainTableLayoutPanel.Controls.Add(this._completedChangesLabel, 0, 4);
            this._mainTableLayoutPanel.Controls.Add(this._softTimeoutLabel, 0, 2);
            this._mainTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._mainTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._mainTableLayoutPanel.Name = "_mainTableLayoutPanel";
            this._mainTableLayoutPanel.RowCount = 6;
            this._mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._mainTableLayoutPanel.Size = new System.Drawing.Size(716, 413);
            this._mainTableLayoutPanel.TabIndex = 4;
            // 
            // _headerLabel
            // 
            this._headerLabel.AutoSize = true;
            this._mainTableLayoutPanel.SetColumnSpan(this._headerLabel, 2);
            this._headerLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this._headerLabel.Location = new System.Drawing.Point(3, 3);
            this._headerLabel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 20);
            this._headerLabel.Name = "_headerLabel";
            this._headerLabel.Size = new System.Drawing.Size(710, 13);
            this._headerLabel.TabIndex = 0;
            this._headerLabel.Text = "<Resources.InactivateProviderSummaryInactivateHeaderText>";
            // 
            // _progressBar
            // 
            this._mainTableLayoutPanel.SetColumnSpan(this._progressBar, 2);
            this._progressBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this._progressBar.Location = new System.Drawing.Point(3, 82);
            this._progressBar.MarqueeAnimationSpeed = 10;
            this._progressBar.Name = "_progressBar";
            this._progressBar.Size = new System.Drawing.Size(710, 23);
            this._progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this._progressBar.TabIndex = 4;
            // 
            // _logRichTextLabel
            // 
            this._logRichTextLabel.Autosize = false;
            this._logRichTextLabel.BackColor = System.Drawing.SystemColors.Control;
            this._logRichTextLabel.BorderColor = System.Drawing.SystemColors.ActiveBorder;
            this._logRichTextLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._logRichTextLabel.BulletIndent = 13;
            this._mainTableLayoutPanel.SetColumnSpan(this._logRichTextLabel, 2);
            this._logRichTextLabel.Cursor = System.Windows.Forms.Cursors.Default;
            this._logRichTextLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._logRichTextLabel.HighlightColor = System.Drawing.SystemColors.WindowText;
            this._logRichTextLabel.Location = new System.Drawing.Point(3, 127);
            this._logRichTextLabel.Margin = new System.Windows.Forms.Padding(3, 3, 19, 3);
            this._logRichTextLabel.Name = "_logRichTextLabel";
            this._logRichTextLabel.ReadOnly = true;
            this._logRichTextLabel.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this._logRichTextLabel.Size = new System.Drawing.Size(694, 283);
            this._logRichTextLabel.TabIndex = 5;
            this._logRichTextLabel.TabStop = false;
            this._logRichTextLabel.TextMargin = new System.Drawing.Printing.Margins(0, 0, 0, 0);
            this._logRichTextLabel.UseTransparentBackground = false;
            // 
            // _completedChangesLabel
            // 
            this._completedChangesLabel.AutoSize = true;
            this._mainTableLayoutPanel.SetColumnSpan(this._completedChangesLabel, 2);
            this._completedChangesLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._completedChangesLabel.Location = new System.Drawing.Point(3, 111);
            this._completedChangesLabel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this._completedChangesLabel.Name = "_completedChangesLabel";
            this._completedChangesLabel.Size = new System.Drawing.Size(710, 13);
            this._completedChangesLabel.TabIndex = 6;
            this._completedChangesLabel.Text = "Completed changes:";
            this._completedChangesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _softTimeoutLabel
            // 
            this._softTimeoutLabel.AutoSize = true;
            this._mainTableLayoutPanel.SetColumnSpan(this._softTimeoutLabel, 2);
            this._softTimeoutLabel.Location = new System.Drawing.Point(22, 66);
            this._softTimeoutLabel.Margin = new System.Windows.Forms.Padding(22, 0, 3, 0);
            this._softTimeoutLabel.Name = "_softTimeoutLabel";
            this._softTimeoutLabel.Size = new System.Drawing.Size(305, 13);
            this._softTimeoutLabel.TabIndex = 7;
            this._softTimeoutLabel.Text = "<Resources.InactivateProviderWizardTimeoutWarningHeader>";
            this._softTimeoutLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _errorProvider
            // 
            this._errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this._errorProvider.ContainerControl = this;
            this._errorProvider.Icon = ((System.Drawing.Icon)(resources.GetObject("_errorProvider.Icon")));
            // 
            // SummaryInactivateView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._mainTableLayoutPanel);
            this.MinimumSize = new System.Drawing.Size(350, 200);
            this.Name = "SummaryInactivateView";
            this.Size = new System.Drawing.Size(716, 413);
            this._mainTableLayoutPanel.ResumeLayout(false);
            this._mainTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// The explicit interface events forward to the base class's NavigatedFrom and NavigatedTo
        /// events, so subscribers through the interface are attached to the same handlers.
        /// </summary>
        event ViewEventHandler IWizardPageView.NavigatedFrom
        {
            add { base.NavigatedFrom += value; }
            remove { base.NavigatedFrom -= value; }
        }

        event ViewEventHandler IWizardPageView.NavigatedTo
        {
            add { base.NavigatedTo += value; }
            remove { base.NavigatedTo -= value; }
        }
    }
}

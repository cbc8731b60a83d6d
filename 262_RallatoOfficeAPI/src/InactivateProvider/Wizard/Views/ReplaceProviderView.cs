/*
 * Lets the user pick a replacement provider on a wizard page, keeping a searchable combo box in
 * step with an InactivateProviderViewModel through a BindingSource. The constructor builds the
 * controls and bindings while the view model is still unknown. OnDataContextChanged later hands
 * the view model to the BindingSource, which then fills the provider list, the selection and the
 * header. User picks flow back to the view model through SelectionChangeCommitted, and view model
 * changes flow forward through PropertyChanged. On load, the wizard's Next button is bound to the
 * view model's CanNext.
 */
#region Resources

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using Rallato.Common.MVPCore;
using Rallato.Controls.Core.Panels.Wizard;
using Rallato.Controls.Core.Text;
using Rallato.Office.API.InactivateProvider.Wizard.ViewModels;
using Rallato.Office.API.Properties;

#endregion Resources

namespace Rallato.Office.API.InactivateProvider.Wizard.Views
{
    public class ReplaceProviderView : WizardPageUserControl, IWizardPageView
    {
        #region Instance Methods

        public ReplaceProviderView()
        {
            InitializeComponent();

            // This runs before DataContext is set, so the BindingSource starts with a null data
            // source and the bindings stay idle until OnDataContextChanged assigns the view model.
            InitializeBindings();
			Rallato.Shared.Forms.SearchableComboBoxHelpers.StaffComboBoxItemFilter.Attach(_providersComboBox);
			Rallato.Shared.Forms.SearchableComboBoxHelpers.StaffComboBoxItemPainter.Attach(_providersComboBox);
            
            InitializeHelpIcon();
            // This runs after InitializeBindings, so the header shows the raw resource text until
            // the Provider.Id binding has a data source to format.
            SetupLabelsText();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Do not execute anything below which may prevent Visual Studio design mode from rendering the component
            if (this.IsDesignTime())
                return;

            // Clearing first removes any existing Enabled binding on the Next button, because
            // WinForms rejects two bindings to the same property. If the page is not hosted in a
            // wizard, the null-conditionals make both lines do nothing.
            Page?.Wizard?.NextButton?.DataBindings.Clear();
            // DataSourceUpdateMode.Never keeps this one-way: CanNext drives Enabled, and the
            // button never writes back.
            Page?.Wizard?.NextButton?.DataBindings.Add("Enabled", _viewModelBindingSource, "CanNext",
                false, DataSourceUpdateMode.Never);
        }

        protected override void OnDataContextChanged(object oldValue, object newValue)
        {
            base.OnDataContextChanged(oldValue, newValue);

            // A DataContext of any other type yields null, which also empties the BindingSource.
            _viewModel = DataContext as InactivateProviderViewModel;
            _viewModelBindingSource.DataSource = _viewModel;

            if (_viewModel is not null)
            {
                _viewModel.PropertyChanged += OnViewModelPropertyChanged;
            }
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other properties reach the controls through the bindings; only ReplacementProvider
            // is mirrored by hand.
            if (e.PropertyName != nameof(_viewModel.ReplacementProvider)) return;

            // Setting SelectedItem from code does not raise SelectionChangeCommitted, so this does
            // not loop back into OnComboBoxSelectionChangeCommitted.
            _providersComboBox.SelectedItem = _viewModel.ReplacementProvider;
        }

        private void InitializeHelpIcon()
        {
            _replaceHelpProvider.Icon = Resources.Help;
            // The ErrorProvider serves as a help marker. SetError shows the Help icon 5 pixels to
            // the right of the combo box, with the help text as its tooltip. The designer sets
            // NeverBlink so the icon does not flash like an error.
            _replaceHelpProvider.SetIconPadding(_providersComboBox, 5);
            _replaceHelpProvider.SetError(_providersComboBox, Resources.InactivateProviderFilterProvidersHelpText);
        }

        private void SetupLabelsText()
        {
            _footerTextControl.Text = Resources.InactivateProviderBackupDatabaseNotificationText;
            // The text is selected in full so the right indent of 5 applies to every paragraph.
            // Highlight is then given "not", styled by the designer's underline HighlightStyle and
            // WindowText colour.
            _footerTextControl.SelectAll();
            _footerTextControl.SelectionRightIndent = 5;
            _footerTextControl.Highlight("not");
            _headerLabel.Text = Resources.InactivateProviderWizardReplacementPageHeader;
        }

        private void InitializeBindings()
        {
            // Do not execute anything below which may prevent Visual Studio design mode from rendering the component
            if (this.IsDesignTime())
                return;

            // _viewModel is still null here, so the source starts empty.
            _viewModelBindingSource = new BindingSource(_viewModel, null);

            Binding headerBinding = new Binding("Text", _viewModelBindingSource, "Provider.Id");
            headerBinding.Format += delegate (object s, ConvertEventArgs e)
            {
                // The page-header resource is used as a format string, with the provider's Id as
                // its argument.
                e.Value = string.Format(Resources.InactivateProviderWizardReplacementPageHeader, e.Value);
            };
            // The header is display-only and never pushes text back into the view model.
            headerBinding.DataSourceUpdateMode = DataSourceUpdateMode.Never;
            _headerLabel.DataBindings.Add(headerBinding);

            _providersComboBox.DataBindings.Add("DataSource", _viewModelBindingSource, "ReplacementProviders");
            // This binding is two-way, so a committed pick also reaches ReplacementProvider
            // through the binding.
            _providersComboBox.DataBindings.Add("SelectedItem", _viewModelBindingSource, "ReplacementProvider");
        }

        private void OnProvidersComboBoxFormat(object sender, ListControlConvertEventArgs e)
        {
            // An item that does not implement IStaffComboBoxItemInfo, or a null item, displays as
            // null.
            e.Value = (e.ListItem as Shared.Forms.SearchableComboBoxHelpers.IStaffComboBoxItemInfo)?.GetProviderDisplayString();
        }

        private void OnComboBoxSelectionChangeCommitted(object sender, EventArgs e)
        {
            // Picks made before a view model is assigned are ignored.
            if (_viewModel is null) return;
            
            // A selected item that is not a Models.Provider sets ReplacementProvider to null.
            _viewModel.ReplacementProvider = _providersComboBox.SelectedItem as Models.Provider;
        }

        #endregion Instance Methods

        #region Instance Variables

        private InactivateProviderViewModel _viewModel;
        /// <summary>
        /// Created in InitializeBindings. In design mode it is never created.
        /// </summary>
        private BindingSource _viewModelBindingSource;

        #endregion Instance Variables

        #region Window / Form Designer Variables / Methods

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            _headerLabel = new Label();
            _providersLabel = new Label();
            _mainTableLayoutPanel = new TableLayoutPanel();
            _footerTextControl = new RichTextLabel();
            _providersComboBox = new Rallato.Controls.SearchableComboBox();
            _replaceHelpProvider = new ErrorProvider(components);
            _mainTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_replaceHelpProvider)).BeginInit();
            SuspendLayout();
            // 
            // _headerLabel
            // 
            _mainTableLayoutPanel.SetColumnSpan(_headerLabel, 2);
            _headerLabel.Dock = DockStyle.Fill;
            _headerLabel.Location = new Point(0, 0);
            _headerLabel.Margin = new Padding(0);
            _headerLabel.Name = "_headerLabel";
            _headerLabel.Size = new Size(581, 23);
            _headerLabel.TabIndex = 1;
            _headerLabel.Text = "<Resources.InactivateProviderWizardReplacementPageHeader>";
            _headerLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _providersLabel
            // 
            _providersLabel.AutoSize = true;
            _providersLabel.Dock = DockStyle.Right;
            _providersLabel.Location = new Point(24, 46);
            _providersLabel.Margin = new Padding(24, 6, 3, 0);
            _providersLabel.Name = "_providersLabel";
            _providersLabel.Size = new Size(115, 24);
            _providersLabel.TabIndex = 2;
            _providersLabel.Text = "&Replacement Provider:";
            _providersLabel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // _mainTableLayoutPanel
            // 
            _mainTableLayoutPanel.ColumnCount = 2;
            _mainTableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            _mainTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            _mainTableLayoutPanel.Controls.Add(_footerTextControl, 0, 4);
            _mainTableLayoutPanel.Controls.Add(_providersComboBox, 1, 2);
            _mainTableLayoutPanel.Controls.Add(_providersLabel, 0, 2);
            _mainTableLayoutPanel.Controls.Add(_headerLabel, 0, 0);
            _mainTableLayoutPanel.Dock = DockStyle.Fill;
            _mainTableLayoutPanel.Location = new Point(0, 0);
            _mainTableLayoutPanel.Margin = new Padding(0);
            _mainTableLayoutPanel.Name = "_mainTableLayoutPanel";
            _mainTableLayoutPanel.RowCount = 5;
            _mainTableLayoutPanel.RowStyles.Add(new RowStyle());
            _mainTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 17F));
            _mainTableLayoutPanel.RowStyles.Add(new RowStyle());
            _mainTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            _mainTableLayoutPanel.RowStyles.Add(new RowStyle());
            _mainTableLayoutPanel.Size = new Size(581, 327);
            _mainTableLayoutPanel.TabIndex = 4;
            // 
            // _footerTextControl
            // 
            _footerTextControl.BackColor = Color.FromArgb(255, 255, 153);
            _footerTextControl.BorderColor = Color.FromArgb(255, 255, 153);
            _footerTextControl.BorderStyle = BorderStyle.None;
            _mainTableLayoutPanel.SetColumnSpan(_footerTextControl, 2);
            _footerTextControl.Cursor = Cursors.Default;
            _footerTextControl.Dock = DockStyle.Fill;
            _footerTextControl.DrawCustomBorder = true;
            _footerTextControl.Font = new Font("Segoe UI", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 204);
            _footerTextControl.HighlightColor = SystemColors.WindowText;
            _footerTextControl.HighlightStyle = FontStyle.Underline;
            _footerTextControl.LineSpacing = 200;
            _footerTextControl.Location = new Point(0, 314);
            _footerTextControl.Margin = new Padding(0);
            _footerTextControl.Name = "_footerTextControl";
            _footerTextControl.ReadOnly = true;
            _footerTextControl.ScrollBars = RichTextBoxScrollBars.None;
            _footerTextControl.Size = new Size(581, 13);
            _footerTextControl.TabIndex = 4;
            _footerTextControl.TabStop = false;
            _footerTextControl.Text = "Resources.InactivateProviderBackupDatabaseNotificationText";
            _footerTextControl.TextMargin = new Margins(5, 0, 5, 0);
            _footerTextControl.UseParentBackground = false;
            _footerTextControl.UseTransparentBackground = false;
            // 
            // _providersComboBox
            // 
            _providersComboBox.CausesValidation = false;
            _providersComboBox.Dock = DockStyle.Left;
            _providersComboBox.FormattingEnabled = true;
            _providersComboBox.Location = new Point(145, 49);
            _providersComboBox.Margin = new Padding(3, 9, 24, 0);
            _providersComboBox.Name = "_providersComboBox";
            _providersComboBox.Size = new Size(250, 21);
            _providersComboBox.TabIndex = 3;
            _providersComboBox.SelectionChangeCommitted += OnComboBoxSelectionChangeCommitted;
            _providersComboBox.Format += OnProvidersComboBoxFormat;
            // 
            // _replaceHelpProvider
            // 
            _replaceHelpProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            _replaceHelpProvider.ContainerControl = this;
            // 
            // ReplaceProviderView
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_mainTableLayoutPanel);
            Margin = new Padding(0);
            MinimumSize = new Size(0, 150);
            Name = "ReplaceProviderView";
            Size = new Size(581, 327);
            _mainTableLayoutPanel.ResumeLayout(false);
            _mainTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(_replaceHelpProvider)).EndInit();
            ResumeLayout(false);
        }

        #endregion Component Designer generated code
        private Rallato.Controls.SearchableComboBox _providersComboBox;
        private Label _headerLabel;
        private Label _providersLabel;
        private TableLayoutPanel _mainTableLayoutPanel;
        private ErrorProvider _replaceHelpProvider;
        private RichTextLabel _footerTextControl;

        #endregion Window / Form Designer Variables / Methods

        /// <summary>
        /// These explicit interface events forward to the base class events, so subscribers through
        /// IWizardPageView get the base class's notifications.
        /// </summary>
        event ViewEventHandler IWizardPageView.NavigatedFrom
        {
            add => base.NavigatedFrom += value;
            remove => base.NavigatedFrom -= value;
        }

        event ViewEventHandler IWizardPageView.NavigatedTo
        {
            add => base.NavigatedTo += value;
            remove => base.NavigatedTo -= value;
        }
    }
}

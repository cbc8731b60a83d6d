/*
 * A wizard page where the user picks replacement staff for the administrative contact and HIPAA
 * officer roles of a provider being inactivated. The caller sets the two ShouldUpdate flags, fills
 * the candidate lists and then sets Provider. Each flag either keeps or removes its label and
 * combo box, and the Provider setter builds the status message from the flags' current values, so
 * the flags must be set first. A committed selection in either combo box raises
 * ValidateCanNextRequest; its handler is expected to set CanNext, which enables or disables the
 * wizard's Next button.
 */
using Rallato.Common.MVPCore;
using Rallato.Controls;
using Rallato.Controls.Core.Panels.Wizard;
using Rallato.Controls.Core.Text;
using Rallato.Office.API.InactivateProvider.Models;
using Rallato.Office.API.Properties;
using Rallato.Shared.Forms;
using SearchableComboBoxHelpers = Rallato.Shared.Forms.SearchableComboBoxHelpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

namespace Rallato.Office.API.InactivateProvider.Wizard.Views
{
	/// <summary>
	/// Class ReplacePracticeContactsView.
	/// </summary>
	/// <seealso cref="Rallato.Controls.Core.Panels.Wizard.WizardPageUserControl" />
	/// <seealso cref="Rallato.Office.API.InactivateProvider.Wizard.Views.IReplacePracticeContactsView" />
	public class ReplacePracticeContactsView : WizardPageUserControl, IReplacePracticeContactsView
    {
        #region Fields

        /// <summary>
        /// Backing fields for the two ShouldUpdate properties; both stay false until a caller sets
        /// them, and their setters also change the visible controls.
        /// </summary>
        private bool _shouldUpdateHipaaOfficer;
        private bool _shouldUpdateAdministrativeContact;
        private Provider _provider;

        /// <summary>
        /// Owns the ErrorProvider created in InitializeComponent and is disposed with this control.
        /// </summary>
        private IContainer components;
        private TableLayoutPanel _mainTableLayoutPanel;
        private Label _administrativeContactLabel;
        private SearchableComboBox _replacementAdminContactSearchableComboBox;
        private Label _aboutPhoneNumberNoteLabel;
        private SearchableComboBox _replacementHipaaOfficerSearchableComboBox;
        private Label _hipaaOfficerLabel;
        /// <summary>
        /// Used as a help indicator rather than for errors: InitializeHelpIcon swaps in a help icon
        /// and sets help text as the "error".
        /// </summary>
        private ErrorProvider _replaceHelpProvider;
        /// <summary>
        /// Shows the message built by SetPracticeContactsMessage; its designer text is only a
        /// placeholder.
        /// </summary>
        private RichTextLabel _providerStatusLabel;
        private RichTextLabel _footerTextControl;

        #endregion Fields

        #region Constructors/Destructors

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ReplacePracticeContactsView"/> class.
        /// </summary>
        public ReplacePracticeContactsView()
		{
			// Must run first, because the following steps use the controls created here.
			InitializeComponent();
			InitializeHelpIcon();
			InitializeData();

			// Attaches the shared staff filter to each combo box.
			SearchableComboBoxHelpers.StaffComboBoxItemFilter.Attach(_replacementAdminContactSearchableComboBox);
			SearchableComboBoxHelpers.StaffComboBoxItemFilter.Attach(_replacementHipaaOfficerSearchableComboBox);

			// Attaches the shared staff item painter to each combo box; the Format handler below
			// supplies the display text.
			SearchableComboBoxHelpers.StaffComboBoxItemPainter.Attach(_replacementAdminContactSearchableComboBox);
			SearchableComboBoxHelpers.StaffComboBoxItemPainter.Attach(_replacementHipaaOfficerSearchableComboBox);
		}

		#endregion Public Constructors

		#endregion Constructors/Destructors



		#region Properties

		#region Public Properties

		/// <summary>
		/// Gets or sets the provider to be inactivated.
		/// </summary>
		/// <value>The provider.</value>
		[Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Provider Provider
        {
            get => _provider;
            set
            {
                _provider = value;
                // The message uses the flag values current at this moment, so changing a flag
                // after Provider is set leaves the message as it was.
                SetPracticeContactsMessage(value);
            }
        }

        /// <summary>
        /// Gets or sets the replacement administrative contact.
        /// </summary>
        /// <value>The replacement administrative contact.</value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Staff ReplacementAdministrativeContact
		{
			// Returns null when nothing is selected or when the selected item is not a Staff.
			get => _replacementAdminContactSearchableComboBox.SelectedItem as Staff;
			set => _replacementAdminContactSearchableComboBox.SelectedItem = value;
		}

		/// <summary>
		/// Gets or sets the replacement HIPAA officer.
		/// </summary>
		/// <value>The replacement HIPAA officer.</value>
		[Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Staff ReplacementHipaaOfficer
		{
			get => _replacementHipaaOfficerSearchableComboBox.SelectedItem as Staff;
			set => _replacementHipaaOfficerSearchableComboBox.SelectedItem = value;
		}

		/// <summary>
		/// Gets or sets a value indicating whether [should update administrative contact].
		/// </summary>
		/// <value><c>true</c> if [should update administrative contact]; otherwise, <c>false</c>.</value>
		[Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldUpdateAdministrativeContact
		{
			get => _shouldUpdateAdministrativeContact;
			set
			{
				_shouldUpdateAdministrativeContact = value;
				// Passing false removes the row's controls from the table; passing true afterwards
				// does not add them back.
				SetAdministrativeContactControls(value);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [should update HIPAA officer].
		/// </summary>
		/// <value><c>true</c> if [should update HIPAA officer]; otherwise, <c>false</c>.</value>
		[Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldUpdateHipaaOfficer
		{
			get => _shouldUpdateHipaaOfficer;
			set
			{
				_shouldUpdateHipaaOfficer = value;
				SetHipaaOfficerControls(value);
			}
		}

		/// <summary>
		/// Gets or sets the possible replacements for administrative contact.
		/// </summary>
		/// <value>The possible replacements for administrative contact.</value>
		[Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public IEnumerable<Staff> PossibleReplacementsForAdminContact
		{
			get => _replacementAdminContactSearchableComboBox.DataSource as IEnumerable<Staff>;
			// ToList keeps a fixed copy of the sequence as the data source, so the getter returns
			// that list; a null value makes ToList throw ArgumentNullException.
			set => _replacementAdminContactSearchableComboBox.DataSource = value.ToList();

		}

		/// <summary>
		/// Gets or sets the possible replacements for HIPAA officer.
		/// </summary>
		/// <value>The possible replacements for HIPAA officer.</value>
		[Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public IEnumerable<Staff> PossibleReplacementsForHipaaOfficer
		{
			// Returns null if the data source is unset or is not a sequence of Staff.
			get => _replacementHipaaOfficerSearchableComboBox.DataSource as IEnumerable<Staff>;
			set => _replacementHipaaOfficerSearchableComboBox.DataSource = value.ToList();
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance can next.
		/// </summary>
		/// <value><c>true</c> if this instance can next; otherwise, <c>false</c>.</value>
		[Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool CanNext
		{
			// Comparing with true turns a missing page, wizard or button into false rather than
			// null.
			get => Page?.Wizard?.NextButton?.Enabled == true;
			set
			{
				// When the page is not yet attached to a wizard, the assigned value is dropped.
				if (Page?.Wizard?.NextButton != null)
				{
					Page.Wizard.NextButton.Enabled = value;
				}
			}
		}

		#endregion Public Properties

		#endregion Properties

		#region Methods

		#region Protected Methods

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources.
		/// </summary>
		/// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
        {
            // Only managed components are held here, so nothing is released when disposing is
            // false.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// Creates and lays out the child controls.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            _mainTableLayoutPanel = new TableLayoutPanel();
            _hipaaOfficerLabel = new Label();
            _administrativeContactLabel = new Label();
            _providerStatusLabel = new RichTextLabel();
            _replacementAdminContactSearchableComboBox = new SearchableComboBox();
            _replacementHipaaOfficerSearchableComboBox = new SearchableComboBox();
            _aboutPhoneNumberNoteLabel = new Label();
            _replaceHelpProvider = new ErrorProvider(components);
            _footerTextControl = new RichTextLabel();
            _mainTableLayoutPanel.SuspendLayout();
            ((ISupportInitialize)_replaceHelpProvider).BeginInit();
            SuspendLayout();
            //
            // _mainTableLayoutPanel
            //
            _mainTableLayoutPanel.ColumnCount = 2;
            _mainTableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            _mainTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            _mainTableLayoutPanel.Controls.Add(_hipaaOfficerLabel, 0, 3);
            _mainTableLayoutPanel.Controls.Add(_administrativeContactLabel, 0, 2);
            _mainTableLayoutPanel.Controls.Add(_providerStatusLabel, 0, 0);
            _mainTableLayoutPanel.Controls.Add(_replacementAdminContactSearchableComboBox, 1, 2);
            _mainTableLayoutPanel.Controls.Add(_replacementHipaaOfficerSearchableComboBox, 1, 3);
            _mainTableLayoutPanel.Controls.Add(_aboutPhoneNumberNoteLabel, 0, 4);
            _mainTableLayoutPanel.Dock = DockStyle.Fill;
            _mainTableLayoutPanel.Location = new Point(0, 0);
            _mainTableLayoutPanel.Name = "_mainTableLayoutPanel";
            _mainTableLayoutPanel.RowCount = 7;
            _mainTableLayoutPanel.RowStyles.Add(new RowStyle());
            _mainTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 12F));
            _mainTableLayoutPanel.RowStyles.Add(new RowStyle());
            _mainTableLayoutPanel.RowStyles.Add(new RowStyle());
            _mainTableLayoutPanel.RowStyles.Add(new RowStyle());
            _mainTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            _mainTableLayoutPanel.RowStyles.Add(new RowStyle());
            _mainTableLayoutPanel.Size = new Size(638, 401);
            _mainTableLayoutPanel.TabIndex = 4;
            //
            // _hipaaOfficerLabel
            //
            _hipaaOfficerLabel.AutoSize = true;
            _hipaaOfficerLabel.Dock = DockStyle.Right;
            _hipaaOfficerLabel.Location = new Point(63, 69);
            _hipaaOfficerLabel.Margin = new Padding(24, 6, 3, 0);
            _hipaaOfficerLabel.Name = "_hipaaOfficerLabel";
            _hipaaOfficerLabel.Size = new Size(76, 24);
            _hipaaOfficerLabel.TabIndex = 4;
            _hipaaOfficerLabel.Text = "&HIPAA Officer:";
            _hipaaOfficerLabel.TextAlign = ContentAlignment.MiddleCenter;
            //
            // _administrativeContactLabel
            //
            _administrativeContactLabel.AutoSize = true;
            _administrativeContactLabel.Dock = DockStyle.Right;
            _administrativeContactLabel.Location = new Point(24, 39);
            _administrativeContactLabel.Margin = new Padding(24, 6, 3, 0);
            _administrativeContactLabel.Name = "_administrativeContactLabel";
            _administrativeContactLabel.Size = new Size(115, 24);
            _administrativeContactLabel.TabIndex = 2;
            _administrativeContactLabel.Text = "&Administrative Contact:";
            _administrativeContactLabel.TextAlign = ContentAlignment.MiddleCenter;
            //
            // _providerStatusLabel
            //
            _providerStatusLabel.BackColor = SystemColors.Control;
            _providerStatusLabel.BorderColor = SystemColors.ActiveBorder;
            _providerStatusLabel.BorderStyle = BorderStyle.None;
            _mainTableLayoutPanel.SetColumnSpan(_providerStatusLabel, 2);
            _providerStatusLabel.Cursor = Cursors.Default;
            _providerStatusLabel.Dock = DockStyle.Fill;
            _providerStatusLabel.HighlightColor = SystemColors.WindowText;
            _providerStatusLabel.Location = new Point(3, 3);
            _providerStatusLabel.Name = "_providerStatusLabel";
            _providerStatusLabel.ReadOnly = true;
            _providerStatusLabel.ScrollBars = RichTextBoxScrollBars.None;
            _providerStatusLabel.Size = new Size(632, 15);
            _providerStatusLabel.TabIndex = 7;
            _providerStatusLabel.TabStop = false;
            _providerStatusLabel.Text = "<Resources.InactivateProviderIsAdministrativeContactText>";
            _providerStatusLabel.TextMargin = new Margins(0, 0, 0, 0);
            _providerStatusLabel.UseTransparentBackground = false;
            //
            // _replacementAdminContactSearchableComboBox
            //
            _replacementAdminContactSearchableComboBox.Dock = DockStyle.Left;
            _replacementAdminContactSearchableComboBox.FormattingEnabled = true;
            _replacementAdminContactSearchableComboBox.Location = new Point(145, 42);
            _replacementAdminContactSearchableComboBox.Margin = new Padding(3, 9, 24, 0);
            _replacementAdminContactSearchableComboBox.MaximumSize = new Size(250, 0);
            _replacementAdminContactSearchableComboBox.Name = "_replacementAdminContactSearchableComboBox";
            _replacementAdminContactSearchableComboBox.Size = new Size(250, 21);
            _replacementAdminContactSearchableComboBox.TabIndex = 3;
            _replacementAdminContactSearchableComboBox.SelectionChangeCommitted += new EventHandler(OnProviderStaffComboBoxSelectionChangeCommitted);
            _replacementAdminContactSearchableComboBox.Format += new ListControlConvertEventHandler(OnProviderStaffSearchableComboBox);
            //
            // _replacementHipaaOfficerSearchableComboBox
            //
            _replacementHipaaOfficerSearchableComboBox.Dock = DockStyle.Left;
            _replacementHipaaOfficerSearchableComboBox.FormattingEnabled = true;
            _replacementHipaaOfficerSearchableComboBox.Location = new Point(145, 72);
            _replacementHipaaOfficerSearchableComboBox.Margin = new Padding(3, 9, 24, 0);
            _replacementHipaaOfficerSearchableComboBox.MaximumSize = new Size(250, 0);
            _replacementHipaaOfficerSearchableComboBox.Name = "_replacementHipaaOfficerSearchableComboBox";
            _replacementHipaaOfficerSearchableComboBox.Size = new Size(250, 21);
            _replacementHipaaOfficerSearchableComboBox.TabIndex = 5;
            _replacementHipaaOfficerSearchableComboBox.SelectionChangeCommitted += new EventHandler(OnProviderStaffComboBoxSelectionChangeCommitted);
            _replacementHipaaOfficerSearchableComboBox.Format += new ListControlConvertEventHandler(OnProviderStaffSearchableComboBox);
            //
            // _aboutPhoneNumberNoteLabel
            //
            _aboutPhoneNumberNoteLabel.AutoSize = true;
            _mainTableLayoutPanel.SetColumnSpan(_aboutPhoneNumberNoteLabel, 2);
            _aboutPhoneNumberNoteLabel.Location = new Point(24, 117);
            _aboutPhoneNumberNoteLabel.Margin = new Padding(24, 24, 3, 0);
            _aboutPhoneNumberNoteLabel.Name = "_aboutPhoneNumberNoteLabel";
            _aboutPhoneNumberNoteLabel.Size = new Size(299, 13);
            _aboutPhoneNumberNoteLabel.TabIndex = 6;
            _aboutPhoneNumberNoteLabel.Text = "<Resources.InactivateProviderAboutPnoneNumberNoteText>";
            //
            // _replaceHelpProvider
            //
            _replaceHelpProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            _replaceHelpProvider.ContainerControl = this;
            //
            // _footerTextControl
            //
            _footerTextControl.BackColor = Color.FromArgb(255, 255, 153);
            _footerTextControl.BorderColor = Color.FromArgb(255, 255, 153);
            _footerTextControl.BorderStyle = BorderStyle.None;
            _footerTextControl.Cursor = Cursors.Default;
            _footerTextControl.Dock = DockStyle.Bottom;
            _footerTextControl.DrawCustomBorder = true;
            _footerTextControl.Font = new Font("Segoe UI", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 204);
            _footerTextControl.HighlightColor = SystemColors.WindowText;
            _footerTextControl.HighlightStyle = FontStyle.Underline;
            _footerTextControl.LineSpacing = 200;
            _footerTextControl.Location = new Point(0, 401);
            _footerTextControl.Name = "_footerTextControl";
            _footerTextControl.ReadOnly = true;
            _footerTextControl.ScrollBars = RichTextBoxScrollBars.None;
            _footerTextControl.Size = new Size(638, 13);
            _footerTextControl.TabIndex = 7;
            _footerTextControl.TabStop = false;
            _footerTextControl.Text = "Resources.InactivateProviderAboutPnoneNumberNoteText";
            _footerTextControl.TextMargin = new Margins(5, 0, 5, 0);
            _footerTextControl.UseParentBackground = false;
            _footerTextControl.UseTransparentBackground = false;
            //
            // ReplacePracticeContactsView
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_mainTableLayoutPanel);
            Controls.Add(_footerTextControl);
            MinimumSize = new Size(0, 205);
            Name = "ReplacePracticeContactsView";
            Size = new Size(638, 414);
            _mainTableLayoutPanel.ResumeLayout(false);
            _mainTableLayoutPanel.PerformLayout();
            ((ISupportInitialize)_replaceHelpProvider).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// Initializes the help icon that will display for additional information or help.
        /// </summary>
        private void InitializeHelpIcon()
		{
			// Replaces the ErrorProvider's default error glyph with the help icon.
			_replaceHelpProvider.Icon = Resources.Help;

			// Leaves 5 pixels between the combo box and its icon.
			_replaceHelpProvider.SetIconPadding(_replacementAdminContactSearchableComboBox, 5);
			// Setting a non-empty message makes the icon appear with this text as its tooltip;
			// nothing in this class clears it, so it stays visible.
			_replaceHelpProvider.SetError(_replacementAdminContactSearchableComboBox, Resources.InactivateProviderFilterProvidersStaffHelpText);

			_replaceHelpProvider.SetIconPadding(_replacementHipaaOfficerSearchableComboBox, 5);
			_replaceHelpProvider.SetError(_replacementHipaaOfficerSearchableComboBox, Resources.InactivateProviderFilterProvidersStaffHelpText);

		}

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private void InitializeData()
		{
			_footerTextControl.Text = Resources.InactivateProviderBackupDatabaseNotificationText;
			// Selects all the text so the right indent on the next line applies to every
			// paragraph, not just the caret position.
			_footerTextControl.SelectAll();
			_footerTextControl.SelectionRightIndent = 5;
			// Highlight is given the word "not"; the control's HighlightStyle and HighlightColor
			// were set to Underline and WindowText in InitializeComponent.
			_footerTextControl.Highlight("not");

			// Replaces the placeholder text set in InitializeComponent with the resource text.
			_aboutPhoneNumberNoteLabel.Text = Resources.InactivateProviderAboutPnoneNumberNoteText;
		}

		/// <summary>
		/// Handles the ListControlConvertEvent event of the ProviderStaffSearchableComboBox
		/// and formats the displayed text to include information about roles the staff member can play.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="ListControlConvertEventArgs"/> instance containing the event data.</param>
		private void OnProviderStaffSearchableComboBox(object sender, ListControlConvertEventArgs e)
		{
			// Items that do not implement IStaffComboBoxItemInfo get a null display value.
			e.Value = (e.ListItem as SearchableComboBoxHelpers.IStaffComboBoxItemInfo)?.GetProviderDisplayString();
		}

		/// <summary>
		/// Invokes the ValidateCanNextRequest event when the selection changes.
		/// </summary>
		/// <param name="sender">The source parameter.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void OnProviderStaffComboBoxSelectionChangeCommitted(object sender, EventArgs e)
		{
			// The event field starts as an empty delegate, so it is never null and can be invoked
			// without a check.
			ValidateCanNextRequest(this, ViewActionRequestEventArgs.Empty);
		}

		/// <summary>
		/// Sets the explanatory paragraph based on the provider
		/// being an HIPAA Officer/Admin Contact or just one of them.
		/// </summary>
		/// <param name="provider">The provider.</param>
		private void SetPracticeContactsMessage(Staff provider)
		{
			// Stays empty when neither flag is set and the page is not in the designer, which
			// blanks the status label.
			var message = string.Empty;

			// In the designer the combined text is used, so the label shows content even though
			// both flags are false. For example, with both flags true at run time the combined
			// resource text is used with the provider's Id.
			if ((ShouldUpdateAdministrativeContact && ShouldUpdateHipaaOfficer) || this.IsDesignTime())
			{
				// A null provider passes a null Id, which string.Format writes as an empty string.
				message = string.Format(Resources.InactivateProviderIsAdminContactAndHipaaOfficerText, provider?.Id);
			}
			else if (ShouldUpdateAdministrativeContact)
			{
				message = string.Format(Resources.InactivateProviderIsAdministrativeContactText, provider?.Id);
			}
			else if (ShouldUpdateHipaaOfficer)
			{
				message = string.Format(Resources.InactivateProviderIsHipaaOfficerText, provider?.Id);
			}

			_providerStatusLabel.Text = message;
		}

		/// <summary>
		/// Shows or Hides the Administrative Contact controls.
		/// </summary>
		/// <param name="shouldUpdateAdministrativeContact">if set to <c>true</c> [should update administrative contact].</param>
		private void SetAdministrativeContactControls(bool shouldUpdateAdministrativeContact)
		{
			if (shouldUpdateAdministrativeContact)
			{
				// Keeps the current selection; the label and combo box stay in the table.
				_replacementAdminContactSearchableComboBox.SelectedItem = ReplacementAdministrativeContact;
			}
			else
			{
				// The table's rows use default auto-size styles, so once both controls are removed
				// that row takes no height and later rows move up.
				_mainTableLayoutPanel.Controls.Remove(_administrativeContactLabel);
				_mainTableLayoutPanel.Controls.Remove(_replacementAdminContactSearchableComboBox);
			}
		}

		/// <summary>
		/// Shows or Hides the Hipaa Officer controls.
		/// </summary>
		/// <param name="shouldUpdateHipaaOfficer">if set to <c>true</c> [should update HIPAA officer].</param>
		private void SetHipaaOfficerControls(bool shouldUpdateHipaaOfficer)
		{
			if (shouldUpdateHipaaOfficer)
			{
				_replacementHipaaOfficerSearchableComboBox.SelectedItem = ReplacementHipaaOfficer;
			}
			else
			{
				// Same as the administrative contact case: the auto-sized row collapses once its
				// controls are gone.
				_mainTableLayoutPanel.Controls.Remove(_hipaaOfficerLabel);
				_mainTableLayoutPanel.Controls.Remove(_replacementHipaaOfficerSearchableComboBox);
			}
		}

		#endregion Private Methods

		#region Event Delegate Methods Implementation

		/// <summary>
		/// Occurs when asking the view to validate wheter the user can navigate next.
		/// This event should be hooked and the CanNext property should be set by the handling code
		/// to indicate whether it's ok for the presenter to execute a wizard.Next().
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public event ViewActionRequestEventHandler ValidateCanNextRequest = delegate { };

        #endregion Event Delegate Methods Implementation

        #endregion Methods
        #region Interface Forwards


        #region IWizardPageView interface forwards
        /// <summary>
        /// Explicit interface implementations that route subscriptions made through IWizardPageView
        /// to the base class's NavigatedFrom and NavigatedTo events.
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
        #endregion IWizardPageView interface forwards


        #endregion
    }
}

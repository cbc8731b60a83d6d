/*
 * WPF user control behind the form for editing one user record, operated through its IUserView
 * members. The caller fills fields with the Set methods, toggles buttons and per-field validity
 * icons, and reads back the provider type, email and admin flag. Button clicks and changes to
 * provider type, email and the admin check box are relayed as this control's own events, each
 * raised through a protected virtual On method with this control as sender. SetProduct rearranges
 * grid rows and captions for the Erx product. ClearUI empties every field and hides every validity
 * icon.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using BRIVINO.ePrescribe.Data.Common;
using BRIVINO.ePrescribe.UI.Common;

namespace BRIVINO.ePrescribe.UI.Default {
    /// <summary>
    /// Interaction logic for UserView.xaml
    /// </summary>
    public partial class UserView : UserControl, IUserView {
		#region Constants

        /// <summary>
        /// Caption for the three lookup buttons when the product is not Erx; SetProduct swaps
        /// between this and the specialty caption.
        /// </summary>
        private const string LookupButtonContent = ">>";
        /// <summary>
        /// Caption for the same three lookup buttons when SetProduct receives ProductType.Erx.
        /// </summary>
        private const string SpecialtyLookupButtonContent = "...";
        /// <summary>
        /// Provider label text for non-Erx products; in WPF label content the underscore makes the
        /// next letter the access key.
        /// </summary>
        private const string ProviderLabelContent = "_User:";
        /// <summary>
        /// Provider label text for Erx, which has no access key.
        /// </summary>
        private const string SpecialtyProviderLabelContent = "Provider:";

		#endregion

		#region Events
		/// <summary>
		/// Each event is raised by the matching On method below with this control as sender and the
		/// original event args passed through.
		/// </summary>
		public event EventHandler SaveClicked;
        public event EventHandler CancelClicked;
        public event EventHandler DisableClicked;
        public event EventHandler SelectLogonUserClicked;
        public event EventHandler LinkUserClicked;
        public event EventHandler SelectProviderClicked;
        public event EventHandler ProviderTypeChanged;
        /// <summary>
        /// These two keep their WPF argument types, so subscribers receive the original
        /// TextChangedEventArgs or RoutedEventArgs.
        /// </summary>
        public event TextChangedEventHandler EmailChanged;
        public event RoutedEventHandler AdminCheckedChanged;
		#endregion

		#region Constructors
        public UserView() {
            InitializeComponent();
            // Subscriptions follow InitializeComponent because the named controls exist only after
            // it has run.
            provTypeCombo.SelectionChanged += new SelectionChangedEventHandler(provTypeCombo_SelectionChanged);
            emailTextBox.TextChanged += new TextChangedEventHandler(emailTextBox_TextChanged);
            // Checked and Unchecked share one handler, so AdminCheckedChanged fires on every
            // toggle and subscribers must read the new state with GetAdminChecked.
            adminCheckBox.Checked += new RoutedEventHandler(adminCheckBox_CheckedChanged);
            adminCheckBox.Unchecked += new RoutedEventHandler(adminCheckBox_CheckedChanged);
        }
		#endregion

		#region Public Properties
        public Window ParentWindow {
            get {
                // Looks the hosting window up on every read; the result is null while the control
                // is not inside a window.
                return Window.GetWindow(this);
            }
        }
		#endregion

		#region Public Methods
        public void ShowView() {
            this.Visibility = Visibility.Visible;
        }

        public void HideView() {
            // Collapsed rather than Hidden, so the control gives up its layout space.
            this.Visibility = Visibility.Collapsed;
        }

        public void SetProduct(ProductType productType) {
            // The location label comes from ProductInformation with a colon appended, for every
            // product.
            locationLabel.Content = ProductInformation.GetLocationDescriptor(productType, false) + ":";

            // For Erx the logon user and provider rows are shown, and the license fields are
            // moved: DEA schedule to row 2, provider and state license to row 3, state expiration
            // to 4, license state to 5 and NPI to 6.
            if (productType == ProductType.Erx) {
                logonUserLabel.Visibility = Visibility.Visible;
                logonUserPanel.Visibility = Visibility.Visible;
                providerLabel.Visibility = Visibility.Visible;
                providerPanel.Visibility = Visibility.Visible;
                providerLabel.SetValue(Grid.RowProperty, 3);
                providerPanel.SetValue(Grid.RowProperty, 3);
                // A star height is a share of the remaining grid space, so .11 gives the extra row
                // a small share, while the non-Erx branch sets 0 and gives it none.
                extraGridRow.Height = new GridLength(.11, GridUnitType.Star);
                deaScheduleLabel.SetValue(Grid.RowProperty, 2);
                deaSchedulePanel.SetValue(Grid.RowProperty, 2);
                stateLicenseLabel.SetValue(Grid.RowProperty, 3);
                stateLicensePanel.SetValue(Grid.RowProperty, 3);
                stateExpirationLabel.SetValue(Grid.RowProperty, 4);
                stateExpirationPanel.SetValue(Grid.RowProperty, 4);
                stateLicenseState.SetValue(Grid.RowProperty, 5);
                stateLicenseStatePanel.SetValue(Grid.RowProperty, 5);
                npiLabel.SetValue(Grid.RowProperty, 6);
                npiPanel.SetValue(Grid.RowProperty, 6);

                // All three lookup buttons and the provider label switch to the specialty
                // captions.
                providerButton.Content = SpecialtyLookupButtonContent;
                logonUserButton.Content = SpecialtyLookupButtonContent;
                eRxUserButton.Content = SpecialtyLookupButtonContent;
                providerLabel.Content = SpecialtyProviderLabelContent;
            }
            else {
                // This branch changes only the logon user row, the extra row height and the
                // captions; grid row positions and provider visibility keep whatever values they
                // already hold.
                logonUserLabel.Visibility = Visibility.Collapsed;
                logonUserPanel.Visibility = Visibility.Collapsed;
                extraGridRow.Height = new GridLength(0, GridUnitType.Star);

                providerButton.Content = LookupButtonContent;
                logonUserButton.Content = LookupButtonContent;
                eRxUserButton.Content = LookupButtonContent;
                providerLabel.Content = ProviderLabelContent;
            }
        }

        /// <summary>
        /// Resets inputs to empty or unchecked. Where a value actually changes, it also raises
        /// EmailChanged, ProviderTypeChanged and AdminCheckedChanged through the handlers attached
        /// in the constructor.
        /// </summary>
        public void ClearUI() {
            siteTextBox.Text = "";
            logonUserTextBox.Text = "";
            providerTextBox.Text = "";
            // Index 0 is the first entry of the list given to SetProviderTypeSource.
            provTypeCombo.SelectedIndex = 0;
            eRxUserTextBox.Text = "";
            adminCheckBox.IsChecked = false;
            emailTextBox.Text = "";
            uploadStatusTextBox.Text = "";
            deaLicenseTextBox.Text = "";
            deaExpirationTextBox.Text = "";
            dea2CheckBox.IsChecked = false;
            dea3CheckBox.IsChecked = false;
            dea4CheckBox.IsChecked = false;
            dea5CheckBox.IsChecked = false;
            stateLicenseTextBox.Text = "";
            stateExpirationTextBox.Text = "";
            stateLicenseStateTextBox.Text = "";
            npiTextBox.Text = "";
            messageLabel.Content = "";
            // Passing true hides each validity icon and drops its tooltip, so the empty message is
            // never displayed.
            SetValidity(logonUserInvalidImage, true, "");
            SetValidity(providerInvalidImage, true, "");
            SetValidity(provTypeInvalidImage, true, "");
            SetValidity(eRxUserInvalidImage, true, "");
            SetValidity(emailInvalidImage, true, "");
            SetValidity(deaLicenseInvalidImage, true, "");
            SetValidity(deaExpirationInvalidImage, true, "");
            SetValidity(deaScheduleInvalidImage, true, "");
            SetValidity(stateLicenseInvalidImage, true, "");
            SetValidity(stateExpirationInvalidImage, true, "");
            SetValidity(stateLicenseStateInvalidImage, true, "");
            SetValidity(npiInvalidImage, true, "");
        }

        public void SetSite(string text) {
            siteTextBox.Text = text;
        }

        public void SetProvider(string text) {
            providerTextBox.Text = text;
        }

        public void SetLogonUser(string text) {
            logonUserTextBox.Text = text;
        }

        public void SetProviderType(BasicListItem providerType) {
            // Matches on BasicListItem.Value through the "Value" path set in
            // SetProviderTypeSource. A Value not in the list leaves no selection, a null argument
            // throws here, and a changed selection raises ProviderTypeChanged.
            provTypeCombo.SelectedValue = providerType.Value;
        }

        public void SetEprescribeUserName(string text) {
            eRxUserTextBox.Text = text;
        }

        public void SetAdministratorChecked(bool adminChecked) {
            // Setting the box from code raises AdminCheckedChanged when the state changes, just as
            // a user click does.
            adminCheckBox.IsChecked = adminChecked;
        }

        public void SetEmail(string text) {
            // Changing the text from code also raises EmailChanged.
            emailTextBox.Text = text;
        }

        public void SetUploadStatus(string status) {
            uploadStatusTextBox.Text = status;
        }

        public void SetDeaLicense(string text) {
            deaLicenseTextBox.Text = text;
        }

        public void SetDeaLicenseExpiration(string text) {
            deaExpirationTextBox.Text = text;
        }

        public void SetDeaSched2Checked(bool sched2Checked) {
            dea2CheckBox.IsChecked = sched2Checked;
        }

        public void SetDeaSched3Checked(bool sched3Checked) {
            dea3CheckBox.IsChecked = sched3Checked;
        }

        public void SetDeaSched4Checked(bool sched4Checked) {
            dea4CheckBox.IsChecked = sched4Checked;
        }

        public void SetDeaSched5Checked(bool sched5Checked) {
            dea5CheckBox.IsChecked = sched5Checked;
        }

        public void SetStateLicense(string text) {
            stateLicenseTextBox.Text = text;
        }

        public void SetStateLicenseExpiration(string text) {
            stateExpirationTextBox.Text = text;
        }

        public void SetStateLicenseState(string text) {
            stateLicenseStateTextBox.Text = text;
        }

        public void SetNpi(string text) {
            npiTextBox.Text = text;
        }

        public void SetMessage(string text) {
            messageLabel.Content = text;
        }

        /// <summary>
        /// Returns the selected item as a BasicListItem, or null when nothing is selected. If the
        /// selected item is of another type, the failed cast is swallowed and null is returned as
        /// well.
        /// </summary>
        public BasicListItem GetProviderType() {
            BasicListItem returnItem = null;

            try {
                returnItem = (BasicListItem)provTypeCombo.SelectedItem;
            }
            catch {
                // Don't care about exceptions, just return null
            }

            return returnItem;
        }

        /// <summary>
        /// Each Set...Validity method forwards to SetValidity with the icon beside its own field.
        /// </summary>
        public void SetProviderValidity(bool isValid, string invalidMessage) {
            SetValidity(providerInvalidImage, isValid, invalidMessage);
        }

        public void SetLogonUserValidity(bool isValid, string invalidMessage) {
            SetValidity(logonUserInvalidImage, isValid, invalidMessage);
        }

        public void SetProviderTypeValidity(bool isValid, string invalidMessage) {
            SetValidity(provTypeInvalidImage, isValid, invalidMessage);
        }

        public void SetEprescribeUserNameValidity(bool isValid, string invalidMessage) {
            SetValidity(eRxUserInvalidImage, isValid, invalidMessage);
        }

        public void SetEmailValidity(bool isValid, string invalidMessage) {
            SetValidity(emailInvalidImage, isValid, invalidMessage);
        }

        public void SetDeaLicenseValidity(bool isValid, string invalidMessage) {
            SetValidity(deaLicenseInvalidImage, isValid, invalidMessage);
        }

        public void SetDeaLicenseExpirationValidity(bool isValid, string invalidMessage) {
            SetValidity(deaExpirationInvalidImage, isValid, invalidMessage);
        }

        public void SetDeaSchedCheckedValidity(bool isValid, string invalidMessage) {
            SetValidity(deaScheduleInvalidImage, isValid, invalidMessage);
        }

        public void SetStateLicenseValidity(bool isValid, string invalidMessage) {
            SetValidity(stateLicenseInvalidImage, isValid, invalidMessage);
        }

        public void SetStateLicenseExpirationValidity(bool isValid, string invalidMessage) {
            SetValidity(stateExpirationInvalidImage, isValid, invalidMessage);
        }

        public void SetStateLicenseStateValidity(bool isValid, string invalidMessage) {
            SetValidity(stateLicenseStateInvalidImage, isValid, invalidMessage);
        }

        public void SetNpiValidity(bool isValid, string invalidMessage) {
            SetValidity(npiInvalidImage, isValid, invalidMessage);
        }

        /// <summary>
        /// Valid hides the icon and clears its tooltip. Invalid shows the icon with a new tooltip
        /// that holds the message; for example, SetEmailValidity(false, "Required") shows the email
        /// icon, and hovering over it shows "Required".
        /// </summary>
        private void SetValidity(Image image, bool isValid, string invalidMessage) {
            if (isValid == true) {
                // Hidden, not Collapsed, keeps the icon's space, so the form does not shift as
                // fields become valid or invalid.
                image.Visibility = Visibility.Hidden;
                image.ToolTip = null;
            }
            else {
                image.Visibility = Visibility.Visible;
                ToolTip newToolTip = new ToolTip();
                newToolTip.Content = invalidMessage;
                image.ToolTip = newToolTip;	
            }
        }

        public void SetDisableButtonEnabled(bool enabled) {
            disableButton.IsEnabled = enabled;
        }

        public void SetSaveButtonEnabled(bool enabled) {
            saveButton.IsEnabled = enabled;
        }

        public void SetCancelButtonEnabled(bool enabled) {
            cancelButton.IsEnabled = enabled;
        }

        public void SetSelectProviderButtonEnabled(bool enabled) {
            providerButton.IsEnabled = enabled;
        }

        public void SetLinkUserButtonEnabled(bool enabled) {
            eRxUserButton.IsEnabled = enabled;
        }

        public void SetSelectLogonUserButtonEnabled(bool enabled) {
            logonUserButton.IsEnabled = enabled;
        }

        public void SetUpdateStatusColor(Brush brush) {
            // Sets the foreground brush of the upload status text box.
            uploadStatusTextBox.Foreground = brush;
        }

        public void SetProviderTypeSource(System.Collections.Generic.List<BasicListItem> providerList) {
            // Replacing ItemsSource can change the selection and so raise ProviderTypeChanged.
            provTypeCombo.ItemsSource = providerList;
            // The "Value" path lets SelectedValue, and therefore SetProviderType, work with
            // BasicListItem.Value instead of item references.
            provTypeCombo.SelectedValuePath = "Value";
        }

        public bool GetAdminChecked() {
            // Only an explicit true counts; a null (indeterminate) IsChecked returns false.
            return adminCheckBox.IsChecked == true;
        }

        public void SetSaveButtonContent(string content) {
            saveButton.Content = content;
        }

        public void SetProgressVisibility(Visibility visiblity) {
            // Applies whatever Visibility the caller passes, so Hidden and Collapsed both work
            // here.
            circularProgressBar1.Visibility = visiblity;
        }

        public void SetEmailEnabled(bool newValue) {
            emailTextBox.IsEnabled = newValue;
        }

        public string GetEmail() {
            // Returns the raw text as typed, untrimmed and possibly empty.
            return emailTextBox.Text;
        }

        public void SetProviderTypeEnabled(bool enabled) {
            provTypeCombo.IsEnabled = enabled;
        }
		#endregion

        /// <summary>
        /// Each click handler hands its RoutedEventArgs unchanged to the matching On method, which
        /// raises the public event.
        /// </summary>
        private void cancelButton_Click(object sender, RoutedEventArgs e) {
            OnCancelClicked(e);
        }

        /// <summary>
        /// The handler named for the ok button raises SaveClicked.
        /// </summary>
        private void okButton_Click(object sender, RoutedEventArgs e) {
            OnSaveClicked(e);
        }

        private void disableButton_Click(object sender, RoutedEventArgs e) {
            OnDisableClicked(e);
        }

        private void logonUserButton_Click(object sender, RoutedEventArgs e) {
            OnSelectLogonUserClicked(e);
        }

        private void eRxUserButton_Click(object sender, RoutedEventArgs e) {
            OnLinkUserClicked(e);
        }

        private void providerButton_Click(object sender, RoutedEventArgs e) {
            OnSelectProviderClicked(e);
        }

        private void emailTextBox_TextChanged(object sender, TextChangedEventArgs e) {
            OnEmailChanged(e);
        }

        /// <summary>
        /// Each On method checks for subscribers before raising, because invoking a null delegate
        /// throws; derived classes can override it to intercept the event.
        /// </summary>
        protected virtual void OnEmailChanged(TextChangedEventArgs e) {
            if (EmailChanged != null) {
                EmailChanged(this, e);
            }
        }

        protected virtual void OnSaveClicked(EventArgs e) {
            if (SaveClicked != null) {
                SaveClicked(this, e);
            }
        }

        protected virtual void OnCancelClicked(EventArgs e) {
            if (CancelClicked != null) {
                CancelClicked(this, e);
            }
        }

        protected virtual void OnDisableClicked(EventArgs e) {
            if (DisableClicked != null) {
                DisableClicked(this, e);
            }
        }

        protected virtual void OnSelectLogonUserClicked(EventArgs e) {
            if (SelectLogonUserClicked != null) {
                SelectLogonUserClicked(this, e);
            }
        }

        protected virtual void OnLinkUserClicked(EventArgs e) {
            if (LinkUserClicked != null) {
                LinkUserClicked(this, e);
            }
        }

        protected virtual void OnSelectProviderClicked(EventArgs e) {
            if (SelectProviderClicked != null) {
                SelectProviderClicked(this, e);
            }
        }

        /// <summary>
        /// Fires for any selection change, including those caused by ClearUI, SetProviderType and a
        /// new ItemsSource, not only for picks the user makes.
        /// </summary>
        private void provTypeCombo_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            OnProviderTypeChanged(e);
        }

        protected virtual void OnProviderTypeChanged(EventArgs e) {
            if (ProviderTypeChanged != null) {
                ProviderTypeChanged(this, e);
            }
        }

        /// <summary>
        /// Checked and Unchecked both arrive here, so the event alone does not tell handlers which
        /// way the box moved.
        /// </summary>
        private void adminCheckBox_CheckedChanged(object sender, RoutedEventArgs e) {
            OnAdminChecked(e);
        }

        /// <summary>
        /// Despite its name, this method raises AdminCheckedChanged for both directions of the
        /// toggle.
        /// </summary>
        protected virtual void OnAdminChecked(RoutedEventArgs e) {
            if (AdminCheckedChanged != null) {
                AdminCheckedChanged(this, e);
            }
        }
    }
}

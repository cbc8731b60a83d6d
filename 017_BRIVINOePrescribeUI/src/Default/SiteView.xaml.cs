/*
 * Edits one site's details for whatever drives it through ISiteView. Field values, validation
 * markers, button captions and button states are written in through setters, the chosen time zone
 * is read back with GetTimeZone, and the buttons and the time zone combo raise events. The
 * noEvents flag is the only state the class keeps itself. It is set around programmatic time zone
 * selection, so only user changes raise TimeZoneChanged. SetProduct decides which time zone
 * control is visible (combo for Advanced, text box for Mail, Connectivity and Foxit) and
 * rearranges the grid for Connectivity and Foxit. Each button handler forwards to a protected
 * virtual On... method that raises an EventHandler event with this view as sender.
 */
using System.Windows.Media;
using BRIVINO.ePrescribe.Data.Common;
using BRIVINO.ePrescribe.UI.Common;
using System;
using System.Windows;
using System.Windows.Controls;

namespace BRIVINO.ePrescribe.UI.Default
{
    public partial class SiteView : UserControl, ISiteView
    {
        /// <summary>
        /// Lookup button captions set by SetProduct: "&gt;&gt;" for Mail and "..." for Advanced.
        /// Connectivity and Foxit leave the captions as they are.
        /// </summary>
        private const string LookupButtonContent = ">>";
        private const string SpecialtyLookupButtonContent = "...";
        /// <summary>
        /// True only while SetTimeZone selects a combo item itself. timeZoneCombo_SelectionChanged
        /// checks it to drop the SelectionChanged raised synchronously by that assignment.
        /// </summary>
        private bool noEvents;

        public SiteView()
        {
            InitializeComponent();
            timeZoneCombo.SelectionChanged += timeZoneCombo_SelectionChanged;
        }

        public void ShowView()
        {
            Visibility = Visibility.Visible;
        }

        public void HideView()
        {
            Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Blanks every text field and the message, and hides all seven invalid markers. Hidden
        /// rather than Collapsed keeps each marker's space, so fields do not shift when a marker
        /// appears later. The combo's selection is not touched, so GetTimeZone still returns the
        /// earlier choice after this call.
        /// </summary>
        public void ClearUI()
        {
            locationTextBox.Text = "";
            address1TextBox.Text = "";
            phoneTextBox.Text = "";
            faxTextBox.Text = "";
            timeZoneTextBox.Text = "";
            groupingTextBox.Text = "";
            memberOfTextBox.Text = "";
            statusTextBox.Text = "";
            messageLabel.Content = "";

            siteNameInvalidImage.Visibility = Visibility.Hidden;
            addressInvalidImage.Visibility = Visibility.Hidden;
            phoneInvalidImage.Visibility = Visibility.Hidden;
            groupingInvalidImage.Visibility = Visibility.Hidden;
            memberOfInvalidImage.Visibility = Visibility.Hidden;
            faxInvalidImage.Visibility = Visibility.Hidden;
            timeZoneInvalidImage.Visibility = Visibility.Hidden;
        }

        public void SetSiteName(String siteName)
        {
            locationTextBox.Text = siteName;
        }

        public void SetAddress(String address)
        {
            address1TextBox.Text = address;
        }

        public void SetPhoneNumber(String phoneNumber)
        {
            phoneTextBox.Text = phoneNumber;
        }

        public void SetUploadStatus(String uploadStatus)
        {
            statusTextBox.Text = uploadStatus;
        }

        public void SetGrouping(String grouping)
        {
            groupingTextBox.Text = grouping;
        }

        public void SetMemberOf(String memberOf)
        {
            memberOfTextBox.Text = memberOf;
        }

        public void SetFaxNumber(String faxNumber)
        {
            faxTextBox.Text = faxNumber;
        }

        /// <summary>
        /// Writes the value to both time zone controls, since SetProduct leaves only one of them
        /// visible.
        /// </summary>
        public void SetTimeZone(String timeZone)
        {
            timeZoneTextBox.Text = timeZone;
            // Raised around the combo assignment so this update does not come back as
            // TimeZoneChanged. For example, SetTimeZone("A") while "B" is selected changes the
            // selection and SelectionChanged fires, but the handler sees noEvents true and raises
            // nothing.
            noEvents = true;
            timeZoneCombo.SelectedItem = timeZone;
            noEvents = false;
        }

        public void SetMessage(String message)
        {
            messageLabel.Content = message;
        }

        public void SetSiteNameValidity(Boolean isValid, String invalidMessage)
        {
            SetValidity(siteNameInvalidImage, isValid, invalidMessage);
        }

        public void SetAddressValidity(Boolean isValid, String invalidMessage)
        {
            SetValidity(addressInvalidImage, isValid, invalidMessage);
        }

        public void SetPhoneNumberValidity(Boolean isValid, String invalidMessage)
        {
            SetValidity(phoneInvalidImage, isValid, invalidMessage);
        }

        public void SetGroupingValidity(Boolean isValid, String invalidMessage)
        {
            SetValidity(groupingInvalidImage, isValid, invalidMessage);
        }

        public void SetMemberOfValidity(Boolean isValid, String invalidMessage)
        {
            SetValidity(memberOfInvalidImage, isValid, invalidMessage);
        }

        public void SetFaxNumberValidity(Boolean isValid, String invalidMessage)
        {
            SetValidity(faxInvalidImage, isValid, invalidMessage);
        }

        public void SetTimeZoneValidity(Boolean isValid, String invalidMessage)
        {
            SetValidity(timeZoneInvalidImage, isValid, invalidMessage);
        }

        /// <summary>
        /// Shared by the seven Set...Validity methods. A valid field hides its marker and drops the
        /// tooltip. An invalid field shows the marker with a new ToolTip whose content is
        /// invalidMessage, so hovering the marker shows the reason.
        /// </summary>
        private void SetValidity(Image image, Boolean isValid, String invalidMessage)
        {
            if (isValid)
            {
                image.Visibility = Visibility.Hidden;
                image.ToolTip = null;
            }
            else
            {
                image.Visibility = Visibility.Visible;
                var toolTip = new ToolTip {Content = invalidMessage};
                image.ToolTip = toolTip;
            }
        }

        public void SetProduct(ProductType productType)
        {
            // The label text comes from ProductInformation with a colon appended, and this runs
            // for every product type, including types the switch below has no case for.
            locationLabel.Content = ProductInformation.GetLocationDescriptor(productType, false) + ":";

            // Types without a case change nothing beyond the location label.
            switch (productType)
            {
                case ProductType.Advanced:
                    groupingButton.Content = SpecialtyLookupButtonContent;
                    memberOfButton.Content = SpecialtyLookupButtonContent;
                    timeZoneCombo.Visibility = Visibility.Visible;
                    timeZoneTextBox.Visibility = Visibility.Collapsed;
                    break;

                case ProductType.Mail:
                    groupingButton.Content = LookupButtonContent;
                    memberOfButton.Content = LookupButtonContent;
                    timeZoneCombo.Visibility = Visibility.Collapsed;
                    timeZoneTextBox.Visibility = Visibility.Visible;
                    break;

                // Connectivity and Foxit collapse grouping and member-of. Phone and fax move to
                // columns 3 and 4 of rows 0 and 1. Status moves to columns 1 and 2 of row 2, and
                // the time zone label and panel move to row 2 as well. No other case sets these
                // positions or visibilities back, so this layout stays if SetProduct is later
                // called with another type.
                case ProductType.Connectivity:
                case ProductType.Foxit:
                    groupingLabel.Visibility = Visibility.Collapsed;
                    groupingPanel.Visibility = Visibility.Collapsed;
                    memberLabel.Visibility = Visibility.Collapsed;
                    memberPanel.Visibility = Visibility.Collapsed;
                    timeZoneCombo.Visibility = Visibility.Collapsed;
                    timeZoneTextBox.Visibility = Visibility.Visible;

                    phoneLabel.SetValue(Grid.ColumnProperty, 3);
                    phoneLabel.SetValue(Grid.RowProperty, 0);
                    phonePanel.SetValue(Grid.ColumnProperty, 4);
                    phonePanel.SetValue(Grid.RowProperty, 0);

                    faxLabel.SetValue(Grid.ColumnProperty, 3);
                    faxLabel.SetValue(Grid.RowProperty, 1);
                    faxPanel.SetValue(Grid.ColumnProperty, 4);
                    faxPanel.SetValue(Grid.RowProperty, 1);

                    statusLabel.SetValue(Grid.ColumnProperty, 1);
                    statusLabel.SetValue(Grid.RowProperty, 2);
                    statusPanel.SetValue(Grid.ColumnProperty, 2);
                    statusPanel.SetValue(Grid.RowProperty, 2);
                    timeZonePanel.SetValue(Grid.RowProperty, 2);
                    timeZoneLabel.SetValue(Grid.RowProperty, 2);

                    // SetDisableButtonVisibility can show the disable button again after this.
                    // Width is copied from the phone box, which is NaN (auto) when the phone box
                    // has no explicit width.
                    disableButton.Visibility = Visibility.Collapsed;
                    timeZoneTextBox.Width = phoneTextBox.Width;
                    faxTextBox.Width = phoneTextBox.Width;
                    break;
            }
        }

        /// <summary>
        /// Lets the caller override the disable button's visibility, including after SetProduct has
        /// collapsed it for Connectivity and Foxit.
        /// </summary>
        public void SetDisableButtonVisibility(Visibility visibility)
        {
            disableButton.Visibility = visibility;
        }

        public void SetUsersButtonEnabled(Boolean enabled)
        {
            usersButton.IsEnabled = enabled;
        }

        public void SetOkButtonContent(String content)
        {
            okButton.Content = content;
        }

        public void SetMemberOfButtonEnabled(Boolean enabled)
        {
            memberOfButton.IsEnabled = enabled;
        }

        public void SetGroupingButtonEnabled(Boolean enabled)
        {
            groupingButton.IsEnabled = enabled;
        }

        public void SetOkButtonEnabled(Boolean enabled)
        {
            okButton.IsEnabled = enabled;
        }

        public void SetUpdateStatusColor(Brush brush)
        {
            statusTextBox.Foreground = brush;
        }

        public void SetCancelButtonEnabled(Boolean enabled)
        {
            cancelButton.IsEnabled = enabled;
        }

        public void SetCancelButtonContent(String content)
        {
            cancelButton.Content = content;
        }

        public void SetWebsiteButtonEnabled(Boolean enabled)
        {
            websiteButton.IsEnabled = enabled;
        }

        public void SetProgressVisibility(Visibility visiblity)
        {
            circularProgressBar1.Visibility = visiblity;
        }

        public void SetTimeZoneSource(String[] providerList)
        {
            // Items are the strings given, and SetTimeZone and GetTimeZone select and read those
            // same strings through SelectedItem.
            timeZoneCombo.ItemsSource = providerList;
            timeZoneCombo.SelectedValuePath = "Value";
        }

        /// <summary>
        /// Returns an empty string rather than null when nothing is selected, and otherwise the
        /// selected item's ToString, which for string items is the string itself. It reads only the
        /// combo, even when SetProduct has hidden the combo and shown the text box instead.
        /// </summary>
        public String GetTimeZone()
        {
            var tempTimeZone = "";

            if (timeZoneCombo.SelectedItem != null)
            {
                tempTimeZone = timeZoneCombo.SelectedItem.ToString();
            }

            return tempTimeZone;
        }

        public event EventHandler OkClicked;
        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            OnCancelClicked(e);
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            OnOkClicked(e);
        }

        protected virtual void OnOkClicked(EventArgs e)
        {
            // Copying the delegate first means a subscriber removed on another thread between the
            // check and the call cannot cause a null reference. Every On... method here does the
            // same.
            EventHandler handler = OkClicked;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public event EventHandler CancelClicked;

        protected virtual void OnCancelClicked(EventArgs e)
        {
            EventHandler handler = CancelClicked;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public event EventHandler UsersClicked;
        private void usersButton_Click(object sender, RoutedEventArgs e)
        {
            OnUsersClicked(e);
        }

        protected virtual void OnUsersClicked(EventArgs e)
        {
            EventHandler handler = UsersClicked;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public event EventHandler DisableClicked;
        public event EventHandler MemberOfClicked;

        private void memberOfButton_Click(object sender, RoutedEventArgs e)
        {
            OnMemberOfClicked(e);
        }

        protected virtual void OnMemberOfClicked(EventArgs e)
        {
            EventHandler handler = MemberOfClicked;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public event EventHandler GroupingClicked;

        /// <summary>
        /// The grouping and member-of buttons only raise events. Their captions and enablement come
        /// from SetProduct and the Set...ButtonEnabled methods.
        /// </summary>
        private void groupingButton_Click(object sender, RoutedEventArgs e)
        {
            OnGroupingClicked(e);
        }

        protected virtual void OnGroupingClicked(EventArgs e)
        {
            EventHandler handler = GroupingClicked;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// The disable button raises DisableClicked only while visible. SetProduct collapses it for
        /// Connectivity and Foxit, and SetDisableButtonVisibility controls it otherwise.
        /// </summary>
        private void disableButton_Click(object sender, RoutedEventArgs e)
        {
            OnDisableClicked(e);
        }

        protected virtual void OnDisableClicked(EventArgs e)
        {
            EventHandler handler = DisableClicked;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public event EventHandler WebsiteClicked;

        private void websiteButton_Click(object sender, RoutedEventArgs e)
        {
            OnWebsiteClicked(e);
        }

        protected virtual void OnWebsiteClicked(EventArgs e)
        {
            EventHandler handler = WebsiteClicked;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public event EventHandler TimeZoneChanged;

        private void timeZoneCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only selections not made by SetTimeZone reach TimeZoneChanged; see noEvents.
            if (!noEvents)
            {
                OnTimeZoneChanged(e);
            }
        }

        protected virtual void OnTimeZoneChanged(EventArgs e)
        {
            EventHandler handler = TimeZoneChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public Window ParentWindow
        {
            get
            {
                // Null while this control is not inside a window.
                return (Window.GetWindow(this));
            }
        }
    }
}

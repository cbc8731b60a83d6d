/*
 * A modal WPF dialog that lets the user choose how a site is grouped, mapping three radio buttons
 * onto SiteGrouping values. A caller sets the product-specific wording with SetProduct and can
 * disable individual options. It can optionally preset the choice through SelectedGrouping, then
 * calls ShowDialog and reads SelectedGrouping back when the result is true. The OK and Cancel
 * handlers set DialogResult, which becomes the value ShowDialog returns.
 */
using System;
using System.Windows;

using BRIVINO.ePrescribe.Data.Common;

namespace BRIVINO.ePrescribe.UI.Default
{
    public partial class SelectGroupingView : Window
    {
        public SelectGroupingView()
        {
            InitializeComponent();
        }

        public SiteGrouping SelectedGrouping
        {
            get
            {
                // Starts from the enum default, so a caller gets default(SiteGrouping) when no
                // radio is checked. The checks run in sequence, so if more than one were checked
                // the later match wins, Child over Individual over StandAlone.
                SiteGrouping grouping = default(SiteGrouping);
                if (standAloneRadio.IsChecked == true) { grouping = SiteGrouping.StandAlone; }
                if (newGroupRadio.IsChecked == true) { grouping = SiteGrouping.Individual; }
                if (joinGroupRadio.IsChecked == true) { grouping = SiteGrouping.Child; }
                return grouping;
            }
            set
            {
                // Only the matching radio is checked here. Any value outside the three cases
                // leaves every radio as it was.
                switch (value)
                {
                    case SiteGrouping.StandAlone:
                        standAloneRadio.IsChecked = true;
                        break;
                    case SiteGrouping.Individual:
                        newGroupRadio.IsChecked = true;
                        break;
                    case SiteGrouping.Child:
                        joinGroupRadio.IsChecked = true;
                        break;
                    default:
                        break;
                }
            }
        }

        public Nullable<bool> ShowDialog(Window parentWindow)
        {
            // Owner is assigned only when the parent is visible. With a hidden or collapsed parent
            // the dialog still opens, just without an owner.
            if (parentWindow.Visibility == Visibility.Visible)
            {
                this.Owner = parentWindow;
            }

            // Returns true after OK and false after Cancel. A modal window closed without
            // DialogResult being set also returns false.
            return base.ShowDialog();
        }

        public void SetStandAloneAllowed(bool enabled)
        {
            // Disabling a radio does not uncheck it, so a preset SelectedGrouping can still report
            // an option the user cannot pick.
            standAloneRadio.IsEnabled = enabled;
        }

        public void SetNewGroupAllowed(bool enabled)
        {
            newGroupRadio.IsEnabled = enabled;
        }

        public void SetJoinGroupAllowed(bool enabled)
        {
            joinGroupRadio.IsEnabled = enabled;
        }

        public void SetProduct(ProductType productType)
        {
            // The false flag gives the word for the item being configured and the true flag the
            // word for the members of a group. The format strings below use them in exactly that
            // split.
            string groupDescriptor = ProductInformation.GetLocationDescriptor(productType, false);
            string locationDescriptor = ProductInformation.GetLocationDescriptor(productType, true);

            // title
            this.Title = string.Format("{0} Grouping - ePrescribe", groupDescriptor);

            // heading
            headingTextBlock.Text = string.Format("Please select {0} grouping:", groupDescriptor.ToLower());

            // warning
            warningTextBlock.Text = string.Format("Please read the following options carefully to be sure this selection is correct.   It cannot be changed after the {0} has been uploaded.", groupDescriptor.ToLower());

            // standalone label
            standAloneText.Text = string.Format("Select this option if you'd like the {0}'s patients and users to be kept separate.  Each user and patient will belong to only one {1} if you select this option.", groupDescriptor.ToLower(), groupDescriptor.ToLower());

            // new group label
            newGroupText.Text = string.Format("Select this option if you'd like the {0} to become the primary {0} for a new group of {1}.  Patients and users will be shared with all {1} that are part of this group.", groupDescriptor.ToLower(), locationDescriptor.ToLower());

            // join group label
            joinGroupText.Text = string.Format("Select this option if you'd like the {0} to be added to an existing group.  Patients and users will be shared with all {1} that are part of this group.", groupDescriptor.ToLower(), locationDescriptor.ToLower());
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // A true result is the caller's signal to read SelectedGrouping; Cancel below yields
            // false instead.
            this.DialogResult = true;
            this.Close();
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }
    }
}

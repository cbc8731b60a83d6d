/*
 * A modal logon-user picker that acts as a passive view behind ISelectLogonUserView. It only
 * raises events and exposes state, and leaves filtering and button decisions to whoever
 * subscribes. Typing in the id box raises IdTextChanged, and changing the grid selection raises
 * LogonUserSelectionChanged. The listener then reads IdText and SelectedLogonUser and calls
 * SetSelectButtonEnabled. The dialog result tells whether Select or Cancel closed the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using BRIVINO.ePrescribe.Data.Common;
using BRIVINO.ePrescribe.UI.Common;

namespace BRIVINO.ePrescribe.UI.Default
{
    public partial class SelectLogonUserView : Window, ISelectLogonUserView
    {
        public SelectLogonUserView()
        {
            InitializeComponent();
            // Subscriptions come after InitializeComponent because the named controls are only
            // created by that call.
            idTextBox.TextChanged += idTextBox_TextChanged;
            logonUserDataGrid.SelectionChanged += logonUserDataGrid_SelectionChanged;
        }

        #region ISelectLogonUserView Members
        public event EventHandler IdTextChanged;
        public event EventHandler LogonUserSelectionChanged;

        public Nullable<bool> ShowDialog(Window parentWindow)
        {
            // Unlike SelectGroupingView, the owner is set regardless of the parent's visibility.
            Owner = parentWindow;
            return base.ShowDialog();
        }

        public void SetLogonUserDataGridSource(ListCollectionView logonUserList)
        {
            logonUserDataGrid.ItemsSource = logonUserList;
            // Sorting goes through the grid's Items view, ascending on the item property
            // NumericId. SortDescriptions is not cleared here, so entries added by earlier calls
            // remain.
            logonUserDataGrid.Items.SortDescriptions.Add(new System.ComponentModel.SortDescription("NumericId", System.ComponentModel.ListSortDirection.Ascending));
        }

        public string IdText
        {
            get
            {
                return idTextBox.Text;
            }
        }

        public LogonUser SelectedLogonUser
        {
            get
            {
                LogonUser logonUser = null;
                // A selected item that is not a LogonUser makes the cast throw, and the empty
                // catch turns that into null. No selection also gives null, because casting null
                // succeeds.
                try
                {
                    logonUser = (LogonUser)logonUserDataGrid.SelectedItem;
                }
                catch
                {
                }

                return logonUser;
            }
        }

        public void SetSelectButtonEnabled(bool enabled)
        {
            selectButton.IsEnabled = enabled;
        }
        #endregion ISelectLogonUserView Members

        private void idTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The TextChangedEventArgs are passed on typed as plain EventArgs. Subscribers read
            // IdText rather than the change details.
            OnIdTextChanged(e);
        }

        private void logonUserDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            OnLogonUserSelectionChanged(e);
        }

        protected virtual void OnIdTextChanged(EventArgs e)
        {
            // Copying the delegate to a local first means an unsubscribe between the null test and
            // the call cannot leave a null handler to invoke.
            EventHandler handler = IdTextChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void OnLogonUserSelectionChanged(EventArgs e)
        {
            EventHandler handler = LogonUserSelectionChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void selectButton_Click(object sender, RoutedEventArgs e)
        {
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

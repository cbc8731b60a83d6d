/*
 * Shows and edits Moneris merchant settings by binding the designer's controls to a
 * MonerisMerchantSettingsViewModel. Bind stores the cast view model and wires the store ID, API
 * token and device grid to it. Every event handler reads that stored view model, so Bind has to
 * run before any button or grid click. Button and grid clicks are forwarded to view-model commands
 * for removing the account, managing the connected device and unlinking a device.
 */
using System;
using System.Windows.Forms;
using Brivino.Gui.Mvvm.WinForms;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Gui.WinForms;
using Brivino.Pos.Moneris.Core.Settings;

namespace Brivino.Pos.Moneris.Gui.WinForms
{
    public partial class MonerisMerchantSettingsView : UserControl, IMerchantSettingsView
    {
        private MonerisMerchantSettingsViewModel ViewModel;

        public MonerisMerchantSettingsView()
        {
            InitializeComponent();
            // Keeps only the three designer columns, so no extra columns are generated for each
            // property of the bound pairs.
            dataGridViewSerialNumberAndEcrIds.AutoGenerateColumns = false;
        }

        public void Bind(IMerchantSettingsViewModel vm)
        {
            // The result is null if the view model passed in is not a
            // MonerisMerchantSettingsViewModel.
            ViewModel = vm as MonerisMerchantSettingsViewModel;
            BindStoreId();
            BindApiToken();
            BindSerialNumbersAndEcrIds();
        }

        public Control GetView()
        {
            return this;
        }

        private void BindStoreId()
        {
            BindingHelper.CreateBinding(textBoxStoreId.DataBindings, "Text", ViewModel, "StoreId", true, DataSourceUpdateMode.OnPropertyChanged);
            // Locking the store ID makes the box read-only.
            BindingHelper.CreateBinding(textBoxStoreId.DataBindings, "ReadOnly", ViewModel, "LockStoreId", true, DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.CreateBinding(textBoxStoreId.DataBindings, "TextIsValid", ViewModel, "StoreIdIsValid", true, DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.CreateBinding(textBoxStoreId.DataBindings, "ShowValidationHighlight", ViewModel, "HighlightInvalidMonerisAccountSettings", true, DataSourceUpdateMode.OnPropertyChanged);
            // The same flag shows the remove button, so it is visible only while the store ID is
            // locked.
            BindingHelper.CreateBinding(buttonRemoveStoreId.DataBindings, "Visible", ViewModel, "LockStoreId");
        }

        private void BindApiToken()
        {
            BindingHelper.CreateBinding(textBoxApiToken.DataBindings, "Text", ViewModel, "ApiToken", true, DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.CreateBinding(textBoxApiToken.DataBindings, "TextIsValid", ViewModel, "ApiTokenIsValid", true, DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.CreateBinding(textBoxApiToken.DataBindings, "ShowValidationHighlight", ViewModel, "HighlightInvalidMonerisAccountSettings", true, DataSourceUpdateMode.OnPropertyChanged);
        }

        private void BindSerialNumbersAndEcrIds()
        {
            ChangeDataGridViewCellsBackgroundToTransparent();

            var bindingSource = new BindingSource(ViewModel.EcrIdAndSerialNumberPairs, null);
            dataGridViewSerialNumberAndEcrIds.DataSource = bindingSource;
            // Columns are addressed by position: the designer adds them in the order ECR ID,
            // serial number, unlink.
            dataGridViewSerialNumberAndEcrIds.Columns[0].DataPropertyName = "EcrId";
            dataGridViewSerialNumberAndEcrIds.Columns[1].DataPropertyName = "SerialNumber";
        }

        private void ChangeDataGridViewCellsBackgroundToTransparent()
        {
            // Selection colours are set to the normal colours, so a selected row looks the same as
            // an unselected one.
            dataGridViewSerialNumberAndEcrIds.DefaultCellStyle.SelectionBackColor = dataGridViewSerialNumberAndEcrIds.DefaultCellStyle.BackColor;
            dataGridViewSerialNumberAndEcrIds.DefaultCellStyle.SelectionForeColor = dataGridViewSerialNumberAndEcrIds.DefaultCellStyle.ForeColor;
        }

        private void buttonRemoveStoreId_Click(object sender, EventArgs e)
        {
            ViewModel.RemoveMonerisAccountCommand.Execute(this);
        }

        private void textBoxApiToken_Leave(object sender, EventArgs e)
        {
            // Masks the token once focus leaves the box.
            textBoxApiToken.PasswordChar = '*';
        }

        private void textBoxApiToken_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (string.IsNullOrEmpty(textBoxApiToken.Text))
            {
                // '\0' removes the mask, so a token typed into an empty box stays visible until
                // the box is left.
                textBoxApiToken.PasswordChar = '\0';
            }
        }

        private void MonerisMerchantAccountSettingsView_Load(object sender, EventArgs e)
        {
            // A token already loaded through binding is masked at load; an empty box stays
            // unmasked.
            if (!string.IsNullOrEmpty(textBoxApiToken.Text))
            {
                textBoxApiToken.PasswordChar = '*';
            }
        }

        private void buttonManageConnectedDevice_MouseClick(object sender, MouseEventArgs e)
        {
            ViewModel.ManageConnectedDeviceCommand.Execute(this);
        }

        private void dataGridSerialNumberAndEcrId_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only clicks in the unlink column act, and row -1 is the header row.
            if (e.ColumnIndex == dataGridViewSerialNumberAndEcrIds.Columns["unLinkColumn"].Index && e.RowIndex != -1)
            { 
                int serialNumerIndex = dataGridViewSerialNumberAndEcrIds.Columns["serialNumberColumn"].Index;
                // The serial number from the clicked row is the parameter that identifies the
                // device to unlink.
                object serialNumber = dataGridViewSerialNumberAndEcrIds.Rows[e.RowIndex].Cells[serialNumerIndex].Value;
                ViewModel.RemoveEcrIdCommand.Execute(serialNumber);
            }
        }
    }
}

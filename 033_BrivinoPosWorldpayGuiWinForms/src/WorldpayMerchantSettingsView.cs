namespace Brivino.Pos.Worldpay.Gui.WinForms
{
    using System.Windows.Forms;
    using Brivino.Gui.Mvvm.WinForms;
    using Brivino.Pos.Core.Settings;
    using Brivino.Pos.Gui.WinForms;
    using Brivino.Pos.Worldpay.Core.Settings;

    /// <summary>
    /// The Worldpay merchant account part of the payment service settings: account id, acceptor id
    /// and token, Edit and Save, and below them the configured devices (USB lanes, or the cloud
    /// lanes for triPOS Cloud) or the "triPOS not installed" notice.
    /// </summary>
    public class WorldpayMerchantSettingsView : UserControl, IMerchantSettingsView
    {
        private WorldpayMerchantAccountSettingsViewModel viewModel;
        private readonly TextBox textBoxAccountId = new TextBox { Left = 120, Top = 10, Width = 200 };
        private readonly TextBox textBoxAcceptorId = new TextBox { Left = 120, Top = 38, Width = 200 };
        private readonly TextBox textBoxAccountToken = new TextBox { Left = 120, Top = 66, Width = 200 };
        private readonly Button buttonEdit = new Button { Text = "Edit", Left = 330, Top = 8 };
        private readonly Button buttonSave = new Button { Text = "Save", Left = 330, Top = 36 };

        public WorldpayMerchantSettingsView()
        {
            Width = 560;
            Height = 330;
            Controls.Add(new Label { Text = "Account ID", Left = 8, Top = 13, AutoSize = true });
            Controls.Add(new Label { Text = "Acceptor ID", Left = 8, Top = 41, AutoSize = true });
            Controls.Add(new Label { Text = "Account Token", Left = 8, Top = 69, AutoSize = true });
            Controls.AddRange(new Control[] { textBoxAccountId, textBoxAcceptorId, textBoxAccountToken, buttonEdit, buttonSave });
            buttonEdit.Click += (s, e) => viewModel.EditSettingsCommand.Execute(null);
            buttonSave.Click += (s, e) => viewModel.SaveCommand.Execute(null);
        }

        public void Bind(IMerchantSettingsViewModel merchantSettingsViewModel)
        {
            viewModel = merchantSettingsViewModel as WorldpayMerchantAccountSettingsViewModel;
            BindText(textBoxAccountId, "AccountId");
            BindText(textBoxAcceptorId, "AcceptorId");
            BindText(textBoxAccountToken, "AccountToken");
            BindingHelper.CreateBinding(buttonEdit.DataBindings, "Visible", viewModel, "ShowEditButton");
            BindingHelper.CreateBinding(buttonSave.DataBindings, "Enabled", viewModel, "SaveButtonEnabled");

            Control devices;
            if (!viewModel.TriPosInstalled && !viewModel.IsTriPosCloud)
            {
                devices = new TriPosNotInstalledControl();
            }
            else if (viewModel.IsTriPosCloud)
            {
                var cloudDevices = new ConfiguredCloudDevices();
                cloudDevices.SetViewModel(viewModel);
                cloudDevices.BindConfiguredDevices(viewModel.BoundDeviceViewModels);
                cloudDevices.BindEditButtonEnabled();
                devices = cloudDevices;
            }
            else
            {
                var usbDevices = new ConfiguredDevices();
                usbDevices.SetViewModel(viewModel);
                usbDevices.BindConfiguredDevices(viewModel.BoundDeviceViewModels);
                devices = usbDevices;
            }
            devices.Left = 8;
            devices.Top = 100;
            Controls.Add(devices);
        }

        private void BindText(TextBox textBox, string property)
        {
            BindingHelper.CreateBinding(textBox.DataBindings, "Text", viewModel, property, true, DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.CreateBinding(textBox.DataBindings, "ReadOnly", viewModel, "SettingsAreReadonly");
        }

        public Control GetView()
        {
            return this;
        }
    }
}

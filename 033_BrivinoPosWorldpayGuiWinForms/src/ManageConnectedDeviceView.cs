namespace Brivino.Pos.Worldpay.Gui.WinForms
{
    using System.Windows.Forms;
    using Brivino.Gui.Mvvm.WinForms;
    using Brivino.Pos.Worldpay.Core.ConnectedDevices.UsbConnectedDevices;

    /// <summary>
    /// Adds or edits a USB-connected pin pad (lane): description, pin pad driver, COM port and idle
    /// message; Save runs the view model's save command, which closes the window once saved.
    /// </summary>
    public class ManageConnectedDeviceView : BaseView<ManageConnectedDeviceViewModel>, IManageConnectedDeviceView
    {
        private readonly TextBox textBoxDescription = new TextBox { Left = 130, Top = 12, Width = 220 };
        private readonly ComboBox comboBoxPinPad = new ComboBox { Left = 130, Top = 42, Width = 220, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ComboBox comboBoxComPort = new ComboBox { Left = 130, Top = 72, Width = 220, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly TextBox textBoxIdleMessage = new TextBox { Left = 130, Top = 102, Width = 220 };
        private readonly Button buttonSave = new Button { Text = "Save", Left = 194, Top = 140 };
        private readonly Button buttonCancel = new Button { Text = "Cancel", Left = 275, Top = 140, DialogResult = DialogResult.Cancel };

        public ManageConnectedDeviceView()
        {
            Text = "Connected Device";
            ClientSize = new System.Drawing.Size(370, 180);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            AddLabel("Description", 15);
            AddLabel("Pin pad", 45);
            AddLabel("COM port", 75);
            AddLabel("Idle message", 105);
            Controls.AddRange(new Control[] { textBoxDescription, comboBoxPinPad, comboBoxComPort, textBoxIdleMessage, buttonSave, buttonCancel });
            CancelButton = buttonCancel;
            buttonSave.Click += (s, e) => ViewModel.SaveDeviceCommand.Execute(this);
        }

        private void AddLabel(string text, int top)
        {
            Controls.Add(new Label { Text = text, Left = 12, Top = top, AutoSize = true });
        }

        protected override void Bind()
        {
            BindingHelper.CreateBinding(textBoxDescription.DataBindings, "Text", ViewModel, "Description", true, DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.CreateBinding(textBoxIdleMessage.DataBindings, "Text", ViewModel, "IdleScreenMessage", true, DataSourceUpdateMode.OnPropertyChanged);
            comboBoxPinPad.DisplayMember = "Driver";
            comboBoxPinPad.ValueMember = "Driver";
            comboBoxPinPad.DataSource = ViewModel.AvailablePinPads;
            BindingHelper.CreateBinding(comboBoxPinPad.DataBindings, "SelectedValue", ViewModel, "SelectedPinPadDriver", true, DataSourceUpdateMode.OnPropertyChanged);
            comboBoxComPort.DisplayMember = "Description";
            comboBoxComPort.ValueMember = "Port";
            comboBoxComPort.DataSource = ViewModel.ComPorts;
            BindingHelper.CreateBinding(comboBoxComPort.DataBindings, "SelectedValue", ViewModel, "SelectedComPort", true, DataSourceUpdateMode.OnPropertyChanged);
        }
    }
}

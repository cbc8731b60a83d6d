/*
 * Dialog code-behind for setting up the COM port and ECR ID of a connected PIN pad. Bind ties each
 * control to a ViewModel property, and the button handlers forward to ViewModel commands. The ECR
 * ID and port selection flow both ways, while the read-only serial number and the Auto-Detected
 * labels only reflect ViewModel state. Validity and highlight flags also come from the ViewModel,
 * so the view holds no validation logic of its own.
 */
using System;
using System.Windows.Forms;
using Brivino.Gui.Mvvm.WinForms;
using Brivino.Pos.Gui.WinForms;
using Brivino.Pos.Moneris.Core.ManageConnectedDevice;

namespace Brivino.Pos.Moneris.Gui.WinForms
{
    public partial class ManageConnectedDeviceView : PosBaseView<ManageConnectedDeviceViewModel>, IManageConnectedDeviceView
    {
        public ManageConnectedDeviceView()
        {
            InitializeComponent();
        }

        protected override void Bind()
        {
            BindSerialNumber();

            BindEcrId();

            BindAvailableComPorts();

            BindDetectedDeviceIndicators();
        }

        private void BindSerialNumber()
        {
            CreateBinding(this.textBoxSerialNumber.DataBindings, "Text", ViewModel, "SerialNumber");
        }

        private void BindEcrId()
        {
            // OnPropertyChanged pushes each keystroke to EcrId at once, rather than waiting for
            // focus to leave the box.
            CreateBinding(this.textBoxEcrId.DataBindings, "Text", ViewModel, "EcrId", true, DataSourceUpdateMode.OnPropertyChanged);
            CreateBinding(this.textBoxEcrId.DataBindings, "ShowValidationHighlight", ViewModel, "HighlightInvalidFields", true, DataSourceUpdateMode.OnPropertyChanged);
            CreateBinding(this.textBoxEcrId.DataBindings, "TextIsValid", ViewModel, "IsEcrIdValid", true, DataSourceUpdateMode.OnPropertyChanged);
        }

        private void BindAvailableComPorts()
        {
            var comPortsBindingSource = new BindingSource {DataSource = ViewModel.AvailableComPorts};
            comboBoxComPorts.DataSource = comPortsBindingSource.DataSource;

            // ValueMember must be set before SelectedValue is bound below; with it empty,
            // SelectedValue would be the whole list item rather than its Port value.
            comboBoxComPorts.DisplayMember = "Description";
            comboBoxComPorts.ValueMember = "Port";

            CreateBinding(this.comboBoxComPorts.DataBindings, "SelectedValue", ViewModel, "SelectedComPort", true, DataSourceUpdateMode.OnPropertyChanged);
            this.BindComPortValidationPanel();            
        }

        /// <summary>
        /// The panel sits just behind the combo box (added last to Controls and a few pixels
        /// larger), so its highlight appears as a border around the selection.
        /// </summary>
        private void BindComPortValidationPanel()
        {
            CreateBinding(this.comPortInvalidBoarderPanel.DataBindings, "ShowValidationHighlight", ViewModel, "HighlightInvalidFields", true, DataSourceUpdateMode.OnPropertyChanged);
            CreateBinding(this.comPortInvalidBoarderPanel.DataBindings, "ContentIsValid", ViewModel, "IsSelectedComPortValid", true, DataSourceUpdateMode.OnPropertyChanged);
        }

        private void BindDetectedDeviceIndicators()
        {
            // Both Auto-Detected labels follow the single DeviceDetected flag, so they appear and
            // hide together.
            CreateBinding(this.labelComPortDetected.DataBindings, "Visible", ViewModel, "DeviceDetected", true, DataSourceUpdateMode.OnPropertyChanged);
            CreateBinding(this.labelSerialNumberDetected.DataBindings, "Visible", ViewModel, "DeviceDetected", true, DataSourceUpdateMode.OnPropertyChanged);
        }

        private void buttonCancel_MouseClick(object sender, MouseEventArgs e)
        {
            // Each handler passes the view itself as the command parameter.
            ViewModel.CancelCommand.Execute(this);
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            ViewModel.OkCommand.Execute(this);
        }

        private void buttonSetupUpdateDevice_Click(object sender, EventArgs e)
        {
            ViewModel.KeyExchangeCommand.Execute(this);
        }

        private void buttonDetectDevice_Click(object sender, EventArgs e)
        {
            ViewModel.DetectDeviceCommand.Execute(this);
        }
    }
}

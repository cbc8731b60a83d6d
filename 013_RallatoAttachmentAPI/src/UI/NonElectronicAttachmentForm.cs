using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Rallato.AttachmentAPI.Business;
using Rallato.AttachmentAPI.Manager;
using Rallato.Common.Broker;
using Rallato.Common.Claims;

namespace Rallato.AttachmentAPI.UI
{
    /// <summary>
    /// Creates or edits a non-electronic attachment (one sent by mail, fax or e-mail, or available on
    /// request): how it is sent, its control number and description, and the attachment's note, type,
    /// orientation and acquired date. OK hands it to the broker ("NonElectronicAttachment" Add or Update).
    /// </summary>
    public class NonElectronicAttachmentForm : Form
    {
        private readonly IStandardBroker _broker;
        private readonly INonElectornicData _data;
        private readonly bool _isNew;
        private readonly ComboBox _transmissionCombo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(110, 8), Width = 185 };
        private readonly TextBox _controlNumberBox = new TextBox { Location = new Point(110, 35), Width = 185, MaxLength = 80 };
        private readonly TextBox _descriptionBox = new TextBox { Location = new Point(110, 62), Width = 185, MaxLength = 255 };
        private readonly AttachmentInfoControl _infoControl = new AttachmentInfoControl { Location = new Point(4, 88) };
        private readonly Button _okButton = new Button { Text = "OK", Location = new Point(140, 302), DialogResult = DialogResult.OK };
        private readonly Button _cancelButton = new Button { Text = "Cancel", Location = new Point(221, 302), DialogResult = DialogResult.Cancel };

        private NonElectronicAttachmentForm(IStandardBroker broker, INonElectornicData data, bool isNew)
        {
            _broker = broker;
            _data = data;
            _isNew = isNew;
            Text = isNew ? "New Non-Electronic Attachment" : "Non-Electronic Attachment";
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(304, 334);
            Controls.AddRange(new Control[]
            {
                new Label { Text = "&Sent:", Location = new Point(8, 11), AutoSize = true }, _transmissionCombo,
                new Label { Text = "&Control Number:", Location = new Point(8, 38), AutoSize = true }, _controlNumberBox,
                new Label { Text = "&Description:", Location = new Point(8, 65), AutoSize = true }, _descriptionBox,
                _infoControl, _okButton, _cancelButton
            });
            AcceptButton = _okButton;
            CancelButton = _cancelButton;
            _transmissionCombo.Items.AddRange(Enum.GetValues(typeof(ENonElectronicTransmissonCode)).Cast<ENonElectronicTransmissonCode>()
                .Where(c => c != ENonElectronicTransmissonCode.Undefined).Cast<object>().ToArray());
            _transmissionCombo.Format += (s, e) => e.Value = ((ENonElectronicTransmissonCode)e.ListItem).StringValue();
            _okButton.Click += OkButton_Click;
        }

        /// <summary>Asks for a new non-electronic attachment and adds it through the broker.</summary>
        public static void LaunchCreate(IStandardBroker broker)
        {
            var data = new NonElectronicAttachment
            {
                AttachmentSource = NonElectronicAttachmentProvider.NonElectronicGuid,
                AttachmentKey = Guid.NewGuid().ToString(),
                AttachmentAcquireDate = DateTime.Today,
                NonElectronicTransCode = ENonElectronicTransmissonCode.BySnailMail
            };
            using (var form = new NonElectronicAttachmentForm(broker, data, true))
            {
                form.ShowDialog();
            }
        }

        /// <summary>Edits a stored non-electronic attachment and updates it through the broker.</summary>
        public static void LaunchEdit(IStandardBroker broker, INonElectornicData data)
        {
            using (var form = new NonElectronicAttachmentForm(broker, data, false))
            {
                form.ShowDialog();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _infoControl.SetBroker(_broker);
            _transmissionCombo.SelectedItem = _data.NonElectronicTransCode;
            if (_transmissionCombo.SelectedIndex < 0 && _transmissionCombo.Items.Count > 0)
            {
                _transmissionCombo.SelectedIndex = 0;
            }
            _controlNumberBox.Text = _data.ControlNumber;
            _descriptionBox.Text = _data.Description;
            _infoControl.Note = _data.Note;
            if (_data.X12Id != 0)
            {
                _infoControl.X12Id = _data.X12Id;
            }
            _infoControl.Orientation = _data.Orientation;
            _infoControl.AcquiredDate = _data.AttachmentAcquireDate == DateTime.MinValue ? DateTime.Today : _data.AttachmentAcquireDate;
            _infoControl.AttachedDate = _data.CreateDate == DateTime.MinValue ? DateTime.Today : _data.CreateDate;
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(_descriptionBox.Text))
            {
                MessageBox.Show(this, "Please enter a description for the attachment.", Text);
                DialogResult = DialogResult.None;
                return;
            }
            _data.NonElectronicTransCode = (ENonElectronicTransmissonCode)_transmissionCombo.SelectedItem;
            _data.ControlNumber = _controlNumberBox.Text.Trim();
            _data.Description = _descriptionBox.Text.Trim();
            _data.Note = _infoControl.Note;
            _data.X12Id = _infoControl.X12Id;
            _data.Orientation = _infoControl.Orientation;
            _data.AttachmentAcquireDate = _infoControl.AcquiredDate;
            _broker.MakeRequest(this, AttachmentBasePlug.NONELECT_ATTACHMENT_KEY, _isNew ? "Add" : "Update", _data);
        }
    }
}

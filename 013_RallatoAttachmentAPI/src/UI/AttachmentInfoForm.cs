using System;
using System.Drawing;
using System.Windows.Forms;
using Rallato.AttachmentAPI.Business;
using Rallato.Common.Broker;
using Rallato.Common.Claims;

namespace Rallato.AttachmentAPI.UI
{
    /// <summary>
    /// Shows and edits an electronic attachment's note, type, orientation and acquired date; OK updates
    /// it through the broker ("Attachment" Update). An acquired date after today is refused.
    /// </summary>
    public class AttachmentInfoForm : Form
    {
        private readonly IStandardBroker _broker;
        private readonly IAttachmentData _data;
        private readonly AttachmentInfoControl _infoControl = new AttachmentInfoControl { Location = new Point(4, 4) };
        private readonly Button _okButton = new Button { Text = "OK", Location = new Point(140, 218), DialogResult = DialogResult.OK };
        private readonly Button _cancelButton = new Button { Text = "Cancel", Location = new Point(221, 218), DialogResult = DialogResult.Cancel };

        private AttachmentInfoForm(IStandardBroker broker, IAttachmentData data)
        {
            _broker = broker;
            _data = data;
            Text = "Attachment Information";
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(304, 250);
            Controls.AddRange(new Control[] { _infoControl, _okButton, _cancelButton });
            AcceptButton = _okButton;
            CancelButton = _cancelButton;
            _okButton.Click += OkButton_Click;
        }

        public static void Launch(IStandardBroker broker, IAttachmentData data)
        {
            using (var form = new AttachmentInfoForm(broker, data))
            {
                form.ShowDialog();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _infoControl.SetBroker(_broker);
            _infoControl.Note = _data.Note;
            _infoControl.X12Id = _data.X12Id;
            _infoControl.Orientation = _data.Orientation;
            _infoControl.AcquiredDate = _data.AttachmentAcquireDate == DateTime.MinValue ? DateTime.Today : _data.AttachmentAcquireDate;
            _infoControl.AttachedDate = _data.CreateDate == DateTime.MinValue ? DateTime.Today : _data.CreateDate;
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            if (_infoControl.AcquiredDate.Date > DateTime.Today)
            {
                _infoControl.SetErrorProviderText("The acquired date can't be in the future.");
                DialogResult = DialogResult.None;
                return;
            }
            _infoControl.SetErrorProviderText(string.Empty);
            _data.Note = _infoControl.Note;
            _data.X12Id = _infoControl.X12Id;
            _data.Orientation = _infoControl.Orientation;
            _data.AttachmentAcquireDate = _infoControl.AcquiredDate;
            _broker.MakeRequest(this, AttachmentBasePlug.ATTACHMENT_KEY, "Update", _data);
        }
    }
}

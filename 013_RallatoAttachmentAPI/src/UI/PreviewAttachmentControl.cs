using System.Drawing;
using System.Windows.Forms;
using Rallato.AttachmentAPI.Business;
using Rallato.AttachmentAPI.Properties;

namespace Rallato.AttachmentAPI.UI
{
    /// <summary>The manage-attachments list's preview: the selected attachment's image, through the view model.</summary>
    public class PreviewAttachmentControl : UserControl
    {
        private readonly ManageAttachmentViewModel _model;
        private readonly PictureBox _pictureBox = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom };
        private object _selectedObject;

        public PreviewAttachmentControl(ManageAttachmentViewModel model)
        {
            _model = model;
            Controls.Add(_pictureBox);
        }

        /// <summary>The attachment shown (an IAttachmentDisplayInfo); an image that can't be had shows the "unable to preview" glyph.</summary>
        public object SelectedObject
        {
            get { return _selectedObject; }
            set
            {
                _selectedObject = value;
                Image old = _pictureBox.Image;
                var info = value as IAttachmentDisplayInfo;
                _pictureBox.Image = info == null ? null : (_model.GetImageForAttachment(info.RawData) ?? Resources.RALLATO_Doc_Center_Unable_to_Preview_Attachment);
                if (old != null && old != Resources.RALLATO_Doc_Center_Unable_to_Preview_Attachment)
                {
                    old.Dispose();
                }
            }
        }
    }
}

using System.Drawing;
using System.Windows.Forms;
using Rallato.AttachmentAPI.Properties;

namespace Rallato.AttachmentAPI.UI
{
    /// <summary>The non-electronic source's preview: its glyph and what the source is for.</summary>
    public class NonElectronicAttachmentControl : UserControl
    {
        public NonElectronicAttachmentControl()
        {
            Controls.Add(new Label
            {
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                Text = "Attachments sent to the payer by mail, fax or e-mail, or available on request."
            });
            Controls.Add(new PictureBox { Dock = DockStyle.Left, Image = Resources.NonElectronic, SizeMode = PictureBoxSizeMode.CenterImage, Width = 64 });
        }
    }
}

/*
 * Flat button whose image is set once, at construction, to the auto-attach glyph from the assembly
 * resources.
 */
using Rallato.AttachmentAPI.Properties;
using Rallato.Controls.Core.Buttons;

namespace Rallato.AttachmentAPI.UI
{
    public class AutoAttachButton : BaseFlatButton
    {
        public AutoAttachButton()
        {
            ManuallySetImage(Resources.AutoAttachGlyph);
        }
    }
}

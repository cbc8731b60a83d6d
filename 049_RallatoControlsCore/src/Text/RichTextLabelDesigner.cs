/*
 * When a RichTextLabel is first placed on a design surface, sets its text to its generated name
 * and turns off its scroll bars.
 */
using System.Collections;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Rallato.Controls.Core.Text
{
    public class RichTextLabelDesigner : ControlDesigner
    {
        public override void InitializeNewComponent(IDictionary defaultValues)
        {
            base.InitializeNewComponent(defaultValues);
            if (Component is RichTextLabel rtTextControl)
            {
                rtTextControl.Text = rtTextControl.Name;
                rtTextControl.ScrollBars = RichTextBoxScrollBars.None;
            }
        }
    }
}

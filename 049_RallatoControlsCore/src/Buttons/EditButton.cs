/*
 * A BaseFlatButton that only supplies the Edit resource image; drawing and state handling are
 * inherited.
 */
using Rallato.Controls.Core.Properties;

namespace Rallato.Controls.Core.Buttons
{
    public class EditButton : BaseFlatButton
    {
        #region Constructors
        public EditButton() : base()
        {
            Image = Resources.Edit;
        }
        #endregion
    }
}

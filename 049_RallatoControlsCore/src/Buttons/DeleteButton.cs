/*
 * A BaseFlatButton that only supplies the Delete resource image; drawing and state handling are
 * inherited.
 */
using Rallato.Controls.Core.Properties;

namespace Rallato.Controls.Core.Buttons
{
    public class DeleteButton : BaseFlatButton
    {
        #region Constructors
        public DeleteButton() : base()
        {
            Image = Resources.Delete;
        }
        #endregion
    }
}

/*
 * A BaseFlatButton that only supplies the ExpandAll resource image; drawing and state handling are
 * inherited.
 */
using Rallato.Controls.Core.Properties;

namespace Rallato.Controls.Core.Buttons
{
    public class ExpandAllButton : BaseFlatButton
    {
        #region Constructors
        public ExpandAllButton() : base()
        {
            Image = Resources.ExpandAll;
        }
        #endregion Constructors
    }
}

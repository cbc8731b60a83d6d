/*
 * A BaseFlatButton that only supplies the CollapseAll resource image; drawing and state handling
 * are inherited.
 */
using Rallato.Controls.Core.Properties;

namespace Rallato.Controls.Core.Buttons
{
    public class CollapseAllButton : BaseFlatButton
    {
        #region Constructors
        public CollapseAllButton() : base()
        {
            Image = Resources.CollapseAll;
        }
        #endregion Constructors
    }
}

/*
 * A BaseFlatButton that only supplies the all-selected resource image; all drawing and state
 * handling are inherited.
 */
using Rallato.Controls.Core.Properties;

namespace Rallato.Controls.Core.Buttons
{
    public class CheckAllButton : BaseFlatButton
    {
        #region Constructors
        public CheckAllButton() : base()
        {
            Image = Resources.RALLATO_all_selected_22;
        }
        #endregion Constructors
    }
}

/*
 * A BaseFlatButton that only supplies the Info resource image; all drawing and state handling are
 * inherited.
 */
using Rallato.Controls.Core;
using Rallato.Controls.Core.Properties;

namespace Rallato.Controls.Core.Buttons
{
    public class InfoButton : BaseFlatButton
    {
        #region Constructors
        public InfoButton() : base()
        {
            Image = Resources.Info;
        }
        #endregion Constructors
    }
}

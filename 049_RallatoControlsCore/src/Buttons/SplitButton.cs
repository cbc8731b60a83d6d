/*
 * A BaseFlatButton that only supplies the Split resource image; drawing and state handling are
 * inherited.
 */
using Rallato.Controls.Core.Properties;

namespace Rallato.Controls.Core.Buttons
{
    public class SplitButton : BaseFlatButton
    {
        #region Constructors
        public SplitButton() : base()
        {
            Image = Resources.Split;
        }
        #endregion Constructors
    }
}

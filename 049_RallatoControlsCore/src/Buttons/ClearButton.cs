/*
 * A BaseFlatButton that only supplies the ClearImage resource; drawing and state handling are
 * inherited.
 */
using Rallato.Controls.Core.Properties;

namespace Rallato.Controls.Core.Buttons
{
    public class ClearButton : BaseFlatButton
    {
        #region Constructors
        public ClearButton() : base()
        {
            Image = Resources.ClearImage;
        }
        #endregion Constructors
    }
}

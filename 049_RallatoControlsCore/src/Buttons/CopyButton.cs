/*
 * A BaseFlatButton that only supplies the copy resource image; drawing and state handling are
 * inherited.
 */
using Rallato.Controls.Core.Properties;

namespace Rallato.Controls.Core.Buttons
{
    public class CopyButton : BaseFlatButton
    {
        #region Constructors
        public CopyButton() : base()
        {
            Image = Resources.copy22;
        }
        #endregion Constructors
    }
}

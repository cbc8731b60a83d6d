/*
 * A BaseFlatButton that only supplies the Pause resource image; drawing and state handling are
 * inherited.
 */
using Rallato.Controls.Core.Properties;

namespace Rallato.Controls.Core.Buttons
{
    public class PauseButton : BaseFlatButton
    {
        #region Constructors
        public PauseButton() : base()
        {
            Image = Resources.Pause;
        }
        #endregion Constructors
    }
}

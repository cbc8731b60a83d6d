/*
 * A BaseFlatButton that only supplies the play resource image; all drawing and state handling are
 * inherited.
 */
using Rallato.Controls.Core;
using Rallato.Controls.Core.Properties;

namespace Rallato.Controls.Core.Buttons
{
    public class PlayButton : BaseFlatButton
    {
        #region Constructors
        public PlayButton() : base()
        {
            Image = Resources.play_32;
        }
        #endregion Constructors
    }
}

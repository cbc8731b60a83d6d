/*
 * A BaseFlatButton that only supplies the settings resource image; drawing and state handling are
 * inherited.
 */
using Rallato.Controls.Core.Properties;

namespace Rallato.Controls.Core.Buttons
{
    public class ConfigureButton : BaseFlatButton
    {
        #region Constructors
        public ConfigureButton() : base()
        {
            Image = Resources.RALLATO_Settings_32;
        }
        #endregion Constructors
    }
}

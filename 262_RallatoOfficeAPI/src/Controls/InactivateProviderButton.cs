using Rallato.Controls.Core.Buttons;
using Rallato.Office.API.Properties;

namespace Rallato.Office.API.Controls
{
    /// <summary>
    /// Extends BaseFlatButton control with a custom image.
    /// </summary>
    public class InactivateProviderButton : BaseFlatButton
    {
        /// <summary>
        /// Toolbar button for inactivating a provider, showing its own image.
        /// </summary>
        public InactivateProviderButton()
        {
            ManuallySetImage(Resources.InActivateProvider);
        }
    }
}

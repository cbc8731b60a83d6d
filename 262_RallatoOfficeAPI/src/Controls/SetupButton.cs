using Rallato.Controls.Core.Buttons;
using Rallato.Office.API.Properties;

namespace Rallato.Office.API.Controls {
    /// <summary>
    /// Setup Provider image button
    /// </summary>
    public class SetupButton : BaseFlatButton {
        /// <summary>
        /// Constructor 
        /// </summary>
        public SetupButton() {
            // The image comes from the assembly's resources once at construction; the button sets
            // no other behaviour here.
            ManuallySetImage(Resources.ProviderSetup);
        }
    }
}

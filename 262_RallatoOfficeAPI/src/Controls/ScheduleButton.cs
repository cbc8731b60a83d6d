using Rallato.Controls.Core.Buttons;
using Rallato.Office.API.Properties;

namespace Rallato.Office.API.Controls
{
    /// <summary>
    /// Extends BaseFlatButton control with a custom image.
    /// </summary>
    public class ScheduleButton : BaseFlatButton
    {
        /// <summary>
        /// Toolbar button for provider schedules, showing its own image.
        /// </summary>
        public ScheduleButton()
        {
            ManuallySetImage(Resources.ProviderSchedule);
        }
    }
}

using System;
using System.Windows.Forms;
using System.Drawing;

namespace Rallato.Common.RecurringTasks
{
    /// <summary>
    /// Modelled after the ASCOM interface
    /// </summary>
    public interface ITaskTemplate
    {
        /// <summary>
        /// string = Description is the task's description displayed to the user.
        /// </summary>
        String Description { get; }
        /// <summary>
        /// string = categories for grouping - only meaningful when templates are installed on server
        /// <value>Value assigned in Rallato.Tasks.Template.Program.cs</value>
        /// </summary>
        String Category {get;}
        /// <summary>
        /// double = version is the current version of a task or report.
        /// <value>Value assigned in Rallato.Tasks.Template.Program.cs</value>
        /// </summary>
        decimal Version { get; }
        /// <summary>
        /// area to execute at. say after automatic services are complete, before user login complete, etc, See RecurringTaskTemplateHandler.cs 
        /// </summary>
        int Priority {get;}
        /// <summary>
        /// Dialog overrides this to show for task in UserControlPanorama
        /// </summary>
        System.Drawing.Bitmap IconImage { get; }
        /// <summary>
        /// string = Title is the friendly name of the item displayed to the user.
        /// </summary>
        string Title { get; }
    }
}

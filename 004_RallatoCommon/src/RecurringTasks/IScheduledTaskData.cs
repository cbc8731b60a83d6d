using System;
using System.Drawing;
using Rallato.Common.Misc;

namespace Rallato.Common.RecurringTasks
{
    /// <summary>
    /// Schedued Task Data contract - used to present list of RecurringTask TO let user choose one which will become a ScheduledTask
    /// </summary>
    public interface IScheduledTaskData
    {
        /// <summary>
        /// <inheritdoc cref="QRTask.Description"/>
        /// </summary>
        string Description { get; }
        /// <summary>
        /// <inheritdoc cref="QRTask.Glyph"/>
        /// </summary>
        Bitmap Glyph { get; }
        /// <summary>
        /// <inheritdoc cref="QScheduledTask.Suspended"/>
        /// </summary>
        bool IsSuspended { get; }
        /// <summary>
        /// <inheritdoc cref="QRTaskQueue.Description"/>
        /// </summary>
        string QueueName { get; }
        /// <summary>
        /// <inheritdoc cref="QRTask.RunOnce"/>
        /// </summary>
        bool RunOnce { get; }
        /// <summary>
        /// <inheritdoc cref="QScheduledTask.Id"/>
        /// </summary>
        int TaskId { get; }
        /// <summary>
        /// <inheritdoc cref="TemplateGUID"/>
        /// </summary>
        string TemplateGUID { get; }
        /// <summary>
        /// <inheritdoc cref="QRTask.Title"/>
        /// </summary>
        string Title { get; }
        /// <summary>
        /// <inheritdoc cref="QRTaskQueue.Id"/>
        /// </summary>
        int QueueId { get; }
        /// <summary>
        /// <inheritdoc cref="QRTaskQueue.Priority"/>
        /// </summary>
        int Priority { get; }
        /// <summary>
        /// Setting data for the task
        /// </summary>
        byte[] TaskSettings { get; }       
        /// <summary>
        /// Should log
        /// </summary>
        ELogStatus LogStatus { get; }
        /// <summary>
        /// 03 R01 - last date run - nullable - helps determine where background per task is when Historic run complete
        /// </summary>
        DateTime? LastRun { get; }
    }
}

// Stand-in for Rallato.TaskScheduler (Windows Task Scheduler wrapper): no Task Scheduler on this host, so it schedules nothing here.
using System;
using System.Collections.Generic;

namespace Rallato.TaskScheduler
{
    [Flags]
    public enum DaysOfTheWeek : short
    {
        Sunday = 0x1, Monday = 0x2, Tuesday = 0x4, Wednesday = 0x8, Thursday = 0x10, Friday = 0x20, Saturday = 0x40
    }

    public enum TaskTriggerType { Weekly }

    /// <summary>The connection to the Task Scheduler service; none can be made on this host.</summary>
    public class TaskService
    {
        public TaskService() : this(null, null, null, null, false) { }

        public TaskService(string targetServer, string userName, string accountDomain, string password, bool forceV1)
        {
            throw new PlatformNotSupportedException("The Windows Task Scheduler is not available on this host.");
        }

        public Version HighestSupportedVersion { get; }
        public TaskFolder RootFolder { get; }
        public Task GetTask(string taskPath) => null;
    }

    public class TaskFolder
    {
        public string Name { get; private set; }
        public TaskFolderCollection SubFolders { get; } = new TaskFolderCollection();
        public TaskCollection Tasks { get; } = new TaskCollection();

        public TaskFolder CreateFolder(string subFolderName)
        {
            var folder = new TaskFolder { Name = subFolderName };
            SubFolders.Add(folder);
            return folder;
        }

        public void DeleteTask(string name) => Tasks.RemoveAll(t => t.Name == name);
    }

    public class TaskFolderCollection : List<TaskFolder>
    {
        public TaskFolder this[string name] => Find(f => f.Name == name) ?? throw new ArgumentException("No such task folder: " + name);
    }

    public class TaskCollection : List<Task> { }

    public class Task
    {
        public string Name { get; }
        public TaskDefinition Definition { get; }
    }

    public class TaskDefinition
    {
        public TriggerCollection Triggers { get; } = new TriggerCollection();
    }

    public class TriggerCollection : List<Trigger> { }

    public abstract class Trigger
    {
        public abstract TaskTriggerType TriggerType { get; }
        public DateTime StartBoundary { get; set; }
    }

    public class WeeklyTrigger : Trigger
    {
        public override TaskTriggerType TriggerType => TaskTriggerType.Weekly;
        public DaysOfTheWeek DaysOfWeek { get; set; }
    }
}

// Stand-in for Rallato.TaskScheduler (Windows Task Scheduler wrapper): no Task Scheduler on this host, so it schedules nothing here.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Rallato.TaskScheduler
{
    [Flags]
    public enum DaysOfTheWeek : short
    {
        Sunday = 0x1, Monday = 0x2, Tuesday = 0x4, Wednesday = 0x8, Thursday = 0x10, Friday = 0x20, Saturday = 0x40, AllDays = 0x7F
    }

    public enum TaskTriggerType { Event, Time, Daily, Weekly, Monthly, MonthlyDOW, Idle, Registration, Boot, Logon, SessionStateChange }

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
        readonly List<TaskFolder> subFolders = new List<TaskFolder>();
        readonly List<Task> tasks = new List<Task>();

        internal TaskFolder(string name) { Name = name; }

        public string Name { get; }
        public TaskFolderCollection SubFolders => new TaskFolderCollection(subFolders);
        public TaskCollection Tasks => new TaskCollection(tasks);

        public TaskFolder CreateFolder(string subFolderName)
        {
            var folder = new TaskFolder(subFolderName);
            subFolders.Add(folder);
            return folder;
        }

        public void DeleteTask(string name) => tasks.RemoveAll(t => t.Name == name);
    }

    public class TaskFolderCollection : IEnumerable<TaskFolder>
    {
        readonly List<TaskFolder> folders;
        internal TaskFolderCollection(List<TaskFolder> folders) { this.folders = folders; }
        public TaskFolder this[string name] => folders.Find(f => f.Name == name) ?? throw new ArgumentException("No such task folder: " + name);
        public IEnumerator<TaskFolder> GetEnumerator() => folders.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class TaskCollection : IEnumerable<Task>
    {
        readonly List<Task> tasks;
        internal TaskCollection(List<Task> tasks) { this.tasks = tasks; }
        public IEnumerator<Task> GetEnumerator() => tasks.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Task
    {
        public string Name { get; }
        public TaskDefinition Definition { get; }
    }

    public class TaskDefinition
    {
        public TriggerCollection Triggers { get; } = new TriggerCollection();
    }

    public class TriggerCollection
    {
        readonly List<Trigger> triggers = new List<Trigger>();
        public Trigger this[int index] => triggers[index];
    }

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

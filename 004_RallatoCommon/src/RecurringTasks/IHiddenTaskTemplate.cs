namespace Rallato.Common.RecurringTasks
{
    /// <summary>
    /// A hidden (nightly, never shown) background task: its title in the task log, its partner component GUID
    /// and its run priority.
    /// </summary>
    public interface IHiddenTaskTemplate
    {
        string Title { get; }
        string GUID { get; }
        int Priority { get; }
    }
}

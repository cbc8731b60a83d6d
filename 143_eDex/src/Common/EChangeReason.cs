namespace eDex.Common
{
    /// <summary>Why the filter's contacts or categories changed (Filter.FireEvent).</summary>
    public enum EChangeReason
    {
        Undefined,
        Add,
        Insert,
        Modify,
        Update,
        Delete,
        MultiOperation,
    }
}

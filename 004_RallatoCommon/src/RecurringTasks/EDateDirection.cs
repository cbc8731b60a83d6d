namespace Rallato.Common.RecurringTasks
{
    /// <summary>
    /// Specific direction
    /// </summary>
    public enum EDateDirection
    {
        /// <summary>
        /// Zero is Undefined, so a field left unset has no direction.
        /// </summary>
        Undefined = 0, 
        Previous, 
        Next,
    }
}

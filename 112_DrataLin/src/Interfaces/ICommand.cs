namespace DrataLin.Interfaces
{
    /// <summary>
    /// Defines the command interface.
    /// </summary>
    public interface ICommand<T>
    {
        /// <summary>
        /// Executes this instance.
        /// </summary>
        T Execute();
    }
}

namespace Rallato.Controls.WPF.Dialogs
{
    /// <summary>
    /// Specifies a single property that exposes the result of a dialog box to the underlying
    /// view or window instance.
    /// </summary>
    public interface IDialogResultSource
    {
        /// <summary>
        /// The dialog service reads this value after the view closes.
        /// </summary>
        object Result { get; }
    }
}

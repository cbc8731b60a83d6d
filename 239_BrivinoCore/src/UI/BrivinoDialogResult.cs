namespace Brivino.Core.UI
{
    /// <summary>
    /// The user's answer to a message box. Each member keeps the number of the matching Windows
    /// Forms DialogResult and WPF MessageBoxResult, since the UI layers convert by plain casts;
    /// the second spellings are the ones some callers use for the same answer.
    /// </summary>
    public enum BrivinoDialogResult
    {
        OK = 1,
        Cancel = 2,
        Yes = 6,
        No = 7,
        Ok = OK,
        CANCEL = Cancel,
        YES = Yes
    }
}

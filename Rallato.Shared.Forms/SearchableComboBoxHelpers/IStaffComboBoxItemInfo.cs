namespace Rallato.Shared.Forms.SearchableComboBoxHelpers
{
    /// <summary>
    /// A staff member or provider as a staff combo box shows it: its display text and its status text.
    /// </summary>
    public interface IStaffComboBoxItemInfo
    {
        string GetProviderDisplayString();

        string GetProviderStatusString();
    }
}

namespace Rallato.Controls
{
    /// <summary>What a provider pick list lets the user choose: providers and provider groups, or a list with every provider checked.</summary>
    public enum EProvListMultiSelect
    {
        ProvsAndGroups,
        MultiSelectAllChecked
    }
}

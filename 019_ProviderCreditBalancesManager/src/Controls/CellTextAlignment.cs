/*
 * Horizontal alignment choices for cell text, backed by uint.
 */
namespace ProviderCreditBalancesManager.Controls
{
    public enum CellTextAlignment : uint
    {
        Left,
        Right,
        Center
    }
}

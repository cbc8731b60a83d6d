/*
 * Horizontal placement options for an image: left, right or centered.
 */
namespace ProviderCreditBalancesManager.Controls
{
    public enum ImageAlignment
    {
        Left,
        Right,
        Center
    }
}

/*
 * Extended is an alias of Default, both 0; Simplified is 1.
 */
namespace Rallato.Controls.WPF.Custom.Common
{
    public enum DisplayMode
    {
        Default,
        Extended = Default,
        Simplified
    }
}

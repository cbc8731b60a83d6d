/*
 * Names a left or right horizontal placement, valued 0 and 1.
 */
namespace Rallato.Controls.WPF.Custom.Common
{
    public enum HorizontalPlacement
    {
        Left,
        Right
    }
}

/*
 * Lists the dialog button sets, where OK is 0 and OKCancel is 1, while YesNoCancel and YesNo are
 * pinned to 3 and 4, leaving 2 unused.
 */
namespace Brivino.Core.UI
{
    public enum BrivinoMessageBoxButtons
    {
        OK,
        OKCancel,
        YesNoCancel = 3,
        YesNo = 4
    }
}

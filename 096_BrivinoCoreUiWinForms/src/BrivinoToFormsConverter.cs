using System.Windows.Forms;
using BrivinoDialogResult = Brivino.Core.UI.BrivinoDialogResult;
using BrivinoMessageBoxButtons = Brivino.Core.UI.BrivinoMessageBoxButtons;
using BrivinoMessageBoxIcon = Brivino.Core.UI.BrivinoMessageBoxIcon;

namespace Brivino.Core.Ui.WinForms
{
    /// <summary>
    /// Plain casts: each Brivino enum must mirror the numeric values of the matching Windows Forms
    /// enum, or buttons, icons and results will silently differ.
    /// </summary>
    public static class BrivinoToFormsConverter
    {
        public static MessageBoxButtons Buttons(BrivinoMessageBoxButtons messageBoxButton)
        {
            return (MessageBoxButtons) messageBoxButton;
        }

        public static MessageBoxIcon Icon(BrivinoMessageBoxIcon messageBoxIcon)
        {
            return (MessageBoxIcon) messageBoxIcon;
        }

        public static DialogResult Result(BrivinoDialogResult dialogResult)
        {
            return (DialogResult) dialogResult;
        }
    }
}

using System.Windows.Forms;
using BrivinoDialogResult = Brivino.Core.UI.BrivinoDialogResult;

namespace Brivino.Core.Ui.WinForms
{
    /// <summary>
    /// Casts by numeric value, so each BrivinoDialogResult member must keep the same number as its
    /// DialogResult counterpart.
    /// </summary>
    public static class FormsToBrivinoConverter
    {
        public static BrivinoDialogResult Result(DialogResult dialogResult)
        {
            return (BrivinoDialogResult)dialogResult;
        }
    }
}

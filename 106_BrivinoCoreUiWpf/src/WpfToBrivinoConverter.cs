using Brivino.Core.UI;
using System.Windows;

namespace Brivino.Core.Ui.Wpf
{
    public class WpfToBrivinoConverter
    {
        /// <summary>
        /// The numeric value is kept, so each WPF result must share its number with the matching
        /// BrivinoDialogResult member.
        /// </summary>
        public static BrivinoDialogResult Result(MessageBoxResult dialogResult) => (BrivinoDialogResult) dialogResult;
    }
}

using Brivino.Core.UI;
using System.Windows;

namespace Brivino.Core.Ui.Wpf
{
    /// <summary>
    /// Both casts keep the numeric value, so each Brivino member must share its number with the
    /// WPF member it stands for.
    /// </summary>
    public class BrivinoToWpfConverter
    {
        public static MessageBoxImage Icon(BrivinoMessageBoxIcon icon)
            => (MessageBoxImage) icon;
        public static MessageBoxButton Buttons(BrivinoMessageBoxButtons buttons)
            => (MessageBoxButton) buttons;
    }
}

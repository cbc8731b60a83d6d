/*
 * Gives XAML a named list type, with a parameterless constructor, that holds SolidColorBrush
 * items.
 */
using System.Collections.ObjectModel;
using System.Windows.Media;

namespace Rallato.PaymentSettings.UI
{
    public class BrushCollection: Collection<SolidColorBrush>
    {
        public BrushCollection()
        {
           
        }
    }
}

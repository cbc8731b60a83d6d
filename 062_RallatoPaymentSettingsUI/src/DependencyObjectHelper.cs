using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Rallato.PaymentSettings.UI
{
    /// <summary>
    /// Walks the visual tree upwards (logical parent where there is no visual one).
    /// </summary>
    public static class DependencyObjectHelper
    {
        public static IEnumerable<DependencyObject> GetSelfAndAncestors(DependencyObject start)
        {
            for (var o = start; o != null; o = (o is Visual ? VisualTreeHelper.GetParent(o) : null) ?? LogicalTreeHelper.GetParent(o))
                yield return o;
        }
    }
}

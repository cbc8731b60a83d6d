/*
 * Multi-binding converter that shows an element when the second or third bound value is true and
 * collapses it otherwise. The first value is never read.
 */
using System;
using System.Globalization;
using System.Windows;

namespace CalnoVan.ViewModel
{
  public class MultiBoolToVisibilityConverter: System.Windows.Data.IMultiValueConverter
  {
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
      // The casts need at least three values, and the two checked ones must be bool. For example,
      // {x, false, true} gives Visible.
      if (((bool)values[2]) || ((bool)values[1]))
      {
        return Visibility.Visible;
      }
      return Visibility.Collapsed;
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
      throw new NotImplementedException();
    }
  }
}

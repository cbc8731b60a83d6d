/*
 * Picks the brush for a resource tab from a multi-binding whose first value is the grid's row
 * collection and whose second is the current ChangesActionEnum. The tab turns red when a row of
 * the kind named by the converter parameter has the current action in its attached
 * SpecialChangesEntity and that entity's Validate returns a message. Otherwise the system menu
 * text colour is used.
 */
using System;
using System.Collections;
using System.Windows.Data;
using CalnoVan.Model;
using CalnoVan.Model.Enum;
using System.Drawing;
using Rallato.Common.Progress;
using SolidColorBrush = System.Windows.Media.SolidColorBrush;

namespace CalnoVan.Converter
{
  public class GridDataToTabColorConverter : IMultiValueConverter
  {
    #region IMultiValueConverter Members

    public object Convert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // This is a System.Drawing colour, so it is copied channel by channel into a WPF colour
      // whenever a brush is built from it.
      Color color = SystemColors.MenuText;

      ChangesActionEnum currAction = (ChangesActionEnum)value[1];
      // With no action selected, no rows are scanned and the tab keeps the default colour.
      if (currAction == ChangesActionEnum.None)
      {
        return new SolidColorBrush(System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B));
      }

      IEnumerable collection = (IEnumerable)value[0];
      if (collection == null)
      {
        return new SolidColorBrush(System.Windows.Media.Colors.Black);
      }

      EResourceType compareType = (EResourceType)parameter;

      // For Provider and Staff the rows are also matched on item.Type. Any other parameter treats
      // every row as an RscOpRecordDecorator with no type check.
      if (compareType == EResourceType.Provider || compareType == EResourceType.Staff)
      {
        foreach (ProviderRecordDecorator item in value[0] as IEnumerable)
        {
          if (item.Type == compareType && !string.IsNullOrEmpty(SpecialChangesEntity.GetExtention(item).Validate()) && SpecialChangesEntity.GetExtention(item).Action == currAction)
          {
            return new SolidColorBrush(System.Windows.Media.Colors.Red);
          }
        }
      }
      else
      {
        foreach (RscOpRecordDecorator item in value[0] as IEnumerable)
        {
          if (SpecialChangesEntity.GetExtention(item).Action == currAction && !string.IsNullOrEmpty(SpecialChangesEntity.GetExtention(item).Validate()))
          {
            return new SolidColorBrush(System.Windows.Media.Colors.Red);
          }
        }
      }

      return new SolidColorBrush(System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B));
    }

    public object[] ConvertBack(object value, Type[] targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new NotSupportedException();
    }

    #endregion
  }
}

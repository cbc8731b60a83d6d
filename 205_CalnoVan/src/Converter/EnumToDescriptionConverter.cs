/*
 * Turns an enum value into display text for a WPF binding. The enum field's first custom attribute
 * is read as a DescriptionAttribute and its Description is returned; when the field has no
 * attributes, the member name is returned instead.
 */
using System;
using System.Text;
using System.Windows.Data;
using System.ComponentModel;


namespace CalnoVan.Converter
{
  public class EnumToDescriptionConverter: IValueConverter
  {
    #region IValueConverter Members

    object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      if (value is Enum)
      {
        Enum myEnum = (Enum)value;
        return GetEnumDescription(myEnum);
      }

      // Non-enum input yields Binding.DoNothing, so the binding target keeps its current value.
      return Binding.DoNothing;
    }

    object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      return string.Empty;
    }

    #endregion

    #region Methods

    private string GetEnumDescription(Enum enumObj)
    {
      object[] attrib = enumObj.GetType().GetField(enumObj.ToString()).GetCustomAttributes(false);

      if (attrib.Length == 0)
      {
        return enumObj.ToString();
      }

      return (attrib[0] as DescriptionAttribute).Description;
    }

    #endregion
  }
}

/*
 * WPF value converter that turns a clinical note status into a brush. Signed maps to green,
 * Unsigned to orange, and any other status to red. The conversion is one-way.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using SignatureManager.Entities;

namespace SignatureManager
{
    [ValueConversion(typeof(ClinicalNoteStatus), typeof(string))]
    public class StatusToBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
                              object parameter, CultureInfo culture)
        {
            // The value is unboxed directly, so null or a non-status value throws instead of
            // falling to default.
            switch ((ClinicalNoteStatus)value)
            {
                case ClinicalNoteStatus.Signed:
                    {
                        return new SolidColorBrush(Color.FromRgb(0, 172, 62)); //00AC3E
                    }
                case ClinicalNoteStatus.Unsigned:
                    {
                        return new SolidColorBrush(Color.FromRgb(237, 112, 0)); //ED7000
                    }
                default:
                    {
                        return new SolidColorBrush(Color.FromRgb(213, 43, 30)); //D52B1E
                    }
            }
        }

        /// <summary>
        /// Only status-to-brush binding is supported.
        /// </summary>
        public object ConvertBack(object value, Type targetType,
                                  object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

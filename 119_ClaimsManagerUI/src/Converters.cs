/*
 * Value converters for one-way bindings: they turn dates into current-culture short date strings,
 * with DateTime.MinValue or a non-date shown as "N/A" by NullDateConverter, and turn insurance
 * types into display labels. Every ConvertBack throws, so two-way bindings can't use them.
 */
using Rallato.Common.Claims;
using System;
using System.Globalization;
using System.Windows.Data;

namespace ClaimsManager.UI
{
    // Convert a date to a string in Short Date Format (i.e: 9/7/1991 vs 09/07/1991)
    [ValueConversion(typeof(DateTime), typeof(string))]
    public class DateStringConverter : IValueConverter
    {
        /// <summary>
        /// The value must be a non-null DateTime, because it is cast directly; the converter has no
        /// fallback.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ((DateTime)value).ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern);
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }


    public class InsuranceTypeToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any value that is not an EClaimInsType, including null, and any enum member not
            // listed below yields "N/A".
            if (value is EClaimInsType eClaimInsType)
            {
                switch (eClaimInsType)
                {
                    case EClaimInsType.PrimaryDentalClaim:
                        return "Primary/Dental";
                    case EClaimInsType.SecondaryDentalClaim:
                        return "Secondary/Dental";
                    case EClaimInsType.PrimaryMedicalClaim:
                        return "Primary/Medical";
                    case EClaimInsType.SecondaryMedicalClaim:
                        return "Secondary/Medical";
                    default:
                        return "N/A";
                }
            }
            return "N/A";
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    // Convert a DateTime to short date format string or returns N/A if invalid
    public class NullDateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // DateTime.MinValue is treated as no date and shown as "N/A", like a null or non-date
            // value.
            if (value is DateTime date)
                return date.Equals(DateTime.MinValue) ? "N/A" : ((DateTime)value).ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern);
            return "N/A";
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

/*
 * Multi-binding converter that returns true only when the calendar day in values[0] has the same
 * year and month as the display date in values[1]. A missing or non-DateTime value gives false. As
 * a markup extension, it hands back a converter cached on that extension object.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using Rallato.Common.Helpers;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media.TextFormatting;
using System.Globalization;

namespace Rallato.Controls.WPF.Converters
{
	[ValueConversion(typeof(decimal), typeof(decimal))]
	public class DateInMonthToBoolConverter : MarkupExtension, IMultiValueConverter
	{
		private DateInMonthToBoolConverter _instance;

		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			//Values are: Date (of calendar day), displayDate
			var date = values.ElementAtOrDefault(0) as DateTime?;
			var displayDate = values.ElementAtOrDefault(1) as DateTime?;
			if (date != null && displayDate != null)
			{
				// Year is compared too, so a day in March 2023 gives false while March 2024 is
				// displayed.
				if (date.Value.Year == displayDate.Value.Year)
				{
					if (date.Value.Month == displayDate.Value.Month)
					{
						return true;
					}
				}
			}
			return false;
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}

		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			return _instance ?? (_instance = new DateInMonthToBoolConverter());
		}
	}
}

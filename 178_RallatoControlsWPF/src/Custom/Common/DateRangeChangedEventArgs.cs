/*
 * Routed event data holding the from and to dates of a changed range, set once at construction.
 */
using System;
using System.Linq;
using System.Windows;

namespace Rallato.Controls.WPF.Custom.Common
{
	public class DateRangeChangedEventArgs : RoutedEventArgs
	{
		public DateRangeChangedEventArgs(RoutedEvent routedEvent, DateTime from, DateTime to) : base(routedEvent)
		{
			From = from;
			To = to;
		}
		public DateTime From { get; }
		public DateTime To { get; }
	}
}

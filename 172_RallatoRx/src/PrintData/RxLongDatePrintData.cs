using System;
using System.ComponentModel;
using Rallato.PORep.Rx;

namespace Rallato.Rx.PrintData
{
	// This print data class is just like the normal print data but with a long date format
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class RxLongDatePrintData : RxBasePrintData
	{
		public RxLongDatePrintData()
		{}

		public RxLongDatePrintData(RxRecord rec)
		{
			PullData(rec);
		}

		/// <summary>
		/// Empty or unparsable text is returned as is, like StandardLongDate.
		/// The output follows the culture's long date pattern.
		/// </summary>
		public override string PatInfoPatInfoDate
        {
			get
			{
				System.DateTime date;
				if (!System.DateTime.TryParse(_data.FullRxPatDate, out date))
					return _data.FullRxPatDate;
				return date.ToLongDateString();
			}
		}

		public override string FooterFooterDate
		{
			get
			{
				System.DateTime date;
				if (!System.DateTime.TryParse(_data.RxDate, out date))
					return _data.RxDate;
				return date.ToLongDateString();
			}
		}
	}
}

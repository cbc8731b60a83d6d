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
		/// DateTime.Parse throws on empty or unparsable text. Unlike StandardLongDate, there is no
		/// fallback here. The output follows the culture's long date pattern.
		/// </summary>
		public override string PatInfoPatInfoDate
        {
			get
			{
				return System.DateTime.Parse(_data.FullRxPatDate).ToLongDateString();
			}
		}

		public override string FooterFooterDate
		{
			get
			{
                return System.DateTime.Parse(_data.RxDate).ToLongDateString();
			}
		}
	}
}

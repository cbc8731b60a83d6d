/*
 * Print data that rewrites the birth date, patient-info date and footer date in a long month-name
 * form, leaving text that cannot be parsed as it was.
 */
using System;
using System.ComponentModel;
using Rallato.PORep.Rx;

namespace Rallato.Rx.PrintData
{
	// The StandardLongDate class just converts the patInfo, Rx and footer dates to long date format
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class StandardLongDate : RxBasePrintData
	{
		public StandardLongDate(RxRecord rec)
		{
			PullData(rec);
		}

        public override string PatInfoDOB
        {
            get
            {
                return GetLongDate(_data.DOB);
            }
        }

        public override string PatInfoPatInfoDate
        {
            get
            {
                return GetLongDate(_data.FullRxPatDate);
            }
        }

        public override string FooterFooterDate
        {
            get
            {
                return GetLongDate(_data.RxDate);
            }
        }

        public override string RxInfoCopyright
        {
            get
            {
                return "©1997-2020 WelveNex, Inc. RX02";
            }
        }

        /// <summary>
        /// Parses with the current culture and formats as the full month name, the day without a
        /// leading zero and a four-digit year. Any parse exception, including for null or empty
        /// input, is swallowed and the input returned unchanged.
        /// </summary>
        private string GetLongDate(string strDate)
		{
			DateTime tempDT = DateTime.MinValue;
			string fmtDate = strDate;

			try
			{
				tempDT = DateTime.Parse(fmtDate);
				fmtDate = tempDT.ToString("MMMM d, yyyy");
			}
			catch
			{ }

			return fmtDate;
		}
	}
}

/*
 * Builds the print data from the record alone through PullData and formats it with labelled
 * provider numbers, a bare refill count and check-box marks. The DAW and substitution marks are
 * opposites driven by AsWritten. The brand mark follows the refill text instead.
 */
using System.ComponentModel;

using Rallato.PORep.Rx ;
using Rallato.Rx.Forms ;

namespace Rallato.Rx.PrintData
{
	[ TypeConverter(typeof(ExpandableObjectConverter)) ]
	public class NewJerseyStateFormPrintData : RxBasePrintData
	{
		public NewJerseyStateFormPrintData(RxRecord rec )
		{
			PullData(rec);
		}
		public override string RxInfoSignatureLineRect 
		{ 
			get{ return string.Empty;}
		}

		public override string RxInfoCopyright 
		{ 
			get
			{
				return "©1997-2020 Northwind Clinical Software, Inc. NJ01";
			}
		}

		public override string RxInfoDisp
		{
			get
			{
				return "Dispense: " + _data.Disp;
			}
		}
		public override string RxInfoRefills
		{
			get
			{
				// Only the exact text "0" is blanked; all other text, including an empty string,
				// passes through.
				if (_data.Refills != "0")
					return _data.Refills;
				else
					return string.Empty;
			}
		}
		/// <summary>
		/// Each provider number gets its label prefix, so DEA "AB123" prints "DEA # AB123".
		/// </summary>
		public override string HeaderProvDEA { get{ return "DEA # " + _data.DEA  ;} }
		public override string HeaderProvNPI { get{ return "NPI # " + _data.NPI  ;} }
		public override string HeaderProvStateID { get{ return "LIC # " + _data.StateID  ;} }

		public override string RxInfoDAWChkBoxStr 
		{
			get
			{
				if (!_data.AsWritten.Equals("True",System.StringComparison.CurrentCultureIgnoreCase))
				{
					return string.Empty ;
				}
				return "X" ;

			}
		}

		public override string RxInfoSubstitutionChkBoxStr 
		{ 
			get
			{
				if (!_data.AsWritten.Equals("True",System.StringComparison.CurrentCultureIgnoreCase))
				{
					return "X" ;
				}
				return string.Empty ;
			}
		}

		public override string RxInfoBrandNecessary
		{
			get
			{
				// Same exact match as RxInfoRefills, so "X" appears whenever Refills is "0" and
				// the refill count prints blank.
				if (_data.Refills == "0")
				{
					return "X";
				}
				return string.Empty ;
			}
		}
		public override string PatInfoPatAddr 
		{ 
			get
			{
				return _data.Address1 + " " +	_data.Address2;
			}
		}

	}
}

/*
 * Builds the print data from the record alone, calling PullData instead of taking a form. The
 * marks are set from AsWritten: "X" in DAW when it reads "True", otherwise "X" in both the
 * substitution and the brand boxes.
 */
using Rallato.PORep.Rx ;

namespace Rallato.Rx.PrintData
{
	public class NewJerseyStateForm2014PrintData : RxBasePrintData
	{
		public NewJerseyStateForm2014PrintData(RxRecord rec )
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
				return "©1997-2020 Northwind Clinical Software, Inc. NJ03";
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
				// This is an exact string test, so only "0" prints blank while "00" or " 0" print
				// as written.
				if (_data.Refills != "0")
					return _data.Refills;
				else
					return string.Empty;
			}
		}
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
				if (!_data.AsWritten.Equals("True",System.StringComparison.CurrentCultureIgnoreCase))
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

/*
 * For every class derived from NYStateFormBasePrintData, sets the DAW legend text, blanks the
 * substitution and signature lines, and prints a two-line brand notice. The full-sheet and
 * individual variants add a refill line that spells out zero in words. The two DAW box variants
 * add nothing and print exactly as the base.
 */
using System.ComponentModel;
using Rallato.Rx.Forms ;
using Rallato.PORep.Rx ;

namespace Rallato.Rx.PrintData
{
	[ TypeConverter(typeof(ExpandableObjectConverter)) ]
	public class NYStateFormBasePrintData : RxBasePrintData
	{
		public NYStateFormBasePrintData(RxRecord rec, RxForm form ) : base(rec, form )
		{
		}
			
		public override string RxInfoDAWChkBoxStr { get{ return "Dispense As Written";} }
		public override string RxInfoSubstitutionPermittedLineRect { get{ return string.Empty;} }
		public override string RxInfoSignatureLineRect { get{ return string.Empty;} }
		public override string RxInfoBrandNecessary 
		{ 
			get
			{
				// The \n splits the notice into two printed lines.
				return "THIS PRESCRIPTION WILL BE FILLED GENERICALLY\nUNLESS PRESCRIBER WRITES 'd a w' IN THE BOX BELOW";
			}
		}
	}

	public class NYStateFormFullSheetPrintData : NYStateFormBasePrintData
	{
		public NYStateFormFullSheetPrintData(RxRecord rec, RxForm form ) : base(rec, form )
		{
		}
		
		/// <summary>
		/// Only a zero count gets its number in words beside the refill text; a non-numeric count
		/// counts as zero.
		/// </summary>
		public override string RxInfoRefills
		{
			get
			{
				string info = string.Empty;
				int val;
				int.TryParse(_data.Refills, out val);
				if (val == 0)
				{
					info = "Refills: " + _data.RefillText + " (" + NumberToWords( val ) + ")";
				}
				else
				{
					info = "Refills: " + _data.RefillText;
				}
				return info;
			}
		}
	}

	public class NYStateFormIndividualPrintData : NYStateFormBasePrintData
	{
		public NYStateFormIndividualPrintData(RxRecord rec, RxForm form ) : base(rec, form )
		{
		}
		/// <summary>
		/// Same rule as the full-sheet variant: Refills "0" or non-numeric gives "Refills: " plus
		/// RefillText plus " (" plus NumberToWords(0) plus ")", and any other count gives only the
		/// refill text.
		/// </summary>
		public override string RxInfoRefills
		{
			get
			{
				string info = string.Empty;
				int val;
				int.TryParse(_data.Refills, out val);
				if (val == 0)
				{
					info = "Refills: " + _data.RefillText + " (" + NumberToWords( val ) + ")";
				}
				else
				{
					info = "Refills: " + _data.RefillText;
				}
				return info;
			}
		}
	}


	public class DAWBoxNYShortPrintData : NYStateFormBasePrintData
	{
		public DAWBoxNYShortPrintData( RxRecord rec, RxForm form ) : base( rec, form )
		{
		}
	}
	
	public class DAWBoxNewYorkPrintData : NYStateFormBasePrintData
	{
		public DAWBoxNewYorkPrintData( RxRecord rec, RxForm form ) : base( rec, form )
		{
		}
	}
}

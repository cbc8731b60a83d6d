/*
 * Labels the checkboxes and signature line in upper case and adds a note on what is dispensed when
 * no box is marked. Record data still arrives through PullData.
 */
using System.ComponentModel;
using Rallato.PORep.Rx;

namespace Rallato.Rx.PrintData
{
	// This print data class is just the normal print data but with a standard voluntary formulary 
	// check boxes
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class VoluntaryFormularyTextPrintData : RxBasePrintData
	{
		public VoluntaryFormularyTextPrintData()
		{}
		
		public VoluntaryFormularyTextPrintData(RxRecord rec)
		{
			PullData(rec);
		}

		public override string RxInfoSubstitutionChkBoxStr
		{
			get
			{
               return "VOLUNTARY FORMULARY PERMITTED";
			}
			
		}

		public override string RxInfoDAWChkBoxStr
		{
			get
			{
                return "DISPENSE AS WRITTEN";
			}

		}

		public override string RxInfoSignatureLineRect
		{
			get
			{
                return "SIGNATURE OF PRESCRIBER";
			}
		}

		/// <summary>
		/// States the default outcome when neither checkbox is marked.
		/// </summary>
		public override string RxInfoVoluntaryFormulaStr
		{
			get
			{
				return "If neither box is marked, a voluntary formulary product must be dispensed.";
			}
		}

	    public override string RxInfoCopyright
	    {
	        get
	        {
	            return "©1997-2020 WelveNex, Inc. VA01";
	        }
	    }
	}
}

using System.ComponentModel;
using Rallato.PORep.Rx;

namespace Rallato.Rx.PrintData
{
	/// <summary>
	/// Full-sheet Washington form with two signature captions.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class WAStateFullSheetPrintData : RxBasePrintData
	{
		public WAStateFullSheetPrintData()
		{}
		
		public WAStateFullSheetPrintData(RxRecord rec)
		{
			PullData(rec);
		}

		/// <summary>
		/// This caption names the signature line that allows substitution.
		/// </summary>
		public override string RxInfoSubstitutionPermittedLineRect
		{
			get
			{
				return "SUBSTITUTION PERMITTED";
			}
		}

		public override string RxInfoSignatureLineRect
		{
			get
			{
				return "DISPENSE AS WRITTEN";
			}
		}

		public override string RxInfoCopyright
		{
			get
			{
				return "©1997-2020 WelveNex, Inc. WA03";
			}
		}
	}
}

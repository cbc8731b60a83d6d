using System.ComponentModel;
using Rallato.PORep.Rx;

namespace Rallato.Rx.PrintData
{
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class WAStateHalfSheetPrintData : RxBasePrintData
	{
		public WAStateHalfSheetPrintData()
		{}
		
		public WAStateHalfSheetPrintData(RxRecord rec)
		{
			PullData(rec);
		}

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
				return "©1997-2020 WelveNex, Inc. WA02";
			}
		}
	}
}

using System.ComponentModel;
using Rallato.PORep.Rx;

namespace Rallato.Rx.PrintData
{
	/// <summary>
	/// These are the Washington standard captions in mixed case, unlike the upper-case sheet
	/// variants.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class WAStateStandardPrintData : RxBasePrintData
	{
		public WAStateStandardPrintData()
		{}
		
		public WAStateStandardPrintData(RxRecord rec)
		{
			PullData(rec);
		}

		public override string RxInfoSubstitutionPermittedLineRect
		{
			get
			{
				return "Substitution Permitted";
			}
		}

		public override string RxInfoSignatureLineRect
		{
			get
			{
				return "Dispense As Written";
			}
		}

		public override string RxInfoCopyright
		{
			get
			{
				return "©1997-2020 WelveNex, Inc. WA01";
			}
		}

	}
}

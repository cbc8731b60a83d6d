/*
 * Print data that labels the two signature lines as substitution permitted and dispense as
 * written; all other fields come from the base class.
 */
using System.ComponentModel;
using Rallato.PORep.Rx;

namespace Rallato.Rx.PrintData
{
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class RxTwoSignaturePrintData : RxBasePrintData
	{
		public RxTwoSignaturePrintData()
		{}
		
		public RxTwoSignaturePrintData(RxRecord rec)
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
	}
}

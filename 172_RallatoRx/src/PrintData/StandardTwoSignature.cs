using System.ComponentModel;
using Rallato.PORep.Rx;

namespace Rallato.Rx.PrintData
{
	// This print data class is just the normal print data but with a standard two signature check boxes
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class StandardTwoSignature : RxBasePrintData
	{
		public StandardTwoSignature(RxRecord rec)
		{
			PullData(rec);
		}

		public override string RxInfoSubstitutionChkBoxStr
		{
			get
			{
				return "Substitution Permitted";
			}
		}

		/// <summary>
		/// Two signature areas: this caption goes on the signature line.
		/// </summary>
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
                return "©1997-2020 WelveNex, Inc. MO01";
            }
        }
	}
}

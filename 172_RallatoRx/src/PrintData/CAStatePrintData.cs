/*
 * Overrides only the practice address, folding both clinic lines into HeaderPracStreet1 and
 * blanking HeaderPracStreet2.
 */
using Rallato.Rx.Forms;
using Rallato.PORep.Rx;

namespace Rallato.Rx.PrintData
{

	public class CAStatePrintData:RxBasePrintData
	{
		public CAStatePrintData(RxRecord rec, RxForm form) : base(rec, form)
		{
		}

		public override string HeaderPracStreet1 
		{ 
			get
			{
				string ClinicAdd2 = string.Empty;
				// A comma goes in only when a second clinic line exists, so "12 Main St" alone
				// stays unchanged.
				if (_data.ClinicAdd2.Length > 0)
				{
					ClinicAdd2 =  ", " + _data.ClinicAdd2;
				}
				return _data.ClinicAdd1 + ClinicAdd2;
			}
		}

		public override string HeaderPracStreet2 
		{ 
			get
			{
				return string.Empty;
			}
		}

	}
}

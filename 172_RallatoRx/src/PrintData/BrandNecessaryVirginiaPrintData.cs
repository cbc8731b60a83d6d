using Rallato.Rx.Forms;

namespace Rallato.Rx.PrintData
{
	/// <summary>
	/// The DAW checkbox is relabelled as brand medically necessary.
	/// </summary>
	public class BrandNecessaryVirginiaPrintData : RxBasePrintData
    { 
		public BrandNecessaryVirginiaPrintData()
		{}
		
		public BrandNecessaryVirginiaPrintData(Rallato.PORep.Rx.RxRecord rec)
		{
			PullData(rec);
		}

		public override string RxInfoDAWChkBoxStr
		{
			get
			{
				return "Brand Medically Necessary";
			}
		}

        public override string RxInfoCopyright
        {
            get
            {
                return "©1997-2020 WelveNex, Inc. VA02";
            }
        }


	}
}

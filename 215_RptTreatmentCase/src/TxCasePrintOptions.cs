/*
 * Holds one set of treatment case print settings as plain serializable properties, marked obsolete
 * so any new use draws a compiler warning; XMLTxCasePrintOptions has a constructor that copies
 * each value across. A new instance shows the plan total and fee expiration date, leaves every
 * other flag off and sets every string to empty. GetDefaultSettings adds the cover page on top of
 * that.
 */
using System;
using System.Xml.Serialization;
using Rallato.Common;
using Rallato.PORep;

namespace RptTreatmentCase
{
	#region TxCasePrintOptions
	/// Inifile user settings - current user values
	[Serializable]
	[Obsolete]
    public class TxCasePrintOptions
    {
        #region Properties
        public string Title { get; set; }

        public bool TxPlanTotal { get; set; }

        public bool FeeExpirationDate { get; set; }

        public bool FinanceStatus { get; set; }

        public bool PatBalance { get; set; }

        public bool FamilyBalance { get; set; }

        public bool TxCaseNote { get; set; }

        public bool GraphicChart { get; set; }

        public bool PatEducation { get; set; }

        public bool SignedConsent { get; set; }

        public bool Snapshots { get; set; }

        /// <summary>
        /// Hide flag: true means hide, the reverse sense of ShowSSN on the dialog interface.
        /// </summary>
        public bool HideSSN { get; set; }

        public bool HideChartNum { get; set; }

        public bool HideBirthday { get; set; }

        public bool Subtotals { get; set; }

        public bool FriendlyDescription { get; set; }

        public bool ExcludeCompletedProcs { get; set; }

        public bool UseDentalPlanMaximums { get; set; }

        public bool CompareToFee { get; set; }

        public string FeeSched { get; set; }

        public string TeethStyle { get; set; }

        public string ReportStyle { get; set; }

        public string HeaderStyle { get; set; }

        public bool UseCoverPage { get; set; }

        public bool HideFamBenefits { get; set; }

        public bool IncludeProcNotes { get; set; }

        public bool HideInsEstimates { get; set; }

        public bool HideInsBenefits { get; set; }

        public bool PrintPreview { get; set; }

        /// <summary>
        /// Left null by the constructor. The XML copy constructor takes this same reference, and
        /// its getter builds the default column list whenever the field is still null.
        /// </summary>
        public DUGMetaData columnMetaData { get; set; }

		#endregion // Properties

        #region ctor
        /// <summary>
        /// Strings start as String.Empty rather than null, so a fresh instance hands no null title
        /// or style to ToString or to the copy into XMLTxCasePrintOptions.
        /// </summary>
        public TxCasePrintOptions()
        {
            TxPlanTotal = true;
            FeeExpirationDate = true;

            Title = String.Empty;
            FeeSched = String.Empty;
            TeethStyle = String.Empty;
            ReportStyle = String.Empty;
            HeaderStyle = String.Empty;
        }

        #endregion // ctor

        #region Static members

        public static TxCasePrintOptions GetDefaultSettings()
        {
            TxCasePrintOptions txCaseOption = new TxCasePrintOptions();

            txCaseOption.UseCoverPage = true;
            return txCaseOption;
        }


        #endregion // Static members

        #region Member functions
   
		public override string ToString()
		{
			return Title;
		}

		#endregion // Member functions

}
	#endregion TxCasePrintOptions
}

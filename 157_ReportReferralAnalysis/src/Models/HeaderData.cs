/*
 * Holds the report header texts as plain strings: title, subtitle, and the referral and
 * transaction dates.
 */
#region Using Statements

#endregion

#region Using Statements

#endregion

namespace Report.ReferralAnalysis.Models
{
    public class HeaderData
    {

        #region Public Properties

        public string Title { get; set; }

        public string SubTitle  { get; set; }

        public string ReferralDate { get; set; }

        public string TransactionDate { get; set; }

        #endregion

    }
}

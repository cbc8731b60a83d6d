using System;
using System.Collections.Generic;
using Pelnero.BillingStatements.Entities.History;

namespace Pelnero.BillingStatements.History
{
    /// <summary>
    /// How submission history is filtered; Unknown comes first, so it is the default value.
    /// </summary>
    public enum SubmissionHistoryFilterType
    {
        Unknown,
        /// <summary>
        /// Most recent for each guarantor
        /// </summary>
        MostRecentForEachGuarantor,
        /// <summary>
        /// Specific guarantor
        /// </summary>
        SpecificGuarantor,
        /// <summary>
        /// By submission effective month
        /// </summary>
        ByMonth,
        /// <summary>
        /// By submission date
        /// </summary>
        BySubmissionDate
    }

    /// <summary>
    /// Loads submission history under each filter; hideNotSentStatements leaves out statements that
    /// were not sent.
    /// </summary>
    public interface ISubmissionHistoryDao
    {
        List<AccountSubmission> LoadSubmissionsForAllGuarantors();
        /// <summary>
        /// For each guarantor, the most recent submission.
        /// </summary>
        List<AccountSubmission> LoadSubmissionsForAllGuarantors(bool hideNotSentStatements);
        List<AccountSubmission> LoadSubmissionsByGuarantor(int guarId, bool hideNotSentStatements);
        /// <summary>
        /// Selects by the submission's effective month.
        /// </summary>
        List<AccountSubmission> LoadSubmissionsByMonth(DateTime date, bool hideNotSentStatements);
        List<AccountSubmission> LoadSubmissionsBySubmissionDate(DateTime date, bool hideNotSentStatements);
    }
}

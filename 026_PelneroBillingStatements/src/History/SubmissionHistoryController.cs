/*
 * Thin front for the submission history screens. Each method forwards to the injected
 * SubmissionHistoryUseCase to load history for all guarantors, for one guarantor id or for one
 * submission date. It can also move history from an old guarantor id to a new one and return the
 * use case's success flag unchanged.
 */
using System;
using Brivino.Core;

namespace Pelnero.BillingStatements.History
{
    public class SubmissionHistoryController
    {
        public static IFactory<SubmissionHistoryController> Factory { get; set; }
        private readonly SubmissionHistoryUseCase submissionHistoryUseCase;

        public SubmissionHistoryController(SubmissionHistoryUseCase submissionHistoryUseCase)
        {
            this.submissionHistoryUseCase = submissionHistoryUseCase;
        }

        public void Execute()
        {
            submissionHistoryUseCase.Execute();
        }

        public void ExecuteForGuarantor(int guarId)
        {
            submissionHistoryUseCase.ExecuteForGuarantor(guarId);
        }

        public void ExecuteForDate(DateTime submissionDate)
        {
            submissionHistoryUseCase.ExecuteForDate(submissionDate);
        }

        public bool UpdateSubmissionHistoryHeadOfHousehold(int oldGuarantorId, int newGuarantorId)
        {
            return submissionHistoryUseCase.UpdateSubmissionHistoryHeadOfHousehold(oldGuarantorId, newGuarantorId);
        }
    }
}

/*
 * Wraps a submission string, unchanged, in a view model and hands it to the view supplied at
 * construction, with no parsing or checks.
 */
using ClaimsApi.Business_Interfaces;

namespace ClaimsApi.Business
{
    public class ClaimsSubmissionDataPresenter
    {
        private readonly IClaimsSubmissionDataView claimsSubmissionDataView;

        public ClaimsSubmissionDataPresenter(IClaimsSubmissionDataView claimsSubmissionDataView)
        {
            this.claimsSubmissionDataView = claimsSubmissionDataView;
        }

        public void View(string submissionData)
        {
            var viewModel = new ClaimsSubmissionDataViewModel()
            {
                SubmissionJson = submissionData
            };
            
            claimsSubmissionDataView.View(viewModel);
        }
    }

    public class ClaimsSubmissionDataViewModel
    {
        /// <summary>
        /// Holds the string exactly as given to View; nothing here checks that it is JSON.
        /// </summary>
        public string SubmissionJson { get; set; }
    }
}

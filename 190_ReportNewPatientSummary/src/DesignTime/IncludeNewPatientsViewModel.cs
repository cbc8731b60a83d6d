namespace Report.NewPatientSummary.DesignTime
{
	using Report.Common.DesignTime;
	using ViewModels;

	/// <summary>
    /// Design time support <see cref="IncludeNewPatientsViewModel"/> class.
    /// </summary>
    public class IncludeNewPatientsViewModel : ViewModels.IncludeNewPatientsViewModel
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of <see cref="IncludeNewPatientsViewModel"/> class.
        /// </summary>
        public IncludeNewPatientsViewModel() : base(null, null, null)
        {
			// Sample values for the designer only; no services are available because the base
			// receives nulls.
			IsNotReferredSelected = true;
			IsReferredByOtherIncluded = true;
			IsReferredByPatientIncluded = true;
			PatientSelectionData = new PatientRangeSelectionViewModel();
			ReferredBySelectionData = new ReferredByRangeSelectionViewModel();
        }
        #endregion
    }
}

namespace Report.NewPatientSummary.DesignTime
{
	/// <summary>
    /// Design time support <see cref="IncludedViewModel"/> class.
    /// </summary>
    public class IncludedViewModel : ViewModels.IncludedViewModel
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of <see cref="IncludedViewModel"/> class.
        /// </summary>
        public IncludedViewModel() : base(null)
        {
            // Designer preview values; the base view model receives null for its dependency.
            IsSubtotalIncluded = true;
            AreChartsIncluded = true;
        }
        #endregion
    }
}

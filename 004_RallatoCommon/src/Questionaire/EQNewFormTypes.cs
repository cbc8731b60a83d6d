namespace Rallato.Common.Questionaire
{
	/// <summary>
	/// Flags to determine how to create a new qform.
	/// </summary>
	public enum EQNewFormTypes
	{
		/// <summary>
		/// create new active version of the selected form and copy from the selected form
		/// </summary>
		BasedOnSelectedForm = 0,

		/// <summary>
		/// create new inactive version of an active form with nothing set
		/// </summary>
		WithNothingSetup, 

		/// <summary>
		/// edit currently inactive version of form - create new version
		/// </summary>
		EditInactiveNewVersion, 

		/// <summary>
		/// edit active form currently defined - edit new version - make old version inactive
		/// </summary>
		EditNewVersion, 

		/// <summary>
		/// edit current inactive version of form
		/// </summary>
		EditSameVersion

	}
}

namespace FamilyEdit.Business
{
	/// <summary>
	/// This enum is used to determine the type of family that is being edited.
	/// </summary>
	public enum EPatientEditFlavor
	{
		/// <summary>
		/// The edit flavor is undetermined.
		/// </summary>
		keUndefinedPatientEditFlavor,

		/// <summary>
		/// One new Head Of House In the Second Side of the Screen
		/// </summary>
		keNewHeadOfHousePatientEdit,

		/// <summary>
		/// The both sides of the family have the same Head Of House
		/// </summary>
		keFamilyMergePatientEdit,

		/// <summary>
		/// One side of the screen has the same Head of House as before and the other side of the screen is a new while there moving any or all members
		/// </summary>
		keFamilySplitPatientEdit,

		/// <summary>
		/// Both sides of the screen are different and all looks and feels same as a the family edit system
		/// </summary>
		keTwoFamilyMixPatientEdit,

		/// <summary>
		/// The patient is being deleted
		/// </summary>
		keDeletePatient,

		/// <summary>
		/// The family is being deleted that this is used to check all the follow up question
		/// </summary>
		keDeleteFamily,

		/// <summary>
		/// Check for orphaned insurance plans during a delete
		/// </summary>
		keCheckForOrphanedInsPlans,

		/// <summary>
		/// Used to be sure that there are no issues with unmatched offsetting adjustment splits that resulted from
		/// older patient edit code.
		/// 
		/// When there is an orphaned piece of the split offsetting adjustment, the person using family edit should be allowed to delete any associated offsetting adjustment and not see
		/// a balance that is 0.
		/// </summary>
		keCheckForOffsettingAdjustments
		}
	}

namespace Rallato.Shared.Legacy
{
	/// <summary>
	/// Implements the "flavor" of the insurance carrier finder to use while 
	/// displaying the address finder.
	/// </summary>
	public enum EInsuranceFindFlavor
	{
		/// <summary>
		/// Undefined comes first, so a default value of this enum is Undefined.
		/// </summary>
		Undefined,
		DentalCarrier, 
		MedicalCarrier, 
		DentalCarrierWithEdit, 
		MedicalCarrierWithEdit, 
		DentalCarrierPrimary, 
		MedicalCarrierPrimary, 
		DentalCarrierSecondary, 
		MedicalCarrierSecondary
	}

	/// <summary>
	/// Implements the "flavor" of the insurance carrier finder to use while 
	/// displaying the address finder.
	/// </summary>
	public enum EInsuranceSearchByFlavor 
	{
		/// <summary>
		/// CarrierName is the first member and so is the default value of this enum.
		/// </summary>
		CarrierName, 
		GroupPlan, 
		Employer, 
		Local,
		PayerId,
		Address
	}
}

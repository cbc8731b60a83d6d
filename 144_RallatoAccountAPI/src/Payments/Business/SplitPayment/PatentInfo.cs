namespace Rallato.AccountAPI.Payments.Business.SplitPayment
{
	using PORep.FamilyFile;
	using System.Collections.Generic;

	internal class PatentInfo
	{
		#region My attributes/properties
		/// <summary>
		/// The same record passed to the constructor is kept here; no copy is made.
		/// </summary>
		internal SmallPatientRecord Patient { get; set; }

		/// <summary>	List of all incomplete work, payments, SameDate work and TodayDate work.</summary>
		internal List<ProviderInfo> ProviderInfoList { get; set; }
		#endregion

		#region My constructor/destructor

		/// <param name="patientRec"></param>
		internal PatentInfo(SmallPatientRecord patientRec)
		{
			this.Patient = patientRec;
			// The list starts empty rather than null, so callers can add providers straight away.
			this.ProviderInfoList = new List<ProviderInfo>();
		}
		#endregion
	}
}

using Rallato.Common.Referral;
using Rallato.POAssist;

namespace RptTreatmentCase
{
	/// <summary>The report's wording of procedures.</summary>
	internal static class ReportUtilities
	{
		/// <summary>
		/// The procedure's description; a procedure referred out to another doctor (referral type
		/// To with a referral id) gets " - Referred to" and the doctor's name after it.
		/// </summary>
		public static string GetFullDescription(short referralType, int referralId, string description)
		{
			string text = description ?? string.Empty;
			if (referralType != (short)EProviderReferralType.To || referralId == 0)
				return text;
			ReferredToEntity doctor = new ReferredToEntity(referralId);
			string name = string.Join(" ", new[] { doctor.Title, doctor.FirstName, doctor.LastName }).Trim();
			return string.IsNullOrEmpty(name) ? text : text + " - Referred to " + name.Replace("  ", " ");
		}
	}
}

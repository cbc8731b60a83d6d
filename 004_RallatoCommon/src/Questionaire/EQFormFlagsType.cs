using System;

namespace Rallato.Common.Questionaire
{
	/// <summary>
	/// Flags that describe a QForm
	/// </summary>
	[Flags]
	public enum EQFormFlagsType
	{
		/// <summary>
		/// Bit flags; a form can allow several signature kinds, for example 0x06 for patient and
		/// provider.
		/// </summary>
		None = 0, 
		INCLUDES_PRACTICE_INFO = 0x01,
		ALLOWS_PAT_SIGNATURE = 0x02,
		ALLOWS_PROV_SIGNATURE = 0x04,
		ALLOWS_WITNESS_SIGNATURE = 0x08,
		FOR_UPLOADED = 0x10, // QForm - ALWAYS limit to section - PatientInfo | QForm | UpdatePatDemoFromForm

		// The names that Rallato.PORep's record classes use.
		IsSigned = 0x20
	}
}

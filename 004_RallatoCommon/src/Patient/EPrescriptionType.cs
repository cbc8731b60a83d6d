using System.Xml.Serialization;

namespace Rallato.Common.Patient
{
	/// <summary>
	/// Prescription type in Identification section
    /// Requires updating in Prefs.PatientForm.cs
	/// </summary>
    public enum EPrescriptionType : short
    {
        /// <summary>
        /// Values are explicit and stored as short, so keep each number fixed when adding types;
        /// the summary asks that Prefs.PatientForm.cs be updated too.
        /// </summary>
        DriversLicense = 0,
        HealthCard = 1,
        TemporaryDriverLicense = 2,
        Passport = 3,
        CertificateCitizenship = 4,
        CanadianArmedForces = 5,
        FirearmsPAL = 6,
        RoyalCanadianMountedPolice = 7,
        ProvincialPolice = 8,
        MunicipalPolice = 9
    }
}

namespace BRIVINO.ePrescribe.Data.Common
{
    /// <summary>
    /// Product type enumeration
    /// </summary>
    public enum ProductType
    {
        /// <summary>
        /// Product type is unknown
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Specialty
        /// </summary>
        Specialty = 1,
        /// <summary>
        /// Pelnero
        /// </summary>
        Pelnero = 2,
        /// <summary>
        /// DorroNia
        /// </summary>
        DorroNia = 3,
        /// <summary>
        /// EasyDental
        /// </summary>
        EasyDental = 4,
        /// <summary>
        /// Names the Allscripts, Specialty and DorroNia data parts use
        /// </summary>
        HealthBokCc = 5,
        Ampere = 6,
        Enterprise = 7,
        Instant = 8,
        CompleteEmr = 9,
        Ddi = 10,
        Ehr = 11,
        Rcopia = 12,
        /// <summary>
        /// Names the presenters (180) and views (017) use. Aliases where the path calls a DAL only
        /// that product sets: logon users (Specialty), allergies and problems (DorroNia), the
        /// Rallato eRx medication refresh (Pelnero).
        /// </summary>
        HomeTown = Specialty,
        Erx = Specialty,
        Advanced = Specialty,
        ePrescribeSdk = DorroNia,
        Sendation = Pelnero,
        ePrescribeDesktop = 13,
        ALLSCRIPTS = 14,
        ATHENA = 15,
        CHEINS = 16,
        EagleSoft = 17,
        PMChoice = 18,
        PMSPracticeId = 19,
        Special = 20,
        Traxis = 21,
        UtahMedications = 22,
        ePrescriberBusiness = 23,
        ePrescriberClinic = 24,
        ePrescriberMulti = 25,
        ePrescriberSpecialty = 26,
        Mail = 27,
        Connectivity = 28,
        Foxit = 29,
        EPre = 30,
        ENot = 31,
        Fax = 32,
        HPPP = 33,
        PocketRx = 34,
        PortableMedicationSchedule = 35
    }
}

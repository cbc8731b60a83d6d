namespace RptPracticeDiagnostic
{
    /// <summary>
    /// The recommendation groups' titles (the Recommendations subreport's second level): the
    /// first form where the group's own flag is set, the second where only its companion flag is
    /// (dentist production for production, new patient analysis for case acceptance).
    /// </summary>
    partial class RecommendationsText
    {
        public const string m_officeOrDrProdIsDownFootnoteTitle = "If Production Is Down";
        public const string m_officeOrDrProdIsDownFootnoteTitle2 = "If Dentist Production Is Down";
        public const string m_hygieneProductionIsDownFootnoteTitle = "If Hygiene Production Is Down";
        public const string m_highNumOfNoShowsFootnoteTitle = "If You Have a High Number of No-Shows";
        public const string m_caseAcceptanceIsLowFootnoteTitle = "If Case Acceptance Is Low";
        public const string m_caseAcceptanceIsLowFootnoteTitle2 = "If New Patient Case Acceptance Is Low";
        public const string m_amountOfTreatmentAcceptedIsLowFootnoteTitle = "If the Amount of Treatment Accepted Is Low";
        public const string m_amountOfTreatmentAcceptedIsLowFootnoteTitle2 = "If the Amount of Treatment New Patients Accept Is Low";
        public const string m_yourCollectionsAreDownFootnoteTitle = "If Your Collections Are Down";
        public const string m_OTC_CollectionsAreDownFootnoteTitle = "If Over-the-Counter Collections Are Low";
        public const string m_numPatReferralsTooLowFootnoteTitle = "If You Have Few Patient Referrals";
        public const string m_numReferredByDoctorAreLowFootnoteTitle = "If Referrals by Doctors and Marketing Are Low";
        public const string m_contCareComplianceIsLowFootnoteTitle = "If Continuing Care Compliance Is Low";
    }
}

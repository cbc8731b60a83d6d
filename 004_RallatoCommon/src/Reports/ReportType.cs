namespace Rallato.Common.Reports
{
    /// <summary>
    /// Obsolete? - v2 sec report menu for quick letters
    /// </summary>
    public enum ReportType : short
    {
        /// <summary>
        /// Implicit values 0 to 20 by position. The Unused placeholders keep later values stable,
        /// for example QuickLetters stays 20, so never remove them and append new types only at the
        /// end.
        /// </summary>
        NormalReport,               // Default type - Normal report of a list
        NormalReportPlusTotals,     // Normal report with totals information requiring totals be passed in
        Unused2,                    // was appropriate to EReceiptType - completely not longer used, reassigned
        Unused3,                    // was appropriate to EReceiptType - completely not longer used, reassigned
        PatientQuery,       // Quick Patient Search
        ProcedureQuery,     // Quick Procedure Search
        ApptQuery,          // Quick Appointment Search
        MiscLetters,        // Miscellaneous Letters
        BirthdayLetters,    // Birthday Letters
        RecallLetters,      // Recall Letters
        ReferralLetters,    // Referral Letters
        WelcomeLetters,     // Welcome Letters
        InactiveLetters,    // Inactive Letters
        CollectionLetters,   // Collection Letters
        Unused14,           // Deposit Slips appropriate to EReceiptType - completely not longer used, reassigned
        Unused15,           // EFT Deposit Slips appropriate to EReceiptType - completely not longer used, reassigned
        Unused16,           // PA Report Left appropriate to EReceiptType - completely not longer used, reassigned
        Unused17,           // PA Report Right appropriate to EReceiptType - completely not longer used, reassigned
        Unused18,           // Balance Forward Letter type - appropriate to EReceiptType - completely not longer used, reassigned
        Unused19,           // Payment Receipt Letter type - appropriate to EReceiptType - completely not longer used, reassigned
        QuickLetters,  //  Quick Letter

        // The names that ClaimsApi (266) uses.
        ReportClaim,
        Pof
    }
}

namespace RptPracticeDiagnostic
{
    /// <summary>The report's outer sections, in the order the formatter adds them (the SectionKey of SectionData and TotalsType).</summary>
    public enum EOuterSectionKey
    {
        Production = 1,
        Collections = 2,
        NewPatientAnalysis = 3,
        ContinuingCareVisits = 4,
        ContinuingCareDue = 5,
        ScheduleManagement = 6
    }

    /// <summary>
    /// A provider detail section's columns (the SectionType column of MainSection, ProviderGroup and
    /// RowInformation): two months and YTD, or with the next month as well, under the codes the
    /// formatter uses for its own sections (0, and 2 for schedule management).
    /// </summary>
    public enum SectionType
    {
        TwoMonthAndYTD = 0,
        ThreeMonthAndYTD = 2
    }

    /// <summary>How a practice totals row is laid out (its RowType column).</summary>
    public enum ERowColumnType
    {
        RightJustified = 0,
        RightJustifiedItalic = 1,
        FourMonthRightJustified = 2,
        TwoMonthYTDShort = 3
    }

    /// <summary>The saved reports that the history window lists.</summary>
    public enum ReportTypes
    {
        PracticeAdvisor,
        DailyHuddle
    }

    /// <summary>The footnote flags (m_footnoteFlags, 1 to 10), each a recommendation group.</summary>
    public enum EPracticeDiagnosticFootnote
    {
        None = 0,
        IfProductionIsDown = 1,
        IfTotalOfficeDrProductionIsDown = 2,
        IfHygieneProductionIsDown = 3,
        CaseAcceptanceOrNPitIsLow = 4,
        IfYourCollectionsAreDown = 5,
        IfOverTheCounterCollectionsAreLow = 6,
        IfNPanalysisIsLow = 7,
        IfFewPatientReferrals = 8,
        IfRefByDrAndMarketingLow = 9,
        IfCCComplianceIsLow = 10
    }

    /// <summary>The variance icons: 0 blank, 1 to 10 Resource1.Image1 to Image10 by footnote, 11 grey.</summary>
    public enum EVarianceIcon
    {
        None = 0,
        IfProductionIsDown = 1,
        IfTotalOfficeDrProductionIsDown = 2,
        IfHygieneProductionIsDown = 3,
        CaseAcceptanceOrNPitIsLow = 4,
        IfYourCollectionsAreDown = 5,
        IfOverTheCounterCollectionsAreLow = 6,
        IfNPanalysisIsLow = 7,
        IfFewPatientReferrals = 8,
        IfRefByDrAndMarketingLow = 9,
        IfCCComplianceIsLow = 10
    }
}

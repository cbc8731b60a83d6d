namespace Rallato.Perio.Common
{
    /// <summary>
    /// What a perio report shows: the chart drawing or the table of measurements.
    /// </summary>
    public enum PerioReportType
    {
        Data = 0,
        Graphical = 1,
        ReportTypeData = Data,
        ReportTypeGraphic = Graphical
    }

    /// <summary>
    /// The part of the mouth a perio chart view shows.
    /// </summary>
    public enum EPerioViewFlavor
    {
        FullMouth = 0,
        Maxillary,
        Mandibular,
        RightMouth,
        LeftMouth
    }

    /// <summary>
    /// The six probing sites of a tooth as the dentist sees them, facial then lingual, left to
    /// right (the printouts' SiteFL, SiteFC, SiteFR, SiteLL, SiteLC, SiteLR).
    /// </summary>
    public enum SiteLocationDentistPOV
    {
        FacialLeft = 0,
        FacialCenter = 1,
        FacialRight = 2,
        LingualLeft = 3,
        LingualCenter = 4,
        LingualRight = 5
    }

    /// <summary>
    /// A tooth's diagnosed perio state; None when nothing is diagnosed.
    /// </summary>
    public enum EPerioToothState
    {
        None = 0,
        Healthy,
        TreatmentRequired,
        RiskOfLoss,
        PathologicalMobility,
        ToothProgressing,
        UnaccetableGingival,
        UserRequestedExtraction,
        Missing,
        Implant
    }

    /// <summary>
    /// The marks a perio chart can show or hide (two sets of names for the same marks).
    /// </summary>
    public enum DisplayOptions
    {
        Bleeding = 0,
        Pus,
        Furcations,
        Mobility,
        ProbingDepths,
        GingivalMargin,
        ClinicalAttLevel,
        MucogingivalJunction,
        DisplayOptionBleeding = Bleeding,
        DisplayOptionSuppuration = Pus,
        DisplayOptionFurcation = Furcations,
        DisplayOptionMobility = Mobility,
        DisplayOptionProbeDepth = ProbingDepths,
        DisplayOptionMGJ = MucogingivalJunction
    }
}

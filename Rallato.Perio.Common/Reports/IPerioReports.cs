using System;
using System.Drawing;
using Rallato.Perio.Common;

namespace Rallato.Common.Reports.Perio
{
    /// <summary>
    /// A postal address on a perio printout.
    /// </summary>
    public interface IAddress
    {
        string Line1 { get; }
        string Line2 { get; }
        string City { get; }
        string State { get; }
        string Zip { get; }
    }

    /// <summary>
    /// One chart of a perio printout (graphic or data), with its rendered views.
    /// </summary>
    public interface IReport
    {
        PerioReportType ReportType { get; }
        IVisualDisplayOptions DisplayOptions { get; }

        /// <summary>
        /// The view at the index (0 teeth open, 1 teeth closed); null where there is none.
        /// </summary>
        IReportDetails GetReportDetails(int index);
    }

    /// <summary>
    /// One rendered view of a chart.
    /// </summary>
    public interface IReportDetails
    {
        string Title { get; }
        Image Graphic { get; }
        EPerioViewFlavor ViewFlavor { get; }
    }

    /// <summary>
    /// What every perio printout of the Perio module shows: practice, provider, patient, exam and
    /// the print options.
    /// </summary>
    public interface IAllPerioExamReports
    {
        string PracticeName { get; }
        string PracticePhone { get; }
        IAddress PracticeAddress { get; }
        string ProviderFullName { get; }
        string ProviderPhone { get; }
        IAddress ProviderAddress { get; }
        string ProviderEMail { get; }
        string ProviderWebAddress { get; }

        string PatientName_FML { get; }
        DateTime PatientBirthdate { get; }
        string PatientChartNum { get; }
        string PatientSSN { get; }
        bool HideBirthday { get; }
        bool HideChartNumber { get; }
        bool HideSSN { get; }

        DateTime ExamDate { get; }
        DateTime ReportDate { get; }

        bool IsReportSelected(string reportName);
        bool PreviewReport { get; }
        bool PrintCoverPage { get; }
        int ProbeDepthWarning { get; }
        int ClinicalAttachmentLevelData { get; }
        Color GingivalMarginLineColor { get; }
        Color ClinicalAttachmentLevelLineColor { get; }
        Color MucogingivalJunctionLineColor { get; }
        Color ProbingDepthRectangleColor { get; }
        Color GraphicRedFlagLimitRectangleColor { get; }
        Color DataRedFlagLimitRectangleColor { get; }
        Color ComparisonRedFlagLimitRectangleColor { get; }
        bool IsUSToothNumbering();
        string ReportStyle { get; }
    }

    /// <summary>
    /// The data of the perio exam printouts (040): the exam, its measurements and its charts.
    /// </summary>
    public interface IPerioExams : IAllPerioExamReports
    {
        IPerioExam Exam { get; }
        object PatientDetails { get; }
        IReportGraphicalPerioData GraphicalPeroExamData { get; }
        IReport GraphicChartReport { get; }
        IReport DataChartReport { get; }
    }

    /// <summary>
    /// The data of the exam comparison printout (032): the compared exams' dates and colours and
    /// the comparison chart.
    /// </summary>
    public interface IPrintExamComparisonData : IAllPerioExamReports
    {
        IReport ExamComparisonReport { get; }
        PerioReportType ExamComparisonReportType { get; }
        DateTime[] ExamDates { get; }
        Color[] ExamColors { get; }
    }

    /// <summary>
    /// The measurements of one exam by tooth (1-32) and site.
    /// </summary>
    public interface IReportGraphicalPerioData
    {
        bool IsPocketDepthBlank(int tooth, SiteLocationDentistPOV site);
        int GetPocketDepth(int tooth, SiteLocationDentistPOV site);
        bool IsGingivalMarginBlank(int tooth, SiteLocationDentistPOV site);
        int GetGingivalMargin(int tooth, SiteLocationDentistPOV site);
        bool IsClinicalAttachmentLevelBlank(int tooth, SiteLocationDentistPOV site);
        int GetClinicalAttachmentLevel(int tooth, SiteLocationDentistPOV site);
        bool IsMucogingivalJunctionBlank(int tooth, SiteLocationDentistPOV site);
        int GetMucogingivalJunction(int tooth, SiteLocationDentistPOV site);
        bool GetBleeding(int tooth, SiteLocationDentistPOV site);
        bool GetSuppuration(int tooth, SiteLocationDentistPOV site);
        bool HasFurcation(int tooth, SiteLocationDentistPOV site);
        int GetFurcation(int tooth, SiteLocationDentistPOV site);
        int GetPlaque(int tooth);
        int GetMobility(int tooth);
        int GetBoneLoss(int tooth);
    }

    /// <summary>
    /// The data of the perio letters (246): the exam's findings in words and the letters chosen.
    /// </summary>
    public interface IPerioLetters
    {
        string LetterPatientName { get; }
        string LetterProviderName { get; }
        string LetterVisitDate { get; }
        DateTime ExamDate { get; }
        string Diagnosis { get; }
        string DiagnosticCode { get; }
        string PatientStatus { get; }
        string PerioStatus { get; }
        string PatientCondition { get; }
        string GingivaColor { get; }
        string GingivaTexture { get; }
        string GingivaMargins { get; }
        string GingivaAttachment { get; }
        string GingivaPapillae { get; }
        string GingivaSulcus { get; }
        string GingivaContour { get; }
        string GingivaSuppuration { get; }
        string GingivaBleeding { get; }
        string XrayBoneLoss { get; }
        string XrayBoneDefects { get; }
        string OralHygienePlaque { get; }
        string OralHygieneCalculus { get; }
        string OralHygieneStain { get; }
        string PatfileReportNotes { get; }
        bool PreviewReport { get; }
        bool PrintAutomatically { get; }
        bool IsReportSelected(string reportName);
    }
}

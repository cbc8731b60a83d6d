using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using Rallato.Common.Mouth;
using Rallato.Common.Reports.Perio;
using Rallato.Perio.Common;
using Rallato.ReportBase;

namespace PerioReports.Tests
{
    /// <summary>
    /// What the Perio module hands to its report plug-ins: one patient, her last exam (pocket depths
    /// of 5 on teeth 3 and 14, tooth 1 missing) and the exam six months before, and her letters' findings.
    /// </summary>
    public class PerioData : IPerioExams, IPrintExamComparisonData, IPerioLetters
    {
        class Address : IAddress { public string Line1 => "1 Lake Rd"; public string Line2 => ""; public string City => "Springfield"; public string State => "IL"; public string Zip => "62701"; }
        class Details : IReportDetails { public string Title { get; set; } public Image Graphic { get; set; } public EPerioViewFlavor ViewFlavor => EPerioViewFlavor.FullMouth; }
        class Options : IVisualDisplayOptions { public bool GetDisplayOption(DisplayOptions o) { return o != DisplayOptions.Pus; } }
        class Chart : IReport
        {
            public PerioReportType ReportType { get; set; }
            public string Title;
            public IVisualDisplayOptions DisplayOptions => new Options();
            public IReportDetails GetReportDetails(int i) { return new Details { Title = Title, Graphic = new Bitmap(40, 20) }; }
        }
        class Mouth : IPerioMouthState { public EPerioToothState MostRecentToothState(EToothPosition t) { return (short)t == 1 ? EPerioToothState.Missing : EPerioToothState.Healthy; } }
        class OneExam : IPerioExam { public IPerioMouthState MouthState => new Mouth(); public string MakeStringCopy(object p) { return "exam of " + p; } }
        class Measures : IReportGraphicalPerioData
        {
            public bool IsPocketDepthBlank(int t, SiteLocationDentistPOV s) { return t == 1; }
            public int GetPocketDepth(int t, SiteLocationDentistPOV s) { return t == 3 || t == 14 ? 5 : 2; }
            public bool IsGingivalMarginBlank(int t, SiteLocationDentistPOV s) { return t == 1; }
            public int GetGingivalMargin(int t, SiteLocationDentistPOV s) { return t == 3 ? -2 : 0; }
            public bool IsClinicalAttachmentLevelBlank(int t, SiteLocationDentistPOV s) { return t == 1; }
            public int GetClinicalAttachmentLevel(int t, SiteLocationDentistPOV s) { return GetPocketDepth(t, s) - GetGingivalMargin(t, s); }
            public bool IsMucogingivalJunctionBlank(int t, SiteLocationDentistPOV s) { return true; }
            public int GetMucogingivalJunction(int t, SiteLocationDentistPOV s) { return 0; }
            public bool GetBleeding(int t, SiteLocationDentistPOV s) { return t == 3 && s == SiteLocationDentistPOV.FacialCenter; }
            public bool GetSuppuration(int t, SiteLocationDentistPOV s) { return false; }
            public bool HasFurcation(int t, SiteLocationDentistPOV s) { return t == 14; }
            public int GetFurcation(int t, SiteLocationDentistPOV s) { return 1; }
            public int GetPlaque(int t) { return 0; }
            public int GetMobility(int t) { return t == 3 ? 1 : 0; }
            public int GetBoneLoss(int t) { return 0; }
        }

        public string[] Selected = new string[0];
        public bool Preview;
        public bool AutoPrint;

        public string PracticeName => "Lakeside Dental";
        public string PracticePhone => "555-0100";
        public IAddress PracticeAddress => new Address();
        public string ProviderFullName => "Dr. Ruth Park";
        public string ProviderPhone => "555-0101";
        public IAddress ProviderAddress => new Address();
        public string ProviderEMail => "park@lakeside.test";
        public string ProviderWebAddress => "lakeside.test";
        public string PatientName_FML => "Anna M Smith";
        public DateTime PatientBirthdate => new DateTime(1970, 4, 2);
        public string PatientChartNum => "SM0001";
        public string PatientSSN => "123-45-6789";
        public bool HideBirthday => false;
        public bool HideChartNumber => false;
        public bool HideSSN => true;
        public DateTime ExamDate => new DateTime(2026, 12, 1);
        public DateTime ReportDate => new DateTime(2026, 12, 13);
        public bool IsReportSelected(string name) { return Array.IndexOf(Selected, name) >= 0; }
        public bool PreviewReport => Preview;
        public bool PrintCoverPage => false;
        public int ProbeDepthWarning => 5;
        public int ClinicalAttachmentLevelData => 1;
        public Color GingivalMarginLineColor => Color.Red;
        public Color ClinicalAttachmentLevelLineColor => Color.Blue;
        public Color MucogingivalJunctionLineColor => Color.Green;
        public Color ProbingDepthRectangleColor => Color.Orange;
        public Color GraphicRedFlagLimitRectangleColor => Color.Red;
        public Color DataRedFlagLimitRectangleColor => Color.Red;
        public Color ComparisonRedFlagLimitRectangleColor => Color.Purple;
        public bool IsUSToothNumbering() { return true; }
        public string ReportStyle => "Contemporary";

        public IPerioExam Exam => new OneExam();
        public object PatientDetails => "Anna M Smith";
        public IReportGraphicalPerioData GraphicalPeroExamData => new Measures();
        public IReport GraphicChartReport => new Chart { ReportType = PerioReportType.Graphical, Title = "Perio Graphic Chart" };
        public IReport DataChartReport => new Chart { ReportType = PerioReportType.Data, Title = "Perio Data Chart" };

        public IReport ExamComparisonReport => new Chart { ReportType = PerioReportType.Graphical, Title = "Exam Comparison" };
        public PerioReportType ExamComparisonReportType => PerioReportType.Graphical;
        public DateTime[] ExamDates => new[] { new DateTime(2026, 6, 1), new DateTime(2026, 12, 1) };
        public Color[] ExamColors => new[] { Color.Blue, Color.Red };

        public string LetterPatientName => "Anna Smith";
        public string LetterProviderName => "Dr. Ruth Park";
        public string LetterVisitDate => "December 1, 2026";
        public string Diagnosis => "moderate chronic periodontitis";
        public string DiagnosticCode => "P2";
        public string PatientStatus => "active";
        public string PerioStatus => "under treatment";
        public string PatientCondition => "improving";
        public string GingivaColor => "red";
        public string GingivaTexture => "smooth";
        public string GingivaMargins => "rolled";
        public string GingivaAttachment => "loss at 3 and 14";
        public string GingivaPapillae => "blunted";
        public string GingivaSulcus => "5 mm at 3";
        public string GingivaContour => "irregular";
        public string GingivaSuppuration => "none";
        public string GingivaBleeding => "on probing at 3";
        public string XrayBoneLoss => "slight";
        public string XrayBoneDefects => "none";
        public string OralHygienePlaque => "moderate";
        public string OralHygieneCalculus => "light";
        public string OralHygieneStain => "none";
        public string PatfileReportNotes => "recall in 3 months";
        public bool PrintAutomatically => AutoPrint;

        /// <summary>
        /// The report plug-in as the report engine loads it: Reports\Rpt<name>.DLL, type Rpt<name>.<name>.
        /// </summary>
        public static IBaseReport LoadReport(string name)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Reports", "Rpt" + name + ".dll");
            return (IBaseReport)Activator.CreateInstance(Assembly.LoadFrom(path).GetType("Rpt" + name + "." + name));
        }

        /// <summary>
        /// Runs the plug-in's steps up to the formatted report XML, as the engine does before it
        /// hands the XML to the viewer.
        /// </summary>
        public static string FormatReportXml(string name, PerioData data)
        {
            IBaseReport report = LoadReport(name);
            if (!report.VerifyExeData(data))
                return null;
            report.GatherReportData(report.GetDataForGathering());
            report.FormatData(report.GetDataForFormatting());
            return ((XMLFormatterBase)report.GetFormattedData()).GetXMLString();
        }
    }
}

// The typed data sets of the Practice Advisor's Crystal reports (their .xsd designs are not in the tree):
// the tables and columns that the formatters fill; a column takes the text, number or image bytes it is given.
using System.Data;

namespace RptPracticeDiagnostic
{
    public class KeyPerformanceDataSet : DataSet
    {
        public KeyPerformanceDataSet()
        {
            DataSetName = "KeyPerformanceDataSet";
            Tables.Add(ReportTables.Create("MainInfo", "GraphsProduction", "GraphsCollections", "GraphsAnalysis", "GraphsScheduleMan", "GraphContCare", "Recommendations", "ReportDate"));
            Tables.Add(ReportTables.Create("SectionData", "SectionKey", "SectionName", "ActivePatBase", "MTDstring", "YTDstring", "SectionType", "PrevActual", "Actual", "Benchmark", "Variance", "YTDActual", "YTDBenchmark", "YTDVariance", "NextActual"));
            Tables.Add(ReportTables.Create("TotalsType", "TotalsTypeKey", "TotalsName", "SectionKey"));
            Tables.Add(ReportTables.Create("PracticeTotals", "TotalsTypeKey", "Name", "PrevActual", "Actual", "BenchMark", "Variance", "YTD_Actual", "YTD_BenchMark", "YTD_Variance", "PrevActualPercent", "ActualPercent", "YTD_ActualPercent", "RowType", "FlagIcon", "TotalID", "YTD_FlagIcon", "MTD_Next", "MTD_Percent"));
            Tables.Add(ReportTables.Create("AgedAccounts", "AR_current", "AR_3160", "AR_6190", "AR_over90", "AR_balance", "Pend_current", "Pend_3160", "Pend_6190", "Pend_over90", "Pend_balance", "ARpercentCurrent", "ARpercent3160", "ARpercent6190", "ARpercentOver90", "ARpercentBalance", "Pend_per_current", "Pend_per_3160", "Pend_per_6190", "Pend_per_over90", "Pend_per_balance"));
            Tables.Add(ReportTables.Create("ChartHeaders", "Production", "Collections", "NewPatAnalysis", "ContinuingCare", "SchedManagement"));
            Tables.Add(ReportTables.Create("SchedManagement", "smKey", "smMonthName", "RevLostFromBrokeAppt", "DentValueOfUHours", "HygValueOfUHours"));
            Tables.Add(ReportTables.Create("DataPrevMtdYtdB", "PMYB_Key", "MonthName", "PracticeAveProd", "DentistAveProd", "HygienistAveProd", "TxCaseAccept", "RefByPatient", "RefByDoctor", "RefByMarketing", "NewPatCaseAccept", "AdjustedCollections", "OTCCollections", "PatientPotential"));
            Tables.Add(ReportTables.Create("CollectionsData", "C_Key", "CMonthName", "ARtoProduction", "ARover90Days"));
            Tables.Add(ReportTables.Create("ContCare", "ccKey", "ccMonthName", "PatsDueWithAppt"));
        }
    }

    public class CoverPageDataSet : DataSet
    {
        public CoverPageDataSet()
        {
            DataSetName = "CoverPageDataSet";
            Tables.Add(ReportTables.Create("CoverPageInfo", "ReportDate", "AsOfDate", "PracticeName", "PracticeAddressPhone", "PracticeAddress2", "PracticeCity", "PracticePhone", "ProductionBy", "YTDCalcBy", "SelectedDentists", "SelectedDentists2", "SelectedDentists3", "SelectedDentists4", "SelectedDentists5", "SelectedHygienists", "SelectedHygienists2", "SelectedHygienists3", "SelectedHygienists4", "SelectedHygienists5", "BillingTypes", "BillingTypes2", "NumCopies", "IncludeFootnotes", "SendToDocCenter", "SendToEMail", "SendToEMail2", "IncludeSections", "IncludeSections2", "DentistDetail", "HygienistDetail", "IncludeGraphs", "IncludeGraphs2", "ContCareTypes", "ContCareTypes2", "ContCareTypes3", "IncludeCoverPage", "DentistDetail2", "HygienistDetail2"));
        }
    }

    public class RecommendationsDataSet : DataSet
    {
        public RecommendationsDataSet()
        {
            DataSetName = "RecommendationsDataSet";
            Tables.Add(ReportTables.Create("LevelOneDataTable", "LevelOneKey", "Bitmap1", "Bitmap2", "Bitmap3"));
            Tables.Add(ReportTables.Create("LevelTwoDataTable", "LevelOneKey", "LevelTwoKey", "Tilte"));
            Tables.Add(ReportTables.Create("LevelThreeDataTable", "LevelTwoKey", "LevelThreeKey", "SubTitle"));
            Tables.Add(ReportTables.Create("LevelFourDataTable", "LevelThreeKey", "Recommendation"));
        }
    }

    public class KeyPrefDetailDataSet : DataSet
    {
        public KeyPrefDetailDataSet()
        {
            DataSetName = "KeyPrefDetailDataSet";
            Tables.Add(ReportTables.Create("MainSection", "SectionName", "SectionID", "CurMonthTitle", "PrevMonthTitle", "ExtraMonthTitle", "YTD_MonthTitle", "SectionType", "ProviderDetailTitle", "ReportDate"));
            Tables.Add(ReportTables.Create("ProviderGroup", "ProviderName", "SectionID", "GroupID", "SectionType"));
            Tables.Add(ReportTables.Create("RowInformation", "RowName", "GroupID", "SectionType", "PreviousMonth", "PrevMonthPercent", "CurrentMonth", "CurMonthPercent", "YTD_Month", "YTD_MonthPercent", "ExtraMonth", "ExtraMonthPercent"));
        }
    }

    internal static class ReportTables
    {
        public static DataTable Create(string name, params string[] columns)
        {
            var table = new DataTable(name);
            foreach (string column in columns)
                table.Columns.Add(column, typeof(object));
            return table;
        }
    }
}

// The typed data sets of the Daily Huddle's Crystal reports (their .xsd designs are not in the tree):
// the tables and columns that the formatters fill, each column holding the formatted text or number.
using System.Data;

namespace RptDailyHuddle
{
    public class CoverPageDataSet : DataSet
    {
        public CoverPageDataSet()
        {
            DataSetName = "CoverPageDataSet";
            Tables.Add(ReportTables.Create("MainDataTable", "SystemDate", "ReportDate", "PracticeName", "PracticeAddress", "ByEntryDate", "SelectedDentists", "SelectedHygienists", "NumOfCopies", "SendRouteSlipToBatch", "IncludeReportSections", "IncludeHuddleSections", "IncludePatListSections", "DataColumn1", "DentistDetail", "HygienistDetail"));
        }
    }

    public class MainReportDataSet : DataSet
    {
        public MainReportDataSet()
        {
            DataSetName = "MainReportDataSet";
            Tables.Add(ReportTables.Create("ReportsToInclude", "ProviderDetail", "PatPhoneList", "PatientList", "PatientSummary", "HuddleSummary", "CoverPage"));
        }
    }

    public class PatientSummaryDataSet : DataSet
    {
        public PatientSummaryDataSet()
        {
            DataSetName = "PatientSummaryDataSet";
            Tables.Add(ReportTables.Create("MainData", "ReportDate"));
            Tables.Add(ReportTables.Create("Columns", "Column1", "Column2", "Column3", "Column4", "Column5", "Column6", "Column7", "Column8", "Column9", "Column10", "Column11", "Column12", "Column13", "Column14", "Column15", "Column16", "Column17", "Column18", "Column19", "Column20", "Column21", "Column22", "Column23", "Column24", "Column25", "Type1", "Type2", "Type3", "Type4", "Type5", "Type6", "Type7", "Type8", "Type9", "Type10", "Type11", "Type12", "Type13", "Type14", "Type15", "Type16", "Type17", "Type18", "Type19", "Type20", "Type21", "Type22", "Type23", "Type24", "Type25"));
            Tables.Add(ReportTables.Create("Patients", "PatName", "DataColumn1", "DataColumn2", "DataColumn3", "DataColumn4", "DataColumn5", "DataColumn6", "DataColumn7", "DataColumn8", "DataColumn9", "DataColumn10", "DataColumn11", "DataColumn12", "DataColumn13", "DataColumn14", "DataColumn15", "DataColumn16", "DataColumn17", "DataColumn18", "DataColumn19", "DataColumn20", "DataColumn21", "DataColumn22", "DataColumn23", "DataColumn24", "DataColumn25"));
        }
    }

    public class PhoneNumbersDataSet : DataSet
    {
        public PhoneNumbersDataSet()
        {
            DataSetName = "PhoneNumbersDataSet";
            Tables.Add(ReportTables.Create("MainData", "ReportDate"));
            Tables.Add(ReportTables.Create("RowData", "ApptDate", "ApptTime", "PatName", "Others", "Prov", "Home", "Work", "FAX", "Mobile", "Other", "Key"));
        }
    }

    public class ProviderDetailDataSet : DataSet
    {
        public ProviderDetailDataSet()
        {
            DataSetName = "ProviderDetailDataSet";
            Tables.Add(ReportTables.Create("MainSection", "SectionName", "SectionID", "SectionType", "ProviderDetailTitle", "PriorDayTitle", "PriorDayTitle2", "TodayTitle", "TodayTitle2", "MTDTitle", "MTDTitle2", "ScheduledTitle", "ScheduledTitle2", "TotalTitle", "TotalTitle2", "GoalTitle", "GoalTitle2", "PercentTitle", "ReportDate"));
            Tables.Add(ReportTables.Create("ProviderGroup", "ProviderName", "SectionID", "GroupID", "SectionType"));
            Tables.Add(ReportTables.Create("RowInformation", "RowName", "GroupID", "SectionType", "PriorDay", "Today", "MTD", "Scheduled", "Total", "Goal", "Percent"));
        }
    }

    public class ScheduledPatListDataSet : DataSet
    {
        public ScheduledPatListDataSet()
        {
            DataSetName = "ScheduledPatListDataSet";
            Tables.Add(ReportTables.Create("MainData", "ReportDate"));
            Tables.Add(ReportTables.Create("BoxSectionData", "GroupType", "Discription", "SectionNumber", "ApptDate", "Provider", "Patient", "ChartNum", "Column1", "Column2", "Column3", "GroupId"));
            Tables.Add(ReportTables.Create("RowData", "GroupType", "rStar", "rApptDate", "rApptTime", "rProvider", "rPatient", "rChartNum", "rColumn1", "rColumn2", "rColumn3", "rColumn4", "rColumn5", "NoteTitle", "Note", "GroupId"));
        }
    }

    public class HuddleSummaryDataSet : DataSet
    {
        public HuddleSummaryDataSet()
        {
            DataSetName = "HuddleSummaryDataSet";
            Tables.Add(ReportTables.Create("MainData", "ReportDate"));
            Tables.Add(ReportTables.Create("RowInformation", "SectionName", "RowName", "PriorDay", "Today", "MTD", "Scheduled", "Total", "Goal"));
        }
    }

    internal static class ReportTables
    {
        public static DataTable Create(string name, params string[] columns)
        {
            var table = new DataTable(name);
            foreach (string column in columns)
                table.Columns.Add(column);
            return table;
        }
    }
}

/*
 * Turns the filter options carried by a DatabaseData object into one row of 0/1 flags in the
 * "ReportsToInclude" table of a new MainReportDataSet. That row records which report sections are
 * wanted. The constructor copies each option into a property that only this class can set, and
 * merges the five provider-detail options into one flag. It then calls FillDataSet, so the data
 * set is complete as soon as construction ends.
 */
namespace RptDailyHuddle
{
    public class MainReportFormatter
    {
        private DatabaseData m_databaseData;

        private System.Data.DataTable m_mainDataTable;
        public MainReportDataSet m_mainDataSet { get; private set; }

        public bool IncludeProviderDetail { get; private set; }
        public bool IncludePatPhoneList { get; private set; }
        public bool IncludePatientList { get; private set; }
        public bool IncludePatientSummary { get; private set; }
        public bool IncludeHuddleSummary { get; private set; }        
        public bool IncludeCoverPage { get; private set; }


        public MainReportFormatter(DatabaseData dbData)
        {
            m_databaseData = dbData;
            // IncludeProviderDetail is true if any one of the five dentist, hygienist or
            // new-patient detail options is set, and false only when all five are off.
            if (m_databaseData.m_filterOptions.IncludeProcDentDetail || m_databaseData.m_filterOptions.IncludeNewPatDetail ||
                m_databaseData.m_filterOptions.IncludeSchedulingDentDetail || m_databaseData.m_filterOptions.IncludeProcHygDetail ||
                m_databaseData.m_filterOptions.IncludeSchedulingHygDetail)
            {
                IncludeProviderDetail = true;
            }
            else
            {
                IncludeProviderDetail = false;
            }
            IncludePatPhoneList = dbData.m_filterOptions.IncludePatientPhoneList;
            IncludePatientList = dbData.m_filterOptions.ScheduledPatientsList;
            IncludePatientSummary = dbData.m_filterOptions.ScheduledPatientSummary;
            IncludeHuddleSummary = dbData.m_filterOptions.DailyHuddleSummary;
            IncludeCoverPage = dbData.m_filterOptions.CoverPage;
            m_mainDataSet = new MainReportDataSet();
            FillDataSet();
        }

        /// <summary>
        /// Maps false to 0 and true to 1, the values written into every column of the table.
        /// </summary>
        private int BoolToInt(bool boolToChange)
        {
            if (boolToChange == false)
                return 0;
            else
                return 1;
        }

        private void FillDataSet()
        {
            // Expects MainReportDataSet to define a "ReportsToInclude" table with these six
            // columns already. Each formatter adds exactly one row, filled from the six flags set
            // by the constructor.
            m_mainDataTable = m_mainDataSet.Tables["ReportsToInclude"];
            System.Data.DataRow newRow = m_mainDataTable.NewRow();
            newRow["ProviderDetail"] = BoolToInt(IncludeProviderDetail);
            newRow["PatPhoneList"] = BoolToInt(IncludePatPhoneList);
            newRow["PatientList"] = BoolToInt(IncludePatientList);
            newRow["PatientSummary"] = BoolToInt(IncludePatientSummary);
            newRow["HuddleSummary"] = BoolToInt(IncludeHuddleSummary);
            newRow["CoverPage"] = BoolToInt(IncludeCoverPage);
            m_mainDataTable.Rows.Add(newRow);
        }
    }
}

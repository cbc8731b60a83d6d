/*
 * Builds the one-row cover page of the daily huddle report from the loaded database data and its
 * filter options. The constructor stores the data source, creates a fresh CoverPageDataSet and
 * calls FormatData right away, so the row is finished once construction returns, and callers read
 * it through m_coverPageDataSet. FormatData fills one DataRow of the dataset's MainDataTable with
 * the date lines, the practice address block and a text summary of each filter choice, then adds
 * that row to the table. The helper methods build the comma-joined lists of report sections and
 * detail tables.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace RptDailyHuddle
{
    class CoverPageFormatter
    {
        /// <summary>
        /// Source of every value on the cover page: the dates, the practice record and the filter
        /// options that each helper reads.
        /// </summary>
        private DatabaseData m_databaseData = null;
        /// <summary>
        /// Only this class sets it, and it already holds the finished row when the constructor
        /// returns.
        /// </summary>
        public CoverPageDataSet m_coverPageDataSet { get; private set; }
        /// <summary>
        /// Set by FormatData to the dataset's MainDataTable; the new row is created from this table
        /// and added to it.
        /// </summary>
        private DataTable m_mainDataTable = null;
        #region Constructor
        /// <summary>
        /// Formatting happens inside the constructor, so databaseData must already hold its
        /// practice record, dates and filter options.
        /// </summary>
        public CoverPageFormatter(DatabaseData databaseData)
        {
            m_databaseData = databaseData;
            //Set up a new coverpage dataset
            m_coverPageDataSet = new CoverPageDataSet();
            // Must run after the dataset is created, because FormatData looks up the dataset's
            // table.
            FormatData();
        }
        #endregion

        /// <summary>
        /// Builds exactly one row and adds it at the end; calling it a second time would add a
        /// second row to the same table.
        /// </summary>
        private void FormatData()
        {
            //Grab the main data table
            m_mainDataTable = m_coverPageDataSet.Tables["MainDataTable"];
            
            HuddleOptions options = m_databaseData.m_filterOptions;
            // The row is created from the table, so it carries the table's schema; every column
            // name assigned below must exist in MainDataTable.
            DataRow newRow = m_mainDataTable.NewRow();
            // tempStr is reused for each text column. It is still empty when SystemDate is
            // assigned, so that column gets an empty string.
            string tempStr = string.Empty;
            int i = 0;

            //Set up the date lines
            newRow["SystemDate"] = tempStr;
            // Both dates pass through the same GetDateString helper, so they appear in the same
            // format within one sentence.
            tempStr = string.Format("Printed {0} for information for {1}",
                Rallato.ReportBase.Utilities.GetDateString(m_databaseData.m_systemDate),
                Rallato.ReportBase.Utilities.GetDateString(m_databaseData.m_huddleDate));

            newRow["ReportDate"] = tempStr;

            //Set up the practice header data
            newRow["PracticeName"] = m_databaseData.m_practiceRec.Title;
            // The address block is separated by newlines: street, an optional second street, then
            // city, state and zip on one line, then phone. If Street2 is empty, it is skipped, so
            // the block has three lines instead of four and no blank line.
            tempStr = m_databaseData.m_practiceRec.Street + "\n";
            if (m_databaseData.m_practiceRec.Street2.Length > 0)
            {
                tempStr += m_databaseData.m_practiceRec.Street2 + "\n";
            }
            tempStr += m_databaseData.m_practiceRec.City + ", " + m_databaseData.m_practiceRec.State + " " +
                m_databaseData.m_practiceRec.Zip + "\n";
            tempStr += m_databaseData.m_practiceRec.Phone;
            newRow["PracticeAddress"] = tempStr;

            //Do the section with all of the selection data in it
            //First set up if the filter is done by entry date or procedure date
            if (options.ByEntryDate)
            {
                tempStr = "Entry Date";
            }
            else
            {
                tempStr = "Procedure Date";
            }
            // There are only two labels, so any false ByEntryDate reads as Procedure Date.
            newRow["ByEntryDate"] = tempStr;

            //Second set up the selected dentists section
            tempStr = string.Empty;
            // When all dentists are chosen, the column reads "All (" plus every ID in
            // AllDentistIDs joined by commas, plus ")". For example, IDs A and B give "All (A,
            // B)", and an empty list gives "All ()". Otherwise only DentistsSelected is joined,
            // with no prefix, and an empty selection leaves the column empty.
            if (options.AllDentists)
            {
                //Then say all of the dentists
                tempStr += "All ";
                tempStr += "(";
                for (i = 0; i < options.AllDentistIDs.Count; i++)
                {
                    //Add a comma the second time through
                    if (i > 0)
                    {
                        tempStr += ", ";
                    }
                    tempStr += options.AllDentistIDs[i];
                }
                tempStr += ")";
            }
            else
            {
                //Set up just the selected dentists
                for (i = 0; i < options.DentistsSelected.Count; i++)
                {
                    //Add a comma the second time through
                    if (i > 0)
                    {
                        tempStr += ", ";
                    }
                    tempStr += options.DentistsSelected[i];
                }

            }
            newRow["SelectedDentists"] = tempStr;

            //Do the hygienists next
            tempStr = string.Empty;
            // Follows the same rule as the dentists: "All (...)" with every hygienist ID, or just
            // the selected IDs. An empty selection gives an empty string.
            if (options.AllHygienists)
            {
                //Then say all of the hygienists
                tempStr += "All ";
                tempStr += "(";
                for (i = 0; i < options.AllHygienistIDs.Count; i++)
                {
                    //Add a comma the second time through
                    if (i > 0)
                    {
                        tempStr += ", ";
                    }
                    tempStr += options.AllHygienistIDs[i];
                }
                tempStr += ")";
            }
            else
            {
                //Set up just the selected hygienists
                for (i = 0; i < options.HygienistsSelected.Count; i++)
                {
                    //Add a comma the second time through
                    if (i > 0)
                    {
                        tempStr += ", ";
                    }
                    tempStr += options.HygienistsSelected[i];
                }

            }
            newRow["SelectedHygienists"] = tempStr;

            //Add the number of copies
            newRow["NumOfCopies"] = options.NumCopies.ToString();
            
            //Next send the route slip output to the batch file
            tempStr = "No";
            // tempStr starts as "No" and changes only when RouteSlip is set and TodaysAppointments
            // is 1, 2 or 3. Any other value, such as 0, leaves "No" even with RouteSlip on.
            if (options.RouteSlip)
            {
                if (options.TodaysAppointments == 1)
                {
                    tempStr = "For Today's Appointments";
                }
                else if (options.TodaysAppointments == 2)
                {
                    tempStr = "For Tomorrow's Appointments";
                }
                else if (options.TodaysAppointments == 3)
                {
                    tempStr = "For Today's and Tomorrow's Appointments";
                }
            }
            newRow["SendRouteSlipToBatch"] = tempStr;

            //Do the sections included in the report
            newRow["IncludeReportSections"] = GetReportSections();

            //Do sections from the huddle summary section
            newRow["IncludeHuddleSections"] = GetHuddleSummarySections();

            //Do sections from the patient list section
            newRow["IncludePatListSections"] = GetPatListSections();

            //This is a blank column to keep the alignment of the sections
            newRow["DataColumn1"] = " ";

            //Finally the detail includes and excludes
            //Details in the dentist table
            newRow["DentistDetail"] = GetDentistDetail();

            //Details in the hygienist table
            newRow["HygienistDetail"] = GetHygienistDetail();

            //Write out the header section
            m_mainDataTable.Rows.Add(newRow);
        }
        #region Helper Functions
        /// <summary>
        /// Lists which dentist detail tables are included. Each item needs both its summary section
        /// flag and its matching dentist detail flag, and nothing is listed unless
        /// DailyHuddleSummary is on. i counts the items added, so a comma goes before every item
        /// after the first. For example, Production and Scheduling with their detail flags set, but
        /// NewPatients off, give "Production, Scheduling".
        /// </summary>
        private string GetDentistDetail()
        {
            string tempStr = string.Empty;
            int i = 0;
            HuddleOptions options = m_databaseData.m_filterOptions;

            if (options.DailyHuddleSummary)
            {
                if (options.Production && options.IncludeProcDentDetail)
                {
                    if (i > 0)
                    {
                        tempStr += ", ";
                    }
                    tempStr += "Production";
                    i++;
                }
                if (options.NewPatients && options.IncludeNewPatDetail)
                {
                    if (i > 0)
                    {
                        tempStr += ", ";
                    }
                    tempStr += "New Patients";
                    i++;
                }
                if (options.Scheduling && options.IncludeSchedulingDentDetail)
                {
                    if (i > 0)
                    {
                        tempStr += ", ";
                    }
                    tempStr += "Scheduling";
                    i++;
                }
            }

            return tempStr;
        }
        /// <summary>
        /// Hygienist counterpart of GetDentistDetail, checking only Production and Scheduling, each
        /// paired with its hygienist detail flag. The result is empty when DailyHuddleSummary is
        /// off.
        /// </summary>
        private string GetHygienistDetail()
        {
            string tempStr = string.Empty;
            int i = 0;
            HuddleOptions options = m_databaseData.m_filterOptions;

            if (options.DailyHuddleSummary)
            {
                if (options.Production && options.IncludeProcHygDetail)
                {
                    if (i > 0)
                    {
                        tempStr += ", ";
                    }
                    tempStr += "Production";
                    i++;
                }
                if (options.Scheduling && options.IncludeSchedulingHygDetail)
                {
                    if (i > 0)
                    {
                        tempStr += ", ";
                    }
                    tempStr += "Scheduling";
                    i++;
                }
            }

            return tempStr;
        }
        /// <summary>
        /// Lists the summary sections that are turned on, in the fixed order Appointment Note,
        /// Production, Collections, Case Acceptance, New Patients, Scheduling. Appointment Note
        /// needs no separator check because it can only come first. The result is an empty string
        /// when DailyHuddleSummary is off, even if the section flags are set.
        /// </summary>
        private string GetHuddleSummarySections()
        {
            string tempStr = string.Empty;
            int i = 0;
            HuddleOptions options = m_databaseData.m_filterOptions;

            if (options.DailyHuddleSummary)
            {
                if (options.AppointmentNote)
                {
                    tempStr += "Appointment Note";
                    i++;
                }
                if (options.Production)
                {
                    if (i > 0)
                    {
                        tempStr += ", ";
                    }
                    tempStr += "Production";
                    i++;
                }
                if (options.Collections)
                {
                    if (i > 0)
                    {
                        tempStr += ", ";
                    }
                    tempStr += "Collections";
                    i++;
                }
                if (options.CaseAcceptance)
                {
                    if (i > 0)
                    {
                        tempStr += ", ";
                    }
                    tempStr += "Case Acceptance";
                    i++;
                }
                if (options.NewPatients)
                {
                    if (i > 0)
                    {
                        tempStr += ", ";
                    }
                    tempStr += "New Patients";
                    i++;
                }
                if (options.Scheduling)
                {
                    if (i > 0)
                    {
                        tempStr += ", ";
                    }
                    tempStr += "Scheduling";
                    i++;
                }
            }

            return tempStr;
        }
        /// <summary>
        /// The patient list text comes straight from the filter options; no formatting is added
        /// here.
        /// </summary>
        private string GetPatListSections()
        {
            return m_databaseData.m_filterOptions.GetAllSortOrderStrings();
        }
        /// <summary>
        /// Names the chosen top-level report sections, comma-joined in a fixed order. Daily Huddle
        /// Summary needs no separator because it always comes first, and with every flag off the
        /// result is empty.
        /// </summary>
        private string GetReportSections()
        {
            string tempStr = string.Empty;
            int i = 0;
            HuddleOptions options = m_databaseData.m_filterOptions;

            if (options.DailyHuddleSummary)
            {
                tempStr += "Daily Huddle Summary";
                i++;
            }
            if (options.ScheduledPatientSummary)
            {
                if (i > 0)
                {
                    tempStr += ", ";
                }
                tempStr += "Scheduled Patients Summary";
                i++;
            }
            if (options.ScheduledPatientsList)
            {
                if (i > 0)
                {
                    tempStr += ", ";
                }
                tempStr += "Scheduled Patients List";
                i++;
            }
            if (options.IncludePatientPhoneList)
            {
                if (i > 0)
                {
                    tempStr += ", ";
                }
                tempStr += "Scheduled Patients Phone List";
                i++;
            }

            return tempStr;
        }
        #endregion
    }
}

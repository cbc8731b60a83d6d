/*
 * Turns the provider figures held by a DatabaseData instance into three linked DataTables for the
 * provider-detail part of a daily huddle report, and supplies the Crystal Reports document and
 * cache component that render it. The formatter's constructor does the whole fill at once: for
 * each detail kind turned on in the filter options it adds one MainSection row, then one
 * ProviderGroup row per matching provider, then that provider's RowInformation metric rows. The
 * rows are tied together only by the shared section and group ID counters, so each group must be
 * written before its metric rows. ProviderDetailRpt exposes the embedded report layout and its
 * sections by position, and CachedProviderDetailRpt creates new instances of it for viewer
 * caching.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using Rallato.ReportBase;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.ReportSource;
using CrystalDecisions.Shared;

namespace RptDailyHuddle
{
    /// <summary>
    /// All of the work happens during construction. Once the object is built, the filled tables can
    /// be reached through the public m_DataSet field and the three table fields below.
    /// </summary>
    public class ProviderDetailFormatter
    {
        /// <summary>
        /// Typed dataset that receives every row. The three table fields below are set from it in
        /// FillDataSet, not where they are declared, so they stay null until that call runs.
        /// </summary>
        public ProviderDetailDataSet m_DataSet;

        public DataTable m_MainSectionDataTable;
        public DataTable m_ProviderGroupDataTable;
        public DataTable m_RowInformationDataTable;

        /// <summary>
        /// Running section counter. Each Fill method increments it before use, so with the
        /// constructor's start value of 1 the first section written gets ID 2, the next one 3, and
        /// so on.
        /// </summary>
        public int m_sectionID;
        /// <summary>
        /// Running group counter shared by all sections and only ever incremented, so group IDs
        /// stay unique across the whole dataset. It is bumped once per provider before that
        /// provider's group row, which makes 101 the first group ID.
        /// </summary>
        public int m_groupID;

        /// <summary>
        /// Source of the filter options, the provider collection and the Round helper used for the
        /// new-patient percentages. It is set once in the constructor.
        /// </summary>
        DatabaseData m_databaseData;

        /// <summary>
        /// Indexed by the integer value of SectionType, the same way as m_sectionTitles, with entry
        /// 0 left empty. Both arrays must keep their slots lined up with the enum's values, so a
        /// new section type needs a new entry in each.
        /// </summary>
        string[] m_sectionNames = { "", "Provider Detail for Dentists", "Provider Detail for Dentists",
            "Provider Detail for Dentists", "Provider Detail for Hygienists", "Provider Detail for Hygienists"};

        /// <summary>
        /// The {0} in each title is replaced with the huddle date string in FillProviderSection.
        /// </summary>
        string[] m_sectionTitles = { "", "PRODUCTION as of TODAY ({0})", "NEW PATIENTS as of TODAY ({0})",
            "SCHEDULING as of TODAY ({0})", "PRODUCTION as of TODAY ({0})", "SCHEDULING as of TODAY ({0})" };

        public ProviderDetailFormatter(DatabaseData dbData)
        {
            m_databaseData = dbData;
            m_DataSet = new ProviderDetailDataSet();

            // Both counters must be set before FillDataSet runs, because every section and group
            // ID comes from pre-incrementing them.
            m_sectionID = 1;
            m_groupID = 100;

            // Filling happens inside the constructor, so dbData must already hold its filter
            // options and provider collection. A null dbData fails with a NullReferenceException
            // at the first filter check.
            FillDataSet();
        }

        void FillDataSet()
        {
            // The tables are looked up by name. If a name is missing from the dataset, the lookup
            // returns null and the first NewRow call on that table throws.
            m_MainSectionDataTable = m_DataSet.Tables["MainSection"];
            m_ProviderGroupDataTable = m_DataSet.Tables["ProviderGroup"];
            m_RowInformationDataTable = m_DataSet.Tables["RowInformation"];

            // The five checks run in a fixed order, and that order fixes both the section order
            // and the ID sequence. With every option on, dentist production gets section 2, new
            // patients 3, dentist scheduling 4, hygienist production 5 and hygienist scheduling 6.
            // A section that is switched off uses no ID, so the IDs stay consecutive.
            if (m_databaseData.m_filterOptions.IncludeProcDentDetail)
            {
                FillDentistProduction();
            }

            if (m_databaseData.m_filterOptions.IncludeNewPatDetail)
            {
                FillDentistNewPatients();
            }

            if (m_databaseData.m_filterOptions.IncludeSchedulingDentDetail)
            {
                FillDentistScheduling();
            }

            if (m_databaseData.m_filterOptions.IncludeProcHygDetail)
            {
                FillHygienistProduction();
            }

            if (m_databaseData.m_filterOptions.IncludeSchedulingHygDetail)
            {
                FillHygienistScheduling();
            }
        }

        /// <summary>
        /// Writes the single header row for a section: its name, ID and type, plus the two-line
        /// column captions. The second caption line reads "Seen" for new patients, "Completed" for
        /// either production type, and a single space for the scheduling types.
        /// </summary>
        void FillProviderSection(int sectionID, SectionType sectionType)
        {
            DataRow dr = m_MainSectionDataTable.NewRow();
            dr["SectionName"] = m_sectionNames[(int)sectionType];
            dr["SectionID"] = sectionID;
            dr["SectionType"] = (int)sectionType;
            // For example, a production section gets the title "PRODUCTION as of TODAY (…)", with
            // the string from Utilities.GetDateString for the huddle date inside the parentheses.
            dr["ProviderDetailTitle"] = string.Format(m_sectionTitles[(int)sectionType],
                Utilities.GetDateString(m_databaseData.m_filterOptions.HuddleDate));
            dr["PriorDayTitle"] = "Prior Day";

            if (sectionType == SectionType.DentistNewPatients)
            {
                dr["PriorDayTitle2"] = "Seen";
            }
            else if ((sectionType == SectionType.DentistProduction) ||
                (sectionType == SectionType.HygienistProduction))
            {
                dr["PriorDayTitle2"] = "Completed";
            }
            else
            {
                dr["PriorDayTitle2"] = " ";
            }

            dr["TodayTitle"] = "Today";
            dr["TodayTitle2"] = "Scheduled";
            dr["MTDTitle"] = "MTD";

            if (sectionType == SectionType.DentistNewPatients)
            {
                dr["MTDTitle2"] = "Seen";
            }
            else if ((sectionType == SectionType.DentistProduction) ||
                (sectionType == SectionType.HygienistProduction))
            {
                dr["MTDTitle2"] = "Completed";
            }
            else
            {
                dr["MTDTitle2"] = " ";
            }

            dr["ScheduledTitle"] = "Rem Month";
            dr["ScheduledTitle2"] = "Scheduled";
            dr["TotalTitle"] = "Total";
            dr["TotalTitle2"] = " ";

            // New-patient sections carry percentages in the goal column, so that column's caption
            // becomes "%" instead of "MTD Goal".
            if (sectionType == SectionType.DentistNewPatients)
            {
                dr["GoalTitle"] = "%";
            }
            else
            {
                dr["GoalTitle"] = "MTD Goal";
            }

            dr["GoalTitle2"] = " ";
            dr["PercentTitle"] = "%";
            dr["ReportDate"] = "Today is: " + Utilities.GetDateString(m_databaseData.m_filterOptions.HuddleDate);
            m_MainSectionDataTable.Rows.Add(dr);
        }

        /// <summary>
        /// Adds the header row for one provider within a section. SectionID links the group to its
        /// MainSection row, and GroupID links the RowInformation rows written next to this group.
        /// </summary>
        void FillProviderGroup(string providerID, string providerName,
            int sectionID, int groupID, SectionType sectionType)
        {
            DataRow dr = m_ProviderGroupDataTable.NewRow();
            // Joins the ID and name with " - ", the same form GetProviderTitleAndName builds. For
            // example, ID "D1" and name "N" give "D1 - N".
            dr["ProviderName"] = providerID + " - " + providerName;
            dr["SectionID"] = sectionID;
            dr["GroupID"] = groupID;
            dr["SectionType"] = (int)sectionType;
            m_ProviderGroupDataTable.Rows.Add(dr);
        }

        /// <summary>
        /// Appends one metric row whose values are all pre-formatted strings, so the layout prints
        /// them exactly as given. The row stores GroupID and SectionType but no SectionID, so it
        /// reaches its section only through its group.
        /// </summary>
        void FillRowInformation(string rowName, int groupID, SectionType sectionType,
            string priorDay, string today, string mtd, string scheduled,
            string total, string goal, string percent)
        {
            DataRow dr = m_RowInformationDataTable.NewRow();
            dr["RowName"] = rowName;
            dr["GroupID"] = groupID;
            dr["SectionType"] = (int)sectionType;
            dr["PriorDay"] = priorDay;
            dr["Today"] = today;
            dr["MTD"] = mtd;
            dr["Scheduled"] = scheduled;
            dr["Total"] = total;
            dr["Goal"] = goal;
            dr["Percent"] = percent;
            m_RowInformationDataTable.Rows.Add(dr);
        }

        /// <summary>
        /// Adds the dentist production section, then one group with a single production row for
        /// each dentist, in collection order. The group counter is bumped before FillProviderGroup
        /// because AddProviderProductionRow reads m_groupID directly instead of taking it as a
        /// parameter.
        /// </summary>
        void FillDentistProduction()
        {
            m_sectionID++;
            const SectionType sectionType = SectionType.DentistProduction;
            FillProviderSection(m_sectionID, sectionType);

            foreach (ProviderData provider in m_databaseData.m_allProviders.m_providerCollection)
            {
                if (provider.ProviderIsDentist)
                {
                    this.m_groupID++;
                    FillProviderGroup(provider.ProviderId, provider.ProviderName,
                        m_sectionID, m_groupID, sectionType);
                    AddProviderProductionRow(provider, sectionType);
                }
            }
        }

        /// <summary>
        /// Same pattern as dentist production, except each dentist group gets the five new-patient
        /// rows.
        /// </summary>
        void FillDentistNewPatients()
        {
            m_sectionID++;
            const SectionType sectionType = SectionType.DentistNewPatients;
            FillProviderSection(m_sectionID, sectionType);

            foreach (ProviderData provider in m_databaseData.m_allProviders.m_providerCollection)
            {
                if (provider.ProviderIsDentist)
                {
                    this.m_groupID++;
                    FillProviderGroup(provider.ProviderId, provider.ProviderName,
                        m_sectionID, m_groupID, sectionType);
                    AddProviderNewPatientsRow(provider, sectionType);
                }
            }
        }

        /// <summary>
        /// Same pattern again, with each dentist group getting the five scheduling rows.
        /// </summary>
        void FillDentistScheduling()
        {
            m_sectionID++;
            const SectionType sectionType = SectionType.DentistScheduling;
            FillProviderSection(m_sectionID, sectionType);

            foreach (ProviderData provider in m_databaseData.m_allProviders.m_providerCollection)
            {
                if (provider.ProviderIsDentist)
                {
                    this.m_groupID++;
                    FillProviderGroup(provider.ProviderId, provider.ProviderName,
                        m_sectionID, m_groupID, sectionType);
                    AddProviderSchedulingRow(provider, sectionType);
                }
            }
        }

        /// <summary>
        /// Picks the providers whose dentist flag is false, so here every non-dentist provider
        /// counts as a hygienist.
        /// </summary>
        void FillHygienistProduction()
        {
            m_sectionID++;
            const SectionType sectionType = SectionType.HygienistProduction;
            FillProviderSection(m_sectionID, sectionType);

            foreach (ProviderData provider in m_databaseData.m_allProviders.m_providerCollection)
            {
                if (!provider.ProviderIsDentist)
                {
                    this.m_groupID++;
                    FillProviderGroup(provider.ProviderId, provider.ProviderName,
                        m_sectionID, m_groupID, sectionType);
                    AddProviderProductionRow(provider, sectionType);
                }
            }
        }

        /// <summary>
        /// Matches FillDentistScheduling except for the inverted dentist test and the hygienist
        /// section type.
        /// </summary>
        void FillHygienistScheduling()
        {
            m_sectionID++;
            const SectionType sectionType = SectionType.HygienistScheduling;
            FillProviderSection(m_sectionID, sectionType);

            foreach (ProviderData provider in m_databaseData.m_allProviders.m_providerCollection)
            {
                if (!provider.ProviderIsDentist)
                {
                    this.m_groupID++;
                    FillProviderGroup(provider.ProviderId, provider.ProviderName,
                        m_sectionID, m_groupID, sectionType);
                    AddProviderSchedulingRow(provider, sectionType);
                }
            }
        }

        /// <summary>
        /// Returns an empty string for a null provider; otherwise it returns the "ID - name" form.
        /// </summary>
        string GetProviderTitleAndName(ProviderData provider)
        {
            string title = string.Empty;

            if (provider != null)
            {
                title = string.Format("{0} - {1}", provider.ProviderId, provider.ProviderName);
            }

            return title;
        }

        /// <summary>
        /// Builds one row from the provider's production money figures. If provider is null, the
        /// row name is empty and the preset literal strings are written unchanged. Percent stays
        /// empty in both cases.
        /// </summary>
        void AddProviderProductionRow(ProviderData provider, SectionType sectionType)
        {
            string rowName = GetProviderTitleAndName(provider);
            string priorDay = "1,234.01";
            string today = "1,234.02";
            string mtd = "1,234.03";
            string scheduled = "1,234.04";
            string total = "1,234.05";
            string goal = "1,234.06";
            string percent = String.Empty;

            if (provider != null)
            {
                priorDay = Utilities.GetMoneyString(provider.m_prevDayProviderProduction, true);
                today = Utilities.GetMoneyString(provider.m_todaysApptProviderProduction, true);
                mtd = Utilities.GetMoneyString(provider.m_MTD_ProviderProduction, true);
                scheduled = Utilities.GetMoneyString(provider.m_scheduledApptProviderProduction, true);
                total = Utilities.GetMoneyString(provider.TotalProviderProduction, true);
                goal = Utilities.GetMoneyString(provider.GoalRecAmount, true);
            }

            // m_groupID still holds the value set by the calling loop, so this row lands in the
            // group that was just added.
            FillRowInformation(rowName, m_groupID, sectionType,
                priorDay, today, mtd, scheduled, total, goal, percent);
        }

        /// <summary>
        /// Writes five rows for the current group in a fixed order: patients seen, broken
        /// appointments not re-scheduled, unfilled hours, unscheduled appointments, and future ASAP
        /// appointments. There is no null check here, so provider must not be null. The same local
        /// strings are reused from one row to the next, which is why each block resets every column
        /// it does not fill.
        /// </summary>
        void AddProviderSchedulingRow(ProviderData provider, SectionType sectionType)
        {
            string rowName = string.Empty;
            string priorDay = string.Empty;
            string today = string.Empty;
            string mtd = string.Empty;
            string scheduled = string.Empty;
            string total = string.Empty;
            string goal = string.Empty;
            string percent = String.Empty;

            //-----------------------------------------------------
            rowName = "# of Patients Seen/Scheduled";
            // The counts use plain ToString, while the unfilled-hours row below goes through
            // Utilities.GetMoneyString.
            priorDay = provider.prevDayProviderPatientsSeen.ToString();
            today = provider.todayProviderPatientsSeen.ToString();
            mtd = provider.MTD_providerPatientsSeen.ToString();
            scheduled = provider.scheduledProviderPatientsSeen.ToString();
            total = provider.TotalProviderPatientsSeen.ToString();
            goal = string.Empty;
            percent = string.Empty;
            FillRowInformation(rowName, m_groupID, sectionType,
                priorDay, today, mtd, scheduled, total, goal, percent);

            //-----------------------------------------------------
            rowName = "# of Broken Appts not re-scheduled";
            priorDay = provider.prevDayProviderBrokenAppointments.ToString();
            today = provider.todayProviderBrokenAppointments.ToString();
            mtd = provider.MTD_ProviderBrokenAppointments.ToString();
            scheduled = provider.scheduledProviderBrokenAppointments.ToString();
            total = provider.totalProviderBrokenAppointments.ToString();
            goal = string.Empty;
            percent = string.Empty;
            FillRowInformation(rowName, m_groupID, sectionType,
                priorDay, today, mtd, scheduled, total, goal, percent);

            //-----------------------------------------------------
            rowName = "Unfilled Hours";
            // Unfilled hours use the same GetMoneyString helper as the production figures, called
            // here with one argument.
            priorDay = Utilities.GetMoneyString(provider.prevDayProviderUnfilledHours);
            today = Utilities.GetMoneyString(provider.todayProviderUnfilledHours);
            mtd = Utilities.GetMoneyString(provider.MTD_providerUnfilledHours);
            scheduled = Utilities.GetMoneyString(provider.scheduledProviderUnfilledHours);
            total = Utilities.GetMoneyString(provider.totalProviderUnfilledHours);
            goal = string.Empty;
            percent = string.Empty;
            FillRowInformation(rowName, m_groupID, sectionType,
                priorDay, today, mtd, scheduled, total, goal, percent);

            //-----------------------------------------------------
            rowName = "# of Unscheduled Appointments";
            // Only Total gets a value in this row. The period columns have to be cleared because
            // they still hold the unfilled-hours strings from the block above.
            priorDay = string.Empty;
            today = string.Empty;
            mtd = string.Empty;
            scheduled = string.Empty;
            total = provider.NumUnschedAppointments.ToString();
            goal = string.Empty;
            percent = string.Empty;
            FillRowInformation(rowName, m_groupID, sectionType,
                priorDay, today, mtd, scheduled, total, goal, percent);

            //-----------------------------------------------------
            rowName = "# of Future ASAP Appointments";
            priorDay = string.Empty;
            today = string.Empty;
            mtd = string.Empty;
            scheduled = string.Empty;
            // As in the previous row, only Total is filled; the other columns are cleared again.
            total = provider.NumASAP_Appointments.ToString();
            goal = string.Empty;
            percent = string.Empty;
            FillRowInformation(rowName, m_groupID, sectionType,
                priorDay, today, mtd, scheduled, total, goal, percent);
        }

        /// <summary>
        /// Writes five rows for the current group: all new patients, then those referred by a
        /// patient, by a doctor or person, by marketing, and by all sources. The Percent column
        /// stays empty on every row.
        /// </summary>
        void AddProviderNewPatientsRow(ProviderData provider, SectionType sectionType)
        {
            // The percentage goes in the goal column, which is titled "%" for new patients.
            string rowName = string.Empty;
            string priorDay = string.Empty;
            string today = string.Empty;
            string mtd = string.Empty;
            string scheduled = string.Empty;
            string total = string.Empty;
            string goal = string.Empty;
            string percent = String.Empty;

            //-----------------------------------------------------
            rowName = "# of New Patients Seen/Scheduled";
            priorDay = provider.prevDayProviderNewPatients.ToString();
            today = provider.todayProviderNewPatients.ToString();
            mtd = provider.MTD_providerNewPatients.ToString();
            scheduled = provider.scheduledProviderNewPatients.ToString();
            total = provider.TotalProviderNewPatients.ToString();
            // The first row's percentage is taken straight from ToString. The referral rows below
            // pass theirs through m_databaseData.Round with 0 before "%" is appended.
            goal = provider.PercentTotalProviderNewPatients.ToString() + "%";
            FillRowInformation(rowName, m_groupID, sectionType,
                priorDay, today, mtd, scheduled, total, goal, percent);

            //-----------------------------------------------------
            rowName = "# of New Patients Referred BY Patient";
            priorDay = provider.prevDayProviderNewPatientsReferredBYPatient.ToString();
            today = provider.todayProviderNewPatientsReferredBYPatient.ToString();
            mtd = provider.MTD_providerNewPatientsReferredBYPatient.ToString();
            scheduled = provider.scheduledProviderNewPatientsReferredBYPatient.ToString();
            total = provider.TotalProviderNewPatientsReferredBYPatient.ToString();
            goal = m_databaseData.Round(provider.PercentProviderNewPatientsReferredBYPatient, 0) + "%";
            FillRowInformation(rowName, m_groupID, sectionType,
                priorDay, today, mtd, scheduled, total, goal, percent);

            //-----------------------------------------------------
            rowName = "# of New Patients Referred BY Doctor/Person";
            priorDay = provider.prevDayProviderNewPatientsReferredBYDrPerson.ToString();
            today = provider.todayProviderNewPatientsReferredBYDrPerson.ToString();
            mtd = provider.MTD_providerNewPatientsReferredBYDrPerson.ToString();
            scheduled = provider.scheduledProviderNewPatientsReferredBYDrPerson.ToString();
            total = provider.TotalProviderNewPatientsReferredBYDrPerson.ToString();
            goal = m_databaseData.Round(provider.PercentProviderNewPatientsReferredBYDrPerson, 0) + "%";
            FillRowInformation(rowName, m_groupID, sectionType,
                priorDay, today, mtd, scheduled, total, goal, percent);

            //-----------------------------------------------------
            rowName = "# of New Patients Referred BY Marketing";
            priorDay = provider.prevDayProviderNewPatientsReferredBYMarketing.ToString();
            today = provider.todayProviderNewPatientsReferredBYMarketing.ToString();
            mtd = provider.MTD_providerNewPatientsReferredBYMarketing.ToString();
            scheduled = provider.scheduledProviderNewPatientsReferredBYMarketing.ToString();
            total = provider.TotalProviderNewPatientsReferredBYMarketing.ToString();
            goal = m_databaseData.Round(provider.PercentProviderNewPatientsReferredBYMarketing, 0) + "%";
            FillRowInformation(rowName, m_groupID, sectionType,
                priorDay, today, mtd, scheduled, total, goal, percent);

            //-----------------------------------------------------
            rowName = "# of New Patients Referred BY all";
            priorDay = provider.prevDayProviderNewPatientsReferredBYAll.ToString();
            today = provider.todayProviderNewPatientsReferredBYAll.ToString();
            mtd = provider.MTD_providerNewPatientsReferredBYAll.ToString();
            scheduled = provider.scheduledProviderNewPatientsReferredBYAll.ToString();
            total = provider.TotalProviderNewPatientsReferredBYAll.ToString();
            goal = m_databaseData.Round(provider.PercentProviderNewPatientsReferredBYAll, 0) + "%";
            FillRowInformation(rowName, m_groupID, sectionType,
                priorDay, today, mtd, scheduled, total, goal, percent);
        }
    }

    //-------------------------------------------------------------------------
    public class ProviderDetailRpt : ReportClass
    {
        public ProviderDetailRpt()
        {
        }

        /// <summary>
        /// Names the embedded report layout. The setter discards any value, so the resource cannot
        /// be changed.
        /// </summary>
        public override string ResourceName
        {
            get {return "ProviderDetailRpt.rpt";}
            set {}
        }

        public override bool NewGenerator
        {
            get {return true;}
            set {}
        }

        /// <summary>
        /// Namespace-qualified name of the same .rpt file. It has to match the manifest name of the
        /// embedded resource.
        /// </summary>
        public override string FullResourceName
        {
            get { return "RptDailyHuddle.ProviderDetailRpt.rpt"; }
            set {}
        }

        #region Section Controls
        /// <summary>
        /// Each of these properties returns a section by its position in ReportDefinition.Sections,
        /// not by name, so the indexes must follow the section order of the .rpt layout. The
        /// attributes hide the properties from the property grid and from designer-generated code.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section1
        {
            get
            {
                return this.ReportDefinition.Sections[0];
            }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section2
        {
            get
            {
                return this.ReportDefinition.Sections[1];
            }
        }
        /// <summary>
        /// The group header numbers run out of sequence, because the mapping is by index. The
        /// number in a property name says nothing about its position.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection5
        {
            get
            {
                return this.ReportDefinition.Sections[2];
            }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection8
        {
            get
            {
                return this.ReportDefinition.Sections[3];
            }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection1
        {
            get
            {
                return this.ReportDefinition.Sections[4];
            }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection3
        {
            get
            {
                return this.ReportDefinition.Sections[5];
            }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection4
        {
            get
            {
                return this.ReportDefinition.Sections[6];
            }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection6
        {
            get
            {
                return this.ReportDefinition.Sections[7];
            }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection2
        {
            get
            {
                return this.ReportDefinition.Sections[8];
            }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection7
        {
            get
            {
                return this.ReportDefinition.Sections[9];
            }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section3
        {
            get
            {
                return this.ReportDefinition.Sections[10];
            }
        }
        /// <summary>
        /// The detail section sits at index 11, after the ten header sections and before the group
        /// footers.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section DetailSection2
        {
            get
            {
                return this.ReportDefinition.Sections[11];
            }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection2
        {
            get
            {
                return this.ReportDefinition.Sections[12];
            }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection1
        {
            get
            {
                return this.ReportDefinition.Sections[13];
            }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection3
        {
            get
            {
                return this.ReportDefinition.Sections[14];
            }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section4
        {
            get
            {
                return this.ReportDefinition.Sections[15];
            }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section5
        {
            get
            {
                return this.ReportDefinition.Sections[16];
            }
        }
        #endregion
    }

    //-------------------------------------------------------------------------
    [ToolboxBitmap(typeof(ExportOptions), "report.bmp")]
    public class CachedProviderDetailRpt : Component, ICachedReport
    {
        public CachedProviderDetailRpt()
        {
        }

        /// <summary>
        /// Reports this report as cacheable. The setters on this and the next two properties
        /// discard any value assigned to them.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IsCacheable
        {
            get { return true; }
            set {}
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool ShareDBLogonInfo
        {
            get { return false; }
            set {}
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual TimeSpan CacheTimeOut
        {
            // The timeout comes from the library's default constant, not from a value specific to
            // this report.
            get { return CachedReportConstants.DEFAULT_TIMEOUT; }
            set {}
        }

        /// <summary>
        /// Creates a new ProviderDetailRpt on every call and gives it this component's Site, so the
        /// report shares the component's container context.
        /// </summary>
        public virtual ReportDocument CreateReport()
        {
            ReportDocument rpt = new ProviderDetailRpt();
            rpt.Site = Site;
            return rpt;
        }

        public virtual string GetCustomizedCacheKey(RequestContext request)
        {
            // The default key is null, which allows CrystalReportViewer to
            // automatically choose between using the ID and Timestamp pair or
            // the ReportDocument.SaveSnapshot() value as the cache key
            string key = null;

            return key;
        }
    }

    //-------------------------------------------------------------------------
}

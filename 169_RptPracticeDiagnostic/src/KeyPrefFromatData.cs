/*
 * Fills a KeyPrefDetailDataSet with the provider-detail part of a report. It adds section header
 * rows, one group row per provider in each section, and the metric rows under each group.
 * FormatData binds the set's MainSection, ProviderGroup and RowInformation tables, then adds the
 * dentist sections (IDs 0 to 2) and the hygienist sections (IDs 4 and 5), each only when both its
 * detail option and its category option in m_databaseData's filter options are on. Providers are
 * split by ProviderIsDentist, and a running GroupID carries through the sections of one kind,
 * which joins each RowInformation row to its group. Figures are read from m_allProviders and are
 * only formatted or rounded here.
 */
using System;
using System.Data;
using System.Linq;
using Rallato.ReportBase;
using Rallato.Shared.Nondb;

namespace RptPracticeDiagnostic
{
	/// <summary>
	/// Exposes the dataset and its three table references as public fields, so a caller reads the
	/// filled tables directly from the instance once FormatData has run.
	/// </summary>
	class KeyPrefFromatData
	{
		/// <summary>
		/// Created empty in the constructor. FormatData appends rows to its tables, and ClearMemory
		/// sets it to null.
		/// </summary>
		public KeyPrefDetailDataSet m_DataSet;
		/// <summary>
		/// Gets one header row per included section. The row carries the section ID, the section
		/// type and the column titles built from the report dates.
		/// </summary>
		public DataTable m_MainSectionDataTable; 
		/// <summary>
		/// Gets one row per provider per section, plus a totals row at the start of each production
		/// section. Each row links a GroupID to a SectionID and a provider label.
		/// </summary>
		public DataTable m_ProviderGroupDataTable; 
		/// <summary>
		/// Metric rows. Each row points to its group only through GroupID and SectionType and has
		/// no SectionID, so GroupIDs must not repeat among the groups of one kind.
		/// </summary>
		public DataTable m_RowInformationDataTable;
		/// <summary>
		/// Starting GroupID for hygienist sections. Dentist groups count up from 0 and hygienist
		/// groups from this value.
		/// </summary>
		const int HygienistGroupID = 101;

		/// <summary>
		/// Source of per-provider figures and of the ProductionData totals. Providers are
		/// enumerated in collection order, which sets the order of the groups in every section.
		/// </summary>
		public AllProviders m_allProviders;
		/// <summary>
		/// Supplies the filter options that decide which sections appear, and the as-of,
		/// previous-month and next-month dates used in the titles.
		/// </summary>
		public DatabaseData m_databaseData;

		/// <summary>
		/// Only stores the two sources and creates an empty dataset. The table fields stay null
		/// until FormatData binds them.
		/// </summary>
		public KeyPrefFromatData(AllProviders allProviders, DatabaseData databaseData)
		{
			m_allProviders = allProviders;
			m_databaseData = databaseData;
			m_DataSet = new KeyPrefDetailDataSet();
		}

		/// <summary>
		/// Drops the references to both sources and to the dataset. A FormatData call after this
		/// throws on the null dataset or sources, so call this only once formatting is finished.
		/// </summary>
		public void ClearMemory()
		{
			m_allProviders = null;
			m_databaseData = null;
			m_DataSet = null;
		}
		/// <summary>
		/// Binds the three tables by name, then appends every included section. Nothing empties the
		/// tables first, so a second call appends a second copy of each section. If a table name is
		/// missing from the set, the indexer returns null and the first NewRow on it throws.
		/// </summary>
		public void FormatData()
		{
			m_MainSectionDataTable = m_DataSet.Tables["MainSection"];
			m_ProviderGroupDataTable = m_DataSet.Tables["ProviderGroup"];
			m_RowInformationDataTable = m_DataSet.Tables["RowInformation"];

			int sectionID = 0;
			// Dentist sections use IDs sectionID, +1 and +2, which gives 0, 1 and 2.
			AddDentistDetailSections(sectionID);
			sectionID = 4;
			// Hygienist sections use 4 and 5. The IDs are fixed whatever else is included, because
			// each method advances its ID even for a skipped section.
			AddHygienistDetailSections(sectionID);
		}

		/// <summary>
		/// Adds hygienist production at sectionID and hygienist schedule management at sectionID +
		/// 1. The GroupID returned by production seeds schedule management. With two hygienists,
		/// production uses 101 for totals and 102 and 103 for the providers, and schedule
		/// management continues at 104 and 105. With production off, schedule management starts at
		/// 101.
		/// </summary>
		private void AddHygienistDetailSections(int sectionID)
		{
			SectionType sectionType = SectionType.TwoMonthAndYTD;
			DataRow row;

			// Keeps HygienistGroupID when the production section is skipped, so the schedule
			// groups then start at 101.
			int groupID = HygienistGroupID;
			//PROD
			if (m_databaseData.m_filterOptions.IncludeProdHygDetail && m_databaseData.m_filterOptions.Production)
			{
				// Production header for a two-month-plus-YTD layout, so ExtraMonthTitle is left
				// empty.
				row = m_MainSectionDataTable.NewRow();
				row["SectionName"] = "Provider Detail for Hygienist";
				row["SectionID"] = sectionID;
				// Current and YTD titles both use the as-of date's month, prefixed MTD or YTD. The
				// previous-month title uses the first day of the previous month.
				row["CurMonthTitle"] = "MTD " + DateUtilities.DateToString(m_databaseData.m_asOfDate, "MMM yy");
				row["PrevMonthTitle"] = DateUtilities.DateToString(m_databaseData.m_firstDayOfPreviousMonth, "MMM yy"); ;
				row["ExtraMonthTitle"] = string.Empty;
				row["YTD_MonthTitle"] = "YTD " + DateUtilities.DateToString(m_databaseData.m_asOfDate, "MMM yy"); ;
				row["SectionType"] = (int)sectionType;
				row["ProviderDetailTitle"] = "PRODUCTION as of " + DateUtilities.DateToString(m_databaseData.m_asOfDate, "MM/dd/yyyy");
				row["ReportDate"] = DateUtilities.DateToString(DateTime.Today);
				m_MainSectionDataTable.Rows.Add(row);
				// AddHygienistProductionSection starts from HygienistGroupID on its own and needs
				// no group argument. Its return value is the next free GroupID.
				groupID = AddHygienistProductionSection(sectionID); //add the data for the provider "detail"
			}

			//Schedule
			sectionID++;
			// sectionID was advanced even when production was skipped, so schedule management
			// keeps ID sectionID + 1 in every case.
			if (m_databaseData.m_filterOptions.Include_SM_HygientistDetail && m_databaseData.m_filterOptions.ScheduleManagement)
			{
				// Three-month header. ExtraMonthTitle names the month of the first day of next
				// month, which matches the Next_ figures that AddScheduleManagementRows writes
				// into ExtraMonth.
				row = m_MainSectionDataTable.NewRow();
				row["SectionName"] = "Provider Detail for Hygienist";
				row["SectionID"] = sectionID;
				row["CurMonthTitle"] = "MTD " + DateUtilities.DateToString(m_databaseData.m_asOfDate, "MMM yy");
				row["PrevMonthTitle"] = DateUtilities.DateToString(m_databaseData.m_firstDayOfPreviousMonth, "MMM yy");
				row["ExtraMonthTitle"] = DateUtilities.DateToString(m_databaseData.m_firstDayOfNextMonth, "MMM yy");
				row["YTD_MonthTitle"] = "YTD " + DateUtilities.DateToString(m_databaseData.m_asOfDate, "MMM yy"); ;
				row["SectionType"] = (int)SectionType.ThreeMonthAndYTD;
				row["ProviderDetailTitle"] = "SCHEDULE MANAGEMENT as of " + DateUtilities.DateToString(m_databaseData.m_asOfDate, "MM/dd/yyyy");
				row["ReportDate"] = DateUtilities.DateToString(DateTime.Today);
				m_MainSectionDataTable.Rows.Add(row);
				// Continues numbering after the last hygienist production group, so the schedule
				// groups never reuse a production group's ID.
				groupID = AddHygienistScheduleManagementSection(sectionID, groupID); //add the data for the provider "detail"
			}
		}

		/// <summary>
		/// Adds dentist production at sectionID, new patient analysis at sectionID + 1 and schedule
		/// management at sectionID + 2. groupID chains through the three. With 3 dentists and all
		/// sections on, production uses 0 for totals and 1 to 3 for the dentists, new patient
		/// analysis uses 4 to 6, and schedule management uses 7 to 9.
		/// </summary>
		private void AddDentistDetailSections(int sectionID)
		{
			SectionType sectionType = SectionType.TwoMonthAndYTD;
			DataRow row;

			// Matters only if production is skipped: new patient analysis then starts its groups
			// at 1. When production runs, it numbers from 0 by itself.
			int groupID = 1;
			//PROD
			if (m_databaseData.m_filterOptions.IncludeProdDentDetail && m_databaseData.m_filterOptions.Production)
			{
				row = m_MainSectionDataTable.NewRow();
				row["SectionName"] = "Provider Detail for Dentists";
				row["SectionID"] = sectionID;
				row["CurMonthTitle"] = "MTD " + DateUtilities.DateToString(m_databaseData.m_asOfDate, "MMM yy");
				row["PrevMonthTitle"] = DateUtilities.DateToString(m_databaseData.m_firstDayOfPreviousMonth, "MMM yy"); ;
				row["ExtraMonthTitle"] = string.Empty;
				row["YTD_MonthTitle"] = "YTD " + DateUtilities.DateToString(m_databaseData.m_asOfDate, "MMM yy"); ;
				row["SectionType"] = (int)sectionType;
				row["ProviderDetailTitle"] = "PRODUCTION as of " + DateUtilities.DateToString(m_databaseData.m_asOfDate, "MM/dd/yyyy");
				row["ReportDate"] = DateUtilities.DateToString(DateTime.Today);
				m_MainSectionDataTable.Rows.Add(row);
				// Returns one past the last dentist group, for example 4 with three dentists, and
				// that value seeds the next section.
				groupID = AddDentistProductionSection(sectionID); //add the data for the provider "detail"
			}

			//NewPat
			sectionID++;
			// Reached with sectionID + 1 even when the production section was not added.
			if (m_databaseData.m_filterOptions.IncludePatAnalysisDetail && m_databaseData.m_filterOptions.NewPatAnalysis)
			{
				row = m_MainSectionDataTable.NewRow();
				row["SectionName"] = "Provider Detail for Dentists";
				row["SectionID"] = sectionID;
				row["CurMonthTitle"] = "MTD " + DateUtilities.DateToString(m_databaseData.m_asOfDate, "MMM yy");
				row["PrevMonthTitle"] = DateUtilities.DateToString(m_databaseData.m_firstDayOfPreviousMonth, "MMM yy");
				row["ExtraMonthTitle"] = string.Empty;
				row["YTD_MonthTitle"] = "YTD " + DateUtilities.DateToString(m_databaseData.m_asOfDate, "MMM yy"); ;
				row["SectionType"] = (int)sectionType;
				row["ProviderDetailTitle"] = "NEW PATIENT ANALYSIS as of " + DateUtilities.DateToString(m_databaseData.m_asOfDate, "MM/dd/yyyy");
				row["ReportDate"] = DateUtilities.DateToString(DateTime.Today);
				m_MainSectionDataTable.Rows.Add(row);
				// Starts at the group after the previous section's last one, which keeps every
				// GroupID distinct across the dentist sections.
				groupID = AddDentistNewPatAnalysisSection(sectionID, groupID); //add the data for the provider "detail"
			}

			//Schedule
			sectionID++;
			// Uses sectionID + 2 regardless of which earlier dentist sections were added.
			if (m_databaseData.m_filterOptions.Include_SM_DentistDetail && m_databaseData.m_filterOptions.ScheduleManagement)
			{
				row = m_MainSectionDataTable.NewRow();
				row["SectionName"] = "Provider Detail for Dentists";
				row["SectionID"] = sectionID;
				row["CurMonthTitle"] = "MTD " + DateUtilities.DateToString(m_databaseData.m_asOfDate, "MMM yy");
				row["PrevMonthTitle"] = DateUtilities.DateToString(m_databaseData.m_firstDayOfPreviousMonth, "MMM yy");
				row["ExtraMonthTitle"] = DateUtilities.DateToString(m_databaseData.m_firstDayOfNextMonth, "MMM yy");
				row["YTD_MonthTitle"] = "YTD " + DateUtilities.DateToString(m_databaseData.m_asOfDate, "MMM yy"); ;
				row["SectionType"] = (int)SectionType.ThreeMonthAndYTD;
				row["ProviderDetailTitle"] = "SCHEDULE MANAGEMENT as of " + DateUtilities.DateToString(m_databaseData.m_asOfDate, "MM/dd/yyyy");
				row["ReportDate"] = DateUtilities.DateToString(DateTime.Today);
				m_MainSectionDataTable.Rows.Add(row);
				groupID = AddDentistScheduleManagementSection(sectionID, groupID); //add the data for the provider "detail"
			}

		}
		/// <summary>
		/// Adds one group row per dentist, in collection order, each followed by its schedule rows.
		/// Groups are numbered upward from groupId, and the method returns the next unused number.
		/// With no dentists it adds nothing and returns groupId unchanged.
		/// </summary>
		private int AddDentistScheduleManagementSection(int sectionID, int groupId)
		{
			SectionType sectionType = SectionType.ThreeMonthAndYTD;
			DataRow row;
			int groupID = groupId;

			foreach (ProviderData providerData in m_allProviders.m_providerCollection)
			{
				if (providerData.ProviderIsDentist)
				{
					// The provider label is ProviderId, " - ", then ProviderName.
					row = m_ProviderGroupDataTable.NewRow();
					row["ProviderName"] = providerData.ProviderId + " - " + providerData.ProviderName;
					row["SectionID"] = sectionID;
					row["GroupID"] = groupID;
					row["SectionType"] = (int)sectionType;
					m_ProviderGroupDataTable.Rows.Add(row);
					// Adds the group row before its metric rows. Both carry the same groupID and
					// sectionType, which is what ties them together.
					AddScheduleManagementRows(providerData, groupID, sectionType);
					groupID++;
				}
			}
			return groupID;
		}

		/// <summary>
		/// Works like the dentist version but takes each provider whose ProviderIsDentist is false,
		/// so every provider lands in exactly one of the two schedule sections.
		/// </summary>
		private int AddHygienistScheduleManagementSection(int sectionID, int groupId)
		{
			SectionType sectionType = SectionType.ThreeMonthAndYTD;
			DataRow row;
			int groupID = groupId;

			foreach (ProviderData providerData in m_allProviders.m_providerCollection)
			{
				if (!providerData.ProviderIsDentist)
				{
					row = m_ProviderGroupDataTable.NewRow();
					row["ProviderName"] = providerData.ProviderId + " - " + providerData.ProviderName;
					row["SectionID"] = sectionID;
					row["GroupID"] = groupID;
					row["SectionType"] = (int)sectionType;
					m_ProviderGroupDataTable.Rows.Add(row);
					AddScheduleManagementRows(providerData, groupID, sectionType);
					groupID++;
				}
			}
			return groupID;
		}

		/// <summary>
		/// Dentist-only new patient analysis groups, numbered from groupId. Returns the next free
		/// number, or groupId itself when there are no dentists.
		/// </summary>
		private int AddDentistNewPatAnalysisSection(int sectionID, int groupId)
		{
			SectionType sectionType = SectionType.TwoMonthAndYTD;
			DataRow row;
			int groupID = groupId;

			foreach (ProviderData providerData in m_allProviders.m_providerCollection)
			{
				if (providerData.ProviderIsDentist)
				{
					row = m_ProviderGroupDataTable.NewRow();
					row["ProviderName"] = providerData.ProviderId + " - " + providerData.ProviderName;
					row["SectionID"] = sectionID;
					row["GroupID"] = groupID;
					row["SectionType"] = (int)sectionType;
					m_ProviderGroupDataTable.Rows.Add(row);
					AddNewPatAnalysisRows(providerData, groupID, sectionType);
					groupID++;
				}
			}
			return groupID;
		}

		/// <summary>
		/// Adds a totals group at HygienistGroupID with an empty provider name, then one group per
		/// hygienist from HygienistGroupID + 1. Returns one past the last group, for example 104
		/// with two hygienists. The totals group is added even when the collection has no
		/// hygienists.
		/// </summary>
		private int AddHygienistProductionSection(int sectionID)
		{
			SectionType sectionType = SectionType.TwoMonthAndYTD;
			DataRow row;
			int groupID = HygienistGroupID;

			row = m_ProviderGroupDataTable.NewRow();
			row["ProviderName"] = string.Empty;
			row["SectionID"] = sectionID;
			row["GroupID"] = groupID;
			row["SectionType"] = (int)sectionType;
			m_ProviderGroupDataTable.Rows.Add(row);
			// The totals rows take their GroupID straight from HygienistGroupID. They match the
			// group row above only because groupID holds that same constant at this point.
			AddHygienistProductionTotals(sectionType);
			groupID++;

			foreach (ProviderData providerData in m_allProviders.m_providerCollection)
			{
				if (!providerData.ProviderIsDentist)
				{
					row = m_ProviderGroupDataTable.NewRow();
					row["ProviderName"] = providerData.ProviderId + " - " + providerData.ProviderName;
					row["SectionID"] = sectionID;
					row["GroupID"] = groupID;
					row["SectionType"] = (int)sectionType;
					m_ProviderGroupDataTable.Rows.Add(row);
					AddProductionRows(providerData, groupID, sectionType);
					groupID++;
				}
			}
			return groupID;
		}

		/// <summary>
		/// Dentist counterpart to the hygienist production section: totals group 0 with an empty
		/// name, then dentists from 1. Returns the dentist count plus one.
		/// </summary>
		private int AddDentistProductionSection(int sectionID)
		{
			SectionType sectionType = SectionType.TwoMonthAndYTD;
			DataRow row;
			int groupID = 0;

			row = m_ProviderGroupDataTable.NewRow();
			row["ProviderName"] = string.Empty;
			row["SectionID"] = sectionID;
			row["GroupID"] = groupID;
			row["SectionType"] = (int)sectionType;
			m_ProviderGroupDataTable.Rows.Add(row);
			// AddDentistProductionTotals writes GroupID 0 as a literal, which equals groupID only
			// before the increment below.
			AddDentistProductionTotals(sectionType);
			groupID++;

			foreach (ProviderData providerData in m_allProviders.m_providerCollection)
			{
				if (providerData.ProviderIsDentist)
				{
					row = m_ProviderGroupDataTable.NewRow();
					row["ProviderName"] = providerData.ProviderId + " - " + providerData.ProviderName;
					row["SectionID"] = sectionID;
					row["GroupID"] = groupID;
					row["SectionType"] = (int)sectionType;
					m_ProviderGroupDataTable.Rows.Add(row);
					AddProductionRows(providerData, groupID, sectionType);
					groupID++;
				}
			}
			return groupID;
		}

		/// <summary>
		/// Turns a fraction into a whole percent, with halves rounded away from zero. For example,
		/// 0.125 becomes 12.5, rounds to 13 and shows as "13%"; -0.125 shows as "-13%"; 0 shows as
		/// "0%".
		/// </summary>
		private string GetS_Percent(decimal decimalValue)
		{
			return Decimal.Round(decimalValue * 100, 0, MidpointRounding.AwayFromZero).ToString() + "%";
		}
		/// <summary>
		/// Adds one totals row under the hygienist totals group, built from ProductionData. The
		/// percent fields are written with ToString as stored, with no multiplying by 100 or
		/// rounding, unlike the per-provider Production row.
		/// </summary>
		private void AddHygienistProductionTotals(SectionType sectionType)
		{
			DataRow row;
			row = m_RowInformationDataTable.NewRow();
			row["RowName"] = "Hygienist Production for all selected hygienist";
			row["GroupID"] = HygienistGroupID;
			row["SectionType"] = (int)sectionType;
			row["PreviousMonth"] = Rallato.ReportBase.Utilities.GetMoneyString(m_allProviders.ProductionData.MTD_prevTotalHygienistProduction, true);
			row["PrevMonthPercent"] = m_allProviders.ProductionData.MTD_prevTotalHygienistProduction_percent.ToString() + "%"; ;
			row["CurrentMonth"] = Rallato.ReportBase.Utilities.GetMoneyString(m_allProviders.ProductionData.MTD_totalHygienistProduction, true);
			row["CurMonthPercent"] = m_allProviders.ProductionData.MTD_totalHygienistProduction_percent.ToString() + "%"; ;
			row["YTD_Month"] = Rallato.ReportBase.Utilities.GetMoneyString(m_allProviders.ProductionData.YTD_totalHygienistProduction, true);
			row["YTD_MonthPercent"] = m_allProviders.ProductionData.YTD_totalHygienistProduction_percent.ToString() + "%"; ;
			// In the two-month production and new patient rows, both ExtraMonth cells hold the
			// literal text "???".
			row["ExtraMonth"] = "???";
			row["ExtraMonthPercent"] = "???";

			m_RowInformationDataTable.Rows.Add(row);
		}

		/// <summary>
		/// Dentist totals row under group 0, built the same way as the hygienist totals row but
		/// from the dentist totals.
		/// </summary>
		private void AddDentistProductionTotals(SectionType sectionType)
		{
			DataRow row;
			row = m_RowInformationDataTable.NewRow();
			row["RowName"] = "Dentist Production for all selected dentists";
			row["GroupID"] = 0;
			row["SectionType"] = (int)sectionType;
			row["PreviousMonth"] = Rallato.ReportBase.Utilities.GetMoneyString(m_allProviders.ProductionData.MTD_prevTotalDentistProduction, true);
			row["PrevMonthPercent"] = m_allProviders.ProductionData.MTD_prevTotalDentistProduction_percent.ToString() + "%"; ;
			row["CurrentMonth"] = Rallato.ReportBase.Utilities.GetMoneyString(m_allProviders.ProductionData.MTD_totalDentistProduction, true);
			row["CurMonthPercent"] = m_allProviders.ProductionData.MTD_totalDentistProduction_percent.ToString() + "%"; ;
			row["YTD_Month"] = Rallato.ReportBase.Utilities.GetMoneyString(m_allProviders.ProductionData.YTD_totalDentistProduction, true);
			row["YTD_MonthPercent"] = m_allProviders.ProductionData.YTD_totalDentistProduction_percent.ToString() + "%"; ;
			row["ExtraMonth"] = "???";
			row["ExtraMonthPercent"] = "???";

			m_RowInformationDataTable.Rows.Add(row);
		}

		/// <summary>
		/// Writes five rows for one provider group. Their order here is their order in the table:
		/// production, days, average daily production, average hourly production and unfilled
		/// hours. Only the Production row fills its percent cells, via GetS_Percent; the other rows
		/// leave them empty.
		/// </summary>
		private void AddProductionRows(ProviderData providerData, int GroupID, SectionType sectionType)
		{
			string denominatorString = string.Empty;
			DataRow row;
			row = m_RowInformationDataTable.NewRow();
			row["RowName"] = "Production";
			row["GroupID"] = GroupID;
			row["SectionType"] = (int)sectionType;
			row["PreviousMonth"] = Rallato.ReportBase.Utilities.GetMoneyString(providerData.MTD_prevProviderProduction, true);
			// Each percent is scaled by GetS_Percent, so these fields are fractions. For example,
			// 0.25 shows as "25%".
			row["PrevMonthPercent"] = GetS_Percent(providerData.MTD_prevProviderProductionPercentOfMTD_prevTotalProviderProduction);
			row["CurrentMonth"] = Rallato.ReportBase.Utilities.GetMoneyString(providerData.MTD_providerProduction, true);
			row["CurMonthPercent"] = GetS_Percent(providerData.MTD_providerProductionPercentOfMTD_totalProviderProduction);
			row["YTD_Month"] = Rallato.ReportBase.Utilities.GetMoneyString(providerData.YTD_providerProduction, true);
			row["YTD_MonthPercent"] = GetS_Percent(providerData.YTD_providerProductionPercentOfYTD_totalProviderProduction);
			row["ExtraMonth"] = "???";
			row["ExtraMonthPercent"] = "???";
			m_RowInformationDataTable.Rows.Add(row);

			row = m_RowInformationDataTable.NewRow();
			row["RowName"] = "# of Days for Production";
			row["GroupID"] = GroupID;
			row["SectionType"] = (int)sectionType;
			// Day counts go through the same GetMoneyString call as the money amounts.
			row["PreviousMonth"] = Rallato.ReportBase.Utilities.GetMoneyString(providerData.MTD_prevProviderAvailableDays, true);
			row["PrevMonthPercent"] = string.Empty;
			row["CurrentMonth"] = Rallato.ReportBase.Utilities.GetMoneyString(providerData.MTD_providerAvailableDays, true);
			row["CurMonthPercent"] = string.Empty;
			row["YTD_Month"] = Rallato.ReportBase.Utilities.GetMoneyString(providerData.YTD_providerAvailableDays, true);
			row["YTD_MonthPercent"] = string.Empty;
			row["ExtraMonth"] = "???";
			row["ExtraMonthPercent"] = "???";
			m_RowInformationDataTable.Rows.Add(row);

			row = m_RowInformationDataTable.NewRow();
			row["RowName"] = "Average Daily Production";
			row["GroupID"] = GroupID;
			row["SectionType"] = (int)sectionType;
			// GetDenominatorString returns an empty string for any input, so each average prints
			// as its money string alone.
			denominatorString = GetDenominatorString(providerData.MTD_prevProviderProduction);
			row["PreviousMonth"] = Rallato.ReportBase.Utilities.GetMoneyString(providerData.MTD_prevProviderAverageDailyProduction, true) + denominatorString;
			row["PrevMonthPercent"] = string.Empty;
			denominatorString = GetDenominatorString(providerData.MTD_providerProduction);
			row["CurrentMonth"] = Rallato.ReportBase.Utilities.GetMoneyString(providerData.MTD_providerAverageDailyProduction, true) + denominatorString;
			row["CurMonthPercent"] = string.Empty;
			denominatorString = GetDenominatorString(providerData.YTD_providerProduction);
			row["YTD_Month"] = Rallato.ReportBase.Utilities.GetMoneyString(providerData.YTD_providerAverageDailyProduction, true) + denominatorString;
			row["YTD_MonthPercent"] = string.Empty;
			row["ExtraMonth"] = "???";
			row["ExtraMonthPercent"] = "???";
			m_RowInformationDataTable.Rows.Add(row);

			row = m_RowInformationDataTable.NewRow();
			row["RowName"] = "Average Hourly Production";
			row["GroupID"] = GroupID;
			row["SectionType"] = (int)sectionType;
			// The hourly row checks available time as its denominator, whereas the daily row
			// checks production.
			denominatorString = GetDenominatorString(providerData.MTD_prevProviderAvailableTime);
			row["PreviousMonth"] = Rallato.ReportBase.Utilities.GetMoneyString(providerData.MTD_prevProviderAverageHourlyProduction, true) + denominatorString;
			row["PrevMonthPercent"] = string.Empty;
			denominatorString = GetDenominatorString(providerData.MTD_providerAvailableTime);
			row["CurrentMonth"] = Rallato.ReportBase.Utilities.GetMoneyString(providerData.MTD_providerAverageHourlyProduction, true) + denominatorString;
			row["CurMonthPercent"] = string.Empty;
			denominatorString = GetDenominatorString(providerData.YTD_providerAvailableTime);
			row["YTD_Month"] = Rallato.ReportBase.Utilities.GetMoneyString(providerData.YTD_providerAverageHourlyProduction, true) + denominatorString;
			row["YTD_MonthPercent"] = string.Empty;
			row["ExtraMonth"] = "???";
			row["ExtraMonthPercent"] = "???";
			m_RowInformationDataTable.Rows.Add(row);

			row = m_RowInformationDataTable.NewRow();
			row["RowName"] = "Unfilled Hours";
			row["GroupID"] = GroupID;
			row["SectionType"] = (int)sectionType;
			row["PreviousMonth"] = Rallato.ReportBase.Utilities.GetMoneyString(providerData.MTD_prevProviderUnfilledHours, true);
			row["PrevMonthPercent"] = string.Empty;
			row["CurrentMonth"] = Rallato.ReportBase.Utilities.GetMoneyString(providerData.MTD_providerUnfilledHours, true);
			row["CurMonthPercent"] = string.Empty;
			row["YTD_Month"] = Rallato.ReportBase.Utilities.GetMoneyString(providerData.YTD_providerUnfilledHours, true);
			row["YTD_MonthPercent"] = string.Empty;
			row["ExtraMonth"] = "???";
			row["ExtraMonthPercent"] = "???";

			m_RowInformationDataTable.Rows.Add(row);
		}
		/// <summary>
		/// Ignores denominator and returns string.Empty for every value, including zero.
		/// </summary>
		private string GetDenominatorString(decimal denominator)
		{
			return string.Empty;
		}
		/// <summary>
		/// Writes seven schedule management rows for one provider group. Each row fills ExtraMonth
		/// from the Next_ figures, matching the next-month column title of the three-month layout.
		/// Percent cells append "%" to the stored value as it is, with no scaling.
		/// </summary>
		private void AddScheduleManagementRows(ProviderData providerData, int GroupID, SectionType sectionType)
		{
			DataRow row;
			row = m_RowInformationDataTable.NewRow();
			row["RowName"] = "Average Hourly Production";
			row["GroupID"] = GroupID;
			row["SectionType"] = (int)sectionType;
			row["PreviousMonth"] = Rallato.ReportBase.Utilities.GetMoneyString(providerData.MTD_prevProviderAverageHourlyProduction, true);
			row["PrevMonthPercent"] = string.Empty;
			row["CurrentMonth"] = Rallato.ReportBase.Utilities.GetMoneyString(providerData.MTD_providerAverageHourlyProduction, true);
			row["CurMonthPercent"] = string.Empty;
			row["YTD_Month"] = Rallato.ReportBase.Utilities.GetMoneyString(providerData.YTD_providerAverageHourlyProduction, true);
			row["YTD_MonthPercent"] = string.Empty;
			row["ExtraMonth"] = Rallato.ReportBase.Utilities.GetMoneyString(providerData.Next_providerAverageHourlyProduction, true);
			row["ExtraMonthPercent"] = string.Empty;
			m_RowInformationDataTable.Rows.Add(row);

			row = m_RowInformationDataTable.NewRow();
			row["RowName"] = "Unfilled Hours";
			row["GroupID"] = GroupID;
			row["SectionType"] = (int)sectionType;
			row["PreviousMonth"] = Rallato.ReportBase.Utilities.GetMoneyString(providerData.MTD_prevProviderUnfilledHours, true);
			row["PrevMonthPercent"] = string.Empty;
			row["CurrentMonth"] = Rallato.ReportBase.Utilities.GetMoneyString(providerData.MTD_providerUnfilledHours, true);
			row["CurMonthPercent"] = string.Empty;
			row["YTD_Month"] = Rallato.ReportBase.Utilities.GetMoneyString(providerData.YTD_providerUnfilledHours, true);
			row["YTD_MonthPercent"] = string.Empty;
			row["ExtraMonth"] = Rallato.ReportBase.Utilities.GetMoneyString(providerData.Next_providerUnfilledHours, true);
			row["ExtraMonthPercent"] = string.Empty;
			m_RowInformationDataTable.Rows.Add(row);

			row = m_RowInformationDataTable.NewRow();
			row["RowName"] = "Scheduled Hours (% practice)";
			row["GroupID"] = GroupID;
			row["SectionType"] = (int)sectionType;
			row["PreviousMonth"] = Rallato.ReportBase.Utilities.GetMoneyString(providerData.MTD_prevProviderScheduledTime, true);
			// This percent is not passed through GetS_Percent, so a stored 0.25 would show as
			// "0.25%".
			row["PrevMonthPercent"] = providerData.MTD_prevProviderScheduledTimePercentOfTotalScheduled.ToString() + "%";
			row["CurrentMonth"] = Rallato.ReportBase.Utilities.GetMoneyString(providerData.MTD_providerScheduledTime, true);
			row["CurMonthPercent"] = providerData.MTD_providerScheduledTimePercentOfTotalScheduled.ToString() + "%";
			row["YTD_Month"] = Rallato.ReportBase.Utilities.GetMoneyString(providerData.YTD_providerScheduledTime, true);
			row["YTD_MonthPercent"] = providerData.YTD_providerScheduledTimePercentOfTotalScheduled.ToString() + "%";
			row["ExtraMonth"] = Rallato.ReportBase.Utilities.GetMoneyString(providerData.Next_providerScheduledTime, true);
			row["ExtraMonthPercent"] = providerData.Next_providerScheduledTimePercentOfTotalScheduled.ToString() + "%";
			m_RowInformationDataTable.Rows.Add(row);

			row = m_RowInformationDataTable.NewRow();
			row["RowName"] = "# of Broken Appts not re-appt’d (% practice)";
			row["GroupID"] = GroupID;
			row["SectionType"] = (int)sectionType;
			// Stores the rounded decimal itself rather than a formatted string, and the DataRow
			// converts it to the column's type. For example, 2.5 rounds to 3, 2.4 to 2 and -2.5 to
			// -3.
			row["PreviousMonth"] = decimal.Round(providerData.MTD_prevProviderBrokenAppointments, 0, MidpointRounding.AwayFromZero);
			row["PrevMonthPercent"] = providerData.MTD_prevProviderBrokenApptsPercentOfTotalBrokenAppts.ToString() + "%";
			row["CurrentMonth"] = decimal.Round(providerData.MTD_providerBrokenAppointments, 0, MidpointRounding.AwayFromZero);
			row["CurMonthPercent"] = providerData.MTD_providerBrokenApptsPercentOfTotalBrokenAppts.ToString() + "%";
			row["YTD_Month"] = decimal.Round(providerData.YTD_providerBrokenAppointments, 0, MidpointRounding.AwayFromZero);
			row["YTD_MonthPercent"] = providerData.YTD_providerBrokenApptsPercentOfTotalBrokenAppts.ToString() + "%";
			row["ExtraMonth"] = decimal.Round(providerData.Next_providerBrokenAppointments, 0, MidpointRounding.AwayFromZero);
			row["ExtraMonthPercent"] = providerData.Next_providerBrokenApptsPercentOfTotalBrokenAppts.ToString() + "%";
			m_RowInformationDataTable.Rows.Add(row);

			row = m_RowInformationDataTable.NewRow();
			row["RowName"] = "Sched Hours for Broken Appts (% provider)";
			row["GroupID"] = GroupID;
			row["SectionType"] = (int)sectionType;
			row["PreviousMonth"] = Rallato.ReportBase.Utilities.GetMoneyString(providerData.MTD_prevProviderBrokenApptScheduledHours, true);
			row["PrevMonthPercent"] = providerData.MTD_prevProviderBrokenApptPercentOfScheduled.ToString() + "%";
			row["CurrentMonth"] = Rallato.ReportBase.Utilities.GetMoneyString(providerData.MTD_providerBrokenApptScheduledHours, true);
			row["CurMonthPercent"] = providerData.MTD_providerBrokenApptPercentOfScheduled.ToString() + "%";
			row["YTD_Month"] = Rallato.ReportBase.Utilities.GetMoneyString(providerData.YTD_providerBrokenApptScheduledHours, true);
			row["YTD_MonthPercent"] = providerData.YTD_providerBrokenApptPercentOfScheduled.ToString() + "%";
			row["ExtraMonth"] = Rallato.ReportBase.Utilities.GetMoneyString(providerData.Next_providerBrokenApptScheduledHours, true);
			row["ExtraMonthPercent"] = providerData.Next_providerBrokenApptPercentOfScheduled.ToString() + "%";
			m_RowInformationDataTable.Rows.Add(row);

			row = m_RowInformationDataTable.NewRow();
			row["RowName"] = "Revenue Lost from Broken Appts (% practice)";
			row["GroupID"] = GroupID;
			row["SectionType"] = (int)sectionType;
			row["PreviousMonth"] = Rallato.ReportBase.Utilities.GetMoneyString(providerData.MTD_prevProviderBrokenApptRevenueLost, true);
			row["PrevMonthPercent"] = providerData.MTD_prevProviderBrokenApptRevenueLostPercentOfTotalRevenueLost.ToString() + "%";
			row["CurrentMonth"] = Rallato.ReportBase.Utilities.GetMoneyString(providerData.MTD_providerBrokenApptRevenueLost, true);
			row["CurMonthPercent"] = providerData.MTD_providerBrokenApptRevenueLostPercentOfTotalRevenueLost.ToString() + "%";
			row["YTD_Month"] = Rallato.ReportBase.Utilities.GetMoneyString(providerData.YTD_providerBrokenApptRevenueLost, true);
			row["YTD_MonthPercent"] = providerData.YTD_providerBrokenApptRevenueLostPercentOfTotalRevenueLost.ToString() + "%";
			row["ExtraMonth"] = Rallato.ReportBase.Utilities.GetMoneyString(providerData.Next_providerBrokenApptRevenueLost, true);
			row["ExtraMonthPercent"] = providerData.Next_providerBrokenApptRevenueLostPercentOfTotalRevenueLost.ToString() + "%";
			m_RowInformationDataTable.Rows.Add(row);

			// Only the label depends on ProviderIsDentist. The values come from the same
			// ProviderData fields for both kinds.
			row = m_RowInformationDataTable.NewRow();
			if (providerData.ProviderIsDentist)
			{
				row["RowName"] = "Value of Unfilled Hours (% of Dentist Total)";
			}
			else
			{
				row["RowName"] = "Value of Unfilled Hours (% of Hygienist Total)";
			}
			row["GroupID"] = GroupID;
			row["SectionType"] = (int)sectionType;
			row["PreviousMonth"] = Rallato.ReportBase.Utilities.GetMoneyString(providerData.MTD_prevValueOfProviderUnfilledHours, true);
			row["PrevMonthPercent"] = providerData.MTD_PrevValueOfProviderUnfilledHoursPercentOfTotalUnfilledHours.ToString() + "%";
			row["CurrentMonth"] = Rallato.ReportBase.Utilities.GetMoneyString(providerData.MTD_valueOfProviderUnfilledHours, true);
			row["CurMonthPercent"] = providerData.MTD_valueOfProviderUnfilledHoursPercentOfTotalUnfilledHours.ToString() + "%";
			row["YTD_Month"] = Rallato.ReportBase.Utilities.GetMoneyString(providerData.YTD_valueOfProviderUnfilledHours, true);
			row["YTD_MonthPercent"] = providerData.YTD_valueOfProviderUnfilledHoursPercentOfTotalUnfilledHours.ToString() + "%";
			row["ExtraMonth"] = Rallato.ReportBase.Utilities.GetMoneyString(providerData.Next_valueOfProviderUnfilledHours, true);
			row["ExtraMonthPercent"] = providerData.Next_valueOfProviderUnfilledHoursPercentOfTotalUnfilledHours.ToString() + "%";
			m_RowInformationDataTable.Rows.Add(row);
		}
		/// <summary>
		/// Writes seven new patient analysis rows for one dentist group. Counts and the diagnosed
		/// amounts use plain ToString, while accepted amounts and averages go through
		/// GetMoneyString, so the two amount rows are formatted differently. Percents append "%" to
		/// the stored value without scaling.
		/// </summary>
		private void AddNewPatAnalysisRows(ProviderData providerData, int GroupID, SectionType sectionType)
		{
			DataRow row;
			row = m_RowInformationDataTable.NewRow();
			row["RowName"] = "# of New Patients by First Visit (% practice)";
			row["GroupID"] = GroupID;
			row["SectionType"] = (int)sectionType;
			row["PreviousMonth"] = providerData.MTD_prevProviderNewPatients.ToString();
			row["PrevMonthPercent"] = providerData.MTD_prevProviderPercentOfNewPatients.ToString() + "%";
			row["CurrentMonth"] = providerData.MTD_providerNewPatients.ToString();
			row["CurMonthPercent"] = providerData.MTD_providerPercentOfNewPatients.ToString() + "%";
			row["YTD_Month"] = providerData.YTD_providerNewPatients.ToString();
			row["YTD_MonthPercent"] = providerData.YTD_providerPercentOfNewPatients.ToString() + "%";
			row["ExtraMonth"] = "???";
			row["ExtraMonthPercent"] = "???";
			m_RowInformationDataTable.Rows.Add(row);

			row = m_RowInformationDataTable.NewRow();
			row["RowName"] = "Tx Amount Diagnosed, New Patients (% practice)";
			row["GroupID"] = GroupID;
			row["SectionType"] = (int)sectionType;
			// The diagnosed amount is written with decimal or numeric ToString, so it shows the
			// stored digits with no currency formatting.
			row["PreviousMonth"] = providerData.MTD_prevProviderAmountOfTxDiagnosedForNewPatients.ToString();
			row["PrevMonthPercent"] = providerData.MTD_prevProviderPercentOfTxDiagnosedForNewPatients.ToString() + "%";
			row["CurrentMonth"] = providerData.MTD_providerAmountOfTxDiagnosedForNewPatients.ToString();
			row["CurMonthPercent"] = providerData.MTD_providerPercentOfTxDiagnosedForNewPatients.ToString() + "%";
			row["YTD_Month"] = providerData.YTD_providerAmountOfTxDiagnosedForNewPatients.ToString();
			row["YTD_MonthPercent"] = providerData.YTD_providerPercentOfTxDiagnosedForNewPatients.ToString() + "%";
			row["ExtraMonth"] = "???";
			row["ExtraMonthPercent"] = "???";
			m_RowInformationDataTable.Rows.Add(row);

			row = m_RowInformationDataTable.NewRow();
			row["RowName"] = "Tx Amount Accepted, New Patients (% practice)";
			row["GroupID"] = GroupID;
			row["SectionType"] = (int)sectionType;
			row["PreviousMonth"] = Rallato.ReportBase.Utilities.GetMoneyString(providerData.MTD_prevProviderAmountAcceptedByNewPatients, true);
			row["PrevMonthPercent"] = providerData.MTD_prevProviderPercentAcceptedByNewPatients.ToString() + "%";
			row["CurrentMonth"] = Rallato.ReportBase.Utilities.GetMoneyString(providerData.MTD_providerAmountAcceptedByNewPatients, true);
			row["CurMonthPercent"] = providerData.MTD_providerPercentAcceptedByNewPatients.ToString() + "%";
			row["YTD_Month"] = Rallato.ReportBase.Utilities.GetMoneyString(providerData.YTD_providerAmountAcceptedByNewPatients, true);
			row["YTD_MonthPercent"] = providerData.YTD_providerPercentAcceptedByNewPatients.ToString() + "%";
			row["ExtraMonth"] = "???";
			row["ExtraMonthPercent"] = "???";
			m_RowInformationDataTable.Rows.Add(row);

			row = m_RowInformationDataTable.NewRow();
			row["RowName"] = "Average Tx Amt Diagnosed, New Patients (% practice)";
			row["GroupID"] = GroupID;
			row["SectionType"] = (int)sectionType;
			row["PreviousMonth"] = Rallato.ReportBase.Utilities.GetMoneyString(providerData.MTD_prevProviderAverageNewPatientPotential, true);
			row["PrevMonthPercent"] = providerData.MTD_prevProviderPercentAverageNewPatientPotential.ToString() + "%";
			row["CurrentMonth"] = Rallato.ReportBase.Utilities.GetMoneyString(providerData.MTD_providerAverageNewPatientPotential, true);
			row["CurMonthPercent"] = providerData.MTD_providerPercentAverageNewPatientPotential.ToString() + "%";
			row["YTD_Month"] = Rallato.ReportBase.Utilities.GetMoneyString(providerData.YTD_providerAverageNewPatientPotential, true);
			row["YTD_MonthPercent"] = providerData.YTD_providerPercentAverageNewPatientPotential.ToString() + "%";
			row["ExtraMonth"] = "???";
			row["ExtraMonthPercent"] = "???";
			m_RowInformationDataTable.Rows.Add(row);

			row = m_RowInformationDataTable.NewRow();
			row["RowName"] = "# of New Patients Referred BY Patient (% provider)";
			row["GroupID"] = GroupID;
			row["SectionType"] = (int)sectionType;
			row["PreviousMonth"] = providerData.MTD_prevProviderNewPatientsReferredBYPatient.ToString();
			row["PrevMonthPercent"] = providerData.MTD_prevProviderPercentOfNewPatientsReferredBYPatient.ToString() + "%";
			row["CurrentMonth"] = providerData.MTD_providerNewPatientsReferredBYPatient.ToString();
			row["CurMonthPercent"] = providerData.MTD_providerPercentOfNewPatientsReferredBYPatient.ToString() + "%";
			row["YTD_Month"] = providerData.YTD_providerNewPatientsReferredBYPatient.ToString();
			row["YTD_MonthPercent"] = providerData.YTD_providerPercentOfNewPatientsReferredBYPatient.ToString() + "%";
			row["ExtraMonth"] = "???";
			row["ExtraMonthPercent"] = "???";
			m_RowInformationDataTable.Rows.Add(row);

			row = m_RowInformationDataTable.NewRow();
			row["RowName"] = "# of New Patients Referred BY Doctor/Other (% provider)";
			row["GroupID"] = GroupID;
			row["SectionType"] = (int)sectionType;
			row["PreviousMonth"] = providerData.MTD_prevProviderNewPatientsReferredBYDrOther.ToString();
			row["PrevMonthPercent"] = providerData.MTD_prevProviderPercentOfNewPatientsReferredBYDrOther.ToString() + "%";
			row["CurrentMonth"] = providerData.MTD_providerNewPatientsReferredBYDrOther.ToString();
			row["CurMonthPercent"] = providerData.MTD_providerPercentOfNewPatientsReferredBYDrOther.ToString() + "%";
			row["YTD_Month"] = providerData.YTD_providerNewPatientsReferredBYDrOther.ToString();
			row["YTD_MonthPercent"] = providerData.YTD_providerPercentOfNewPatientsReferredBYDrOther.ToString() + "%";
			row["ExtraMonth"] = "???";
			row["ExtraMonthPercent"] = "???";
			m_RowInformationDataTable.Rows.Add(row);

			row = m_RowInformationDataTable.NewRow();
			// The all-referral row uses its own stored count and percent. It is not summed here
			// from the two rows above.
			row["RowName"] = "# of New Patients Referred BY all (% provider)";
			row["GroupID"] = GroupID;
			row["SectionType"] = (int)sectionType;
			row["PreviousMonth"] = providerData.MTD_prevProviderNewPatientsReferredBYAll.ToString();
			row["PrevMonthPercent"] = providerData.MTD_prevProviderPercentOfNewPatientsReferredBYAll.ToString() + "%";
			row["CurrentMonth"] = providerData.MTD_providerNewPatientsReferredBYAll.ToString();
			row["CurMonthPercent"] = providerData.MTD_providerPercentOfNewPatientsReferredBYAll.ToString() + "%";
			row["YTD_Month"] = providerData.YTD_providerNewPatientsReferredBYAll.ToString();
			row["YTD_MonthPercent"] = providerData.YTD_providerPercentOfNewPatientsReferredBYAll.ToString() + "%";
			row["ExtraMonth"] = "???";
			row["ExtraMonthPercent"] = "???";
			m_RowInformationDataTable.Rows.Add(row);
		}
		private void Add2MonthGroup(int sectionID, int GroupID, SectionType sectionType)
		{

		}


	}
}

/*
 * Schedules the practice analysis report as a recurring task. PracticeAnalysisReportData holds the
 * chosen options and travels as XML bytes. GetRunSettingsString rebuilds the last saved bytes and
 * passes them to the dialog, which returns new bytes and a line description. ProcessTask later
 * rebuilds those bytes and calls CreatePracticeAnalysisReport. That method fills a report record
 * through FillReportTotDodaRec, which turns the option flags into numeric codes, caps the provider
 * and billing type counts at ten and sets the date range in SetReportDates. The record is then
 * saved with a not-started status.
 */
namespace Rallato.Office.API.Managers
{
	using System;
	using System.Drawing;
	using System.IO;
	using System.Windows.Forms;
	using System.Xml;
	using System.Xml.Serialization;
	using Rallato.Common;
	using Rallato.Common.PartnerComponents;
	using Rallato.Common.RecurringTasks;
	using Rallato.LegacyReports;
	using Rallato.Office.API.Forms;
	using Rallato.Shared.Legacy;
	using Forms;
	using Rallato.Persist.Common;

    /// <summary>
    /// Options for one scheduled report. Every property is public and read-write so that
    /// XmlSerializer can round-trip it, and the constructor supplies the values used when nothing
    /// has been saved.
    /// </summary>
    public class PracticeAnalysisReportData
    {
        public bool                     SelAllProviders { get; set; }
        public string                   ProvidersString { get; set; }

        public bool                     SelAllBillTypes { get; set; }
        public System.Collections.Generic.List<byte>   BillTypesList { get; set; }
        
        public bool                     ProdSummary { get; set; }
        public bool                     ByCategory { get; set; }
        public string                   ProcCodeFrom { get; set; }
        public string                   ProcCodeTo { get; set; }
        public bool                     IncCrossCode { get; set; }

        public bool                     PaySummary { get; set; }
        public bool                     AdjustSummary { get; set; }
        public bool                     PatSummary { get; set; }
        
		public bool						EntryDate { get; set; }
        public bool						Today { get; set; }
        /// <summary>
        /// PreviousAmount and PreviousInterval are read only when Today is false. PreviousInterval
        /// holds an ERelativeDateOffset value cast to int, and SetReportDates turns the pair into a
        /// date range.
        /// </summary>
        public int                      PreviousAmount { get; set; }
        public int                      PreviousInterval { get; set; }

        /// <summary>
        /// This count is kept apart from ProvidersString; FillReportTotDodaRec writes it, capped at
        /// ten, as the provider count of the report record.
        /// </summary>
        public int                      ProviderCount { get; set; }

        public PracticeAnalysisReportData()
        {
            SelAllProviders = true;
            ProvidersString = string.Empty;

            SelAllBillTypes = true;
            BillTypesList   = new System.Collections.Generic.List<byte>();

            ProdSummary     = false;
            ByCategory      = false;
            ProcCodeFrom    = string.Empty;
            ProcCodeTo      = string.Empty;
            IncCrossCode    = false;

            PaySummary      = false;
            AdjustSummary   = false;
            PatSummary      = false;
            
			EntryDate       = true;
            Today           = true;
            PreviousAmount  = 3;
            PreviousInterval= 1;

            ProviderCount   = 0;
        }

        /// <summary>
        /// Returns null when the bytes cannot be turned back into settings, and the error only goes
        /// to the console. That includes a null buffer, because the MemoryStream constructor throws
        /// on null. Callers must check for null.
        /// </summary>
        public static PracticeAnalysisReportData Reconstitute(byte[] serializeData)
        {
            PracticeAnalysisReportData reportData = null;

            try
            {
                using (MemoryStream stream = new MemoryStream(serializeData))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(PracticeAnalysisReportData));

                    reportData = (PracticeAnalysisReportData)serializer.Deserialize(stream);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error Reconstituting Practice Analysis Report data: " + ex.Message);
            }

            return reportData;
        }

        /// <summary>
        /// Writes this object as UTF-8 XML and returns the bytes, or null if serialization throws.
        /// </summary>
        public byte[] Serialize()
        {            
            byte[] m_buf = null;
            
            try
            {
                XmlSerializer serializer = new XmlSerializer(GetType());

                using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
                {
                    using (XmlTextWriter writer = new XmlTextWriter(stream, System.Text.Encoding.UTF8))
                    {
                        // The declaration and namespace options are applied only when the writer
                        // exposes a settings object; otherwise the writer keeps its defaults.
                        if (writer.Settings != null)
                        {
                            writer.Settings.OmitXmlDeclaration = true;
                            writer.Settings.NamespaceHandling = NamespaceHandling.OmitDuplicates;
                        }
                        // An empty namespace set stops the serializer from adding its xsi and xsd
                        // declarations to the root element.
                        serializer.Serialize(writer, this, new XmlSerializerNamespaces(new[] { XmlQualifiedName.Empty }));
                        // ToArray returns only the bytes written, without the buffer's spare space.
                        writer.Flush();
                        m_buf = stream.ToArray();
                        writer.Close();
                    }
                }
            }
            catch (Exception ey)
            {
                Console.WriteLine("There was an error generating the settings XML string : " + ey.Message);
            }

            return m_buf;
        }

        /// <summary>
        /// Builds the summary line of the task list from the saved options. For example, all
        /// providers, bill types 2 and 5, entry date, previous 3 months and a payment summary give
        /// "Prov:All, BT:[2,5], Entry Date, Previous 3 Month(s), Payment".
        /// </summary>
        public string BuildLineDescription()
        {
            string lineDesc = string.Empty;

            if (SelAllProviders)
            {
                lineDesc += "Prov:All, ";
            }
            else
            {
                lineDesc += "Prov:[" + ProvidersString + "], ";
            }

            if (SelAllBillTypes)
            {
                lineDesc += "BT:All, ";
            }
            else
            {
                lineDesc += "BT:[";
                foreach (byte bt in BillTypesList)
                {
                    lineDesc += bt.ToString() + ",";
                }

				// Cuts the comma after the last bill type. With an empty list no comma is added,
				// so the text reads "BT:[]".
				if (lineDesc.EndsWith(","))
		        {
						lineDesc = lineDesc.Substring(0, lineDesc.Length - 1);
		        }

                lineDesc += "], ";
            }

            if (EntryDate)
            {
                lineDesc += "Entry Date, ";
            }
            else
            {
                lineDesc += "Proc Date, ";
            }

            if (Today)
            {
                lineDesc += "Today, ";
            }
            else
            {
                lineDesc += "Previous " + PreviousAmount.ToString() + " ";
                // Any interval value other than the four known ones is described as days.
                switch (PreviousInterval)
                {
					case (int)ERelativeDateOffset.Days: lineDesc += "Day(s), "; break; 
					case (int)ERelativeDateOffset.Weeks: lineDesc += "Week(s), "; break;
					case (int)ERelativeDateOffset.Months: lineDesc += "Month(s), "; break;
					case (int)ERelativeDateOffset.Years: lineDesc += "Year(s), "; break;					
                    default: lineDesc += "Day(s), "; break;
                }
            }

            if (ProdSummary)
            {
                lineDesc += "Production, ";
            }

            if (PaySummary)
            {
                lineDesc += "Payment, ";
            }
            if (AdjustSummary)
            {
                lineDesc += "Adjustment, ";
            }
            if (PatSummary)
            {
                lineDesc += "Patient, ";
            }

			// Every segment ends with ", ", and a date segment is always present, so the final
			// separator is always cut here.
			if (lineDesc.EndsWith(", "))
			{
					lineDesc = lineDesc.Substring(0, lineDesc.Length - 2);
			}

            return lineDesc;
        }
    }

    /// <summary>
    /// Recurring task entry for the practice analysis report. Settings come from the report dialog,
    /// and each run saves one report record.
    /// </summary>
    public class PracticeAnalysisReportsManager : IRecurringTaskRegisterable, IRecurringTaskManager
    {
        #region IRecurringTaskRegisterable Implmentation

        public bool UseDefaultData { get; set; }
        public string Title { get { return "Practice Analysis Reports"; } }

        public string GUID
        {
            get { return "DDE7FB8E-E6A1-4A71-B5F1-F43243F05654"; }
        }

        public Bitmap IconImage
        {
            get { return Properties.Resources.Practice_Analysis_Reports_32; }
        }

        public string Description
        {
            get { return "Schedule Practice Analysis Reports"; }
        }

        public string Category
        {
            get { return "Management Reports"; }
        }

        public decimal Version
        {
            get { return 1; }
        }

        public short Priority
        {
            get { return 5; }
        }

        /// <summary>
        /// Returns true only when the dialog returns settings bytes; the dialog also supplies the
        /// line description. Unreadable last settings reach the dialog as null, and any exception
        /// is written to the console and gives false.
        /// </summary>
        public bool GetRunSettingsString(byte[] lastSettingsData, out byte[] settingsData, out string lineDescription)
        {
            bool res = false;
            settingsData = null;
            lineDescription = string.Empty;

            try
            {
                PracticeAnalysisReportData theData = PracticeAnalysisReportData.Reconstitute(lastSettingsData);

                settingsData = PracticeAnalysisReportDlg.Launch(theData, out lineDescription);

                if (settingsData != null)
                {
                    res = true; 
                }

            }
            catch (Exception ey)
            {
                Console.WriteLine("Error in GetRunSettingsString for Practice Analysis Report: " + ey.Message);
            }

            return res;
        }

        /// <summary>
        /// A null settings buffer returns false without a log entry. Settings that cannot be
        /// rebuilt are logged as an error. An exception from building the report is logged and also
        /// gives false.
        /// </summary>
        public bool ProcessTask(byte[] settingsData, AddLogData addLogEntryCallback, LifePulse stillAliveCallback)
        {
            bool res = false;
            StandardizedLogHandler logger = new StandardizedLogHandler(addLogEntryCallback);

            try
            {
                if (settingsData != null)
                {
                    PracticeAnalysisReportData theData = PracticeAnalysisReportData.Reconstitute(settingsData);
                    if (theData != null)
                    {
                        CreatePracticeAnalysisReport(theData);
                        res = true;
                    }
                    else
                    {
                        logger.LogError("Unable to unpack report settings");
                    }
                }
            }
            catch (Exception eb)
            {
                logger.LogExceptionError("Practice Analysis Report", eb);
            }

            return res;
        }

        /// <summary>
        /// The task may run only for a user who holds the PracticeAnalysis permission.
        /// </summary>
        public bool CheckUserRights()
        {
            return (Password.CheckRights(Rallato.Common.Security.EPermission.PracticeAnalysis));
        }

        #endregion

        /// <summary>
        /// Builds a record for the "pracanal" report with the synchronous flag off and fills its
        /// totals from today's date. It then marks the record and saves it; the record itself is
        /// the result, and nothing is returned to the caller.
        /// </summary>
        public static void CreatePracticeAnalysisReport(PracticeAnalysisReportData Data)
        {
            const bool synchronous = false;
            RptRecordBuilder rep = new RptRecordBuilder("pracanal", "Practice Analysis", synchronous);

            FillReportTotDodaRec(DateTime.Today, rep, Data);

            rep._reportRec.Rptstatus = 0; // NOT_STARTED
            rep._dodaRec.Output_Option = 1; // ENHANCED_VIEWER

            rep.SaveReportRecordTotals(null);
        }

        /// <summary>
        /// Maps the option flags onto the totals record. The four production checks cover each
        /// combination of ByCategory and IncCrossCode, so at most one of them sets Production. When
        /// ProdSummary is false, Production is left untouched.
        /// </summary>
        public static void FillReportTotDodaRec(DateTime todaysDate, RptRecordBuilder theReport, PracticeAnalysisReportData pracData)
        {

            if (pracData.ProdSummary && pracData.ByCategory && !pracData.IncCrossCode)
            {
                theReport._totDodaRec.Production = 2; // PAR_PRODSUMBYCAT
            }

            if (pracData.ProdSummary && !pracData.ByCategory && !pracData.IncCrossCode)
            {
                theReport._totDodaRec.Production = 1; // PAR_PRODBYCODE
            }

            if (pracData.ProdSummary && pracData.ByCategory && pracData.IncCrossCode)
            {
                theReport._totDodaRec.Production = 7; // PAR_PRODSUMBYCAT2
            }

            if (pracData.ProdSummary && !pracData.ByCategory && pracData.IncCrossCode)
            {
                theReport._totDodaRec.Production = 6; // PAR_PRODBYCODE2
            }

            // The procedure code range is sent only for the by-code production layouts, with or
            // without cross codes, and never for the by-category ones.
            if (pracData.ProdSummary && !pracData.ByCategory)
            {
                theReport._totDodaRec.SetProcCodeFrom(pracData.ProcCodeFrom);
                theReport._totDodaRec.SetProcCodeTo(pracData.ProcCodeTo);
            }

            if (pracData.PaySummary)
            {
                theReport._totDodaRec.PaymentSum = 1; // PAR_PAYMENT_YES
            }

            if (pracData.AdjustSummary)
            {
                theReport._totDodaRec.AdjustmentSum = 1; // PAR_ADJUST_YES
            }

            if (pracData.PatSummary)
            {
                theReport._totDodaRec.PatInfoSum = 1; // PAR_PATINFO_YES
            }
            
            if (!pracData.SelAllProviders)
            {
                // the report record holds at most 10 providers
				int ProvCnt = pracData.ProviderCount;
				if (ProvCnt > 10)
					ProvCnt = 10;
				theReport._totDodaRec.ProvCnt = ProvCnt;
                // GetProvidersWithoutDelimiter also stops at ten entries, so the count and the
                // provider string agree as long as ProviderCount matches the number of entries in
                // ProvidersString.
                theReport._totDodaRec.SetSelectedProviders(GetProvidersWithoutDelimiter(pracData));
            }

            if (!pracData.SelAllBillTypes)
            {
				// Only the count is capped at ten here; the whole list is passed on to
				// SetbillingTypes.
				int BTCnt = pracData.BillTypesList.Count;
				if (BTCnt > 10)
					BTCnt = 10;
				theReport._totDodaRec.BTCnt = BTCnt;
				theReport._totDodaRec.SetbillingTypes(pracData.BillTypesList);
            }

            SetReportDates(theReport, pracData, todaysDate);

        }

        /// <summary>
        /// Sets SDate and EDate in Rallato date form. Days gives today minus N through today. Weeks
        /// ends on the last Saturday before today: on a Wednesday (DayOfWeek 3) that is 4 days
        /// back, and with N of 2 the range starts 13 days before it, on a Sunday, covering two full
        /// weeks. Months and Years end on the last day of the previous month or year and go back N
        /// whole periods. An unknown interval gives today to today.
        /// </summary>
        public static void SetReportDates(RptRecordBuilder theRpt, PracticeAnalysisReportData data, DateTime today)
        {
			DateTime beginDate;

            // Today is the end date for the Today and Days cases; the Weeks, Months and Years
            // branches replace it.
            theRpt._totDodaRec.EDate = Rallato.PORep.RALLATODateConverter.ToRallatoDate(today); // default, override later

            beginDate = today;
            if (data.Today) // today
            {
                theRpt._totDodaRec.SDate = Rallato.PORep.RALLATODateConverter.ToRallatoDate(beginDate);
                return;
            }
            else if (data.PreviousInterval == (int)ERelativeDateOffset.Days) // days
            {
                beginDate = today.AddDays(-data.PreviousAmount);
            }
            else if (data.PreviousInterval == (int)ERelativeDateOffset.Weeks) // weeks
            {
                int thisWeekDay = (int)today.DayOfWeek;
                DateTime lastEndDate = beginDate.AddDays(-thisWeekDay - 1);
                beginDate = lastEndDate.AddDays((-7 * (data.PreviousAmount)) + 1);
                theRpt._totDodaRec.EDate = Rallato.PORep.RALLATODateConverter.ToRallatoDate(lastEndDate);
            }
            else if (data.PreviousInterval == (int)ERelativeDateOffset.Months) // month
            {
                // The first of this month minus one day is the last day of the previous month.
                // With N of 3, the range then starts on the first day of the month two months
                // before that, giving three whole months.
                DateTime endDate = new DateTime(today.Year, today.Month, 1);
                endDate = endDate.AddDays(-1);
                beginDate = new DateTime(endDate.Year, endDate.Month, 1);
                beginDate = beginDate.AddMonths(-data.PreviousAmount + 1);
                theRpt._totDodaRec.EDate = Rallato.PORep.RALLATODateConverter.ToRallatoDate(endDate);
            }
            else if (data.PreviousInterval == (int)ERelativeDateOffset.Years) // year
            {
                DateTime endDate = new DateTime(today.Year, 1, 1);
                endDate = endDate.AddDays(-1);
                beginDate = new DateTime(endDate.Year, 1, 1);
                beginDate = beginDate.AddYears(-data.PreviousAmount + 1);
                theRpt._totDodaRec.EDate = Rallato.PORep.RALLATODateConverter.ToRallatoDate(endDate);
            }
            theRpt._totDodaRec.SDate = Rallato.PORep.RALLATODateConverter.ToRallatoDate(beginDate);
        }

        /// <summary>
        /// Splits ProvidersString on commas and joins the first four characters of each entry, up
        /// to ten entries, so "AB12,CD34" becomes "AB12CD34". Every entry needs at least four
        /// characters. A shorter entry, including the single empty entry from an empty string,
        /// makes Substring throw, and ProcessTask then logs the exception.
        /// </summary>
        private static string GetProvidersWithoutDelimiter(PracticeAnalysisReportData theData)
        {
            const char delimiter = ',';
            string retString = string.Empty;

            string[] provs = theData.ProvidersString.Split(delimiter);
            const int MAX_PROVS_IN_RPT_DODA = 10;
            int provCount = 0;

            foreach (string prov in provs)
            {
                retString += prov.Substring(0, 4);
                provCount++;
                if (provCount >= MAX_PROVS_IN_RPT_DODA)
                    break;
            }

            return retString;
        }
    }
}

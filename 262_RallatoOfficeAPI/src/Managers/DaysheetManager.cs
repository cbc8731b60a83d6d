/*
 * Schedules the Day Sheet report, and the class doubles as its own settings record: its public
 * properties are what XmlSerializer reads back in ReconstituteDaysheetData. GetRunSettingsString
 * builds a fresh instance, fills it from the previous bytes or marks it to use defaults, and hands
 * it to the Daysheet form, which returns the bytes to store. It then summarizes that instance with
 * Describe. ProcessTask deserializes the stored bytes into a new instance and passes it to
 * Daysheet.CreateReports. The interval getters expose the stored count and offset unit to the
 * scheduler.
 */
#region Namespace Declarations

using Rallato.Common.PartnerComponents;
using Rallato.Common.RecurringTasks;
using Rallato.Controls.Office.Forms;
using Rallato.Office.API.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Serialization;
using System.IO;
using Rallato.Shared.Legacy;
using Rallato.Common.Security;

#endregion

namespace Rallato.Office.API.Managers
{
    public class DaysheetManager : IRecurringTaskRegisterable, IRecurringTaskManager
    {
        #region Data members
        public List<byte> ArrSelList { get; set; }
        public List<byte> ArrSelListOverflow { get; set; }
        public byte SelPayTypes { get; set; }
        public bool Combine_Payments { get; set; }
        public bool IncludeCheckDetail { get; set; }
        public bool Exclude_zero_payments { get; set; }
        public bool IncludeCheckDetailPmtAdj { get; set; }
        public string ProviderFrom { get; set; }
        public string ProviderTo { get; set; }
        public string BillingTypeFrom { get; set; }
        public string BillingTypeTo { get; set; }
        public bool UseEntryDate { get; set; }
        public bool MTDandYTDTotals { get; set; }
        public bool ExtendedMTD { get; set; }
        public bool ProviderTotals { get; set; }
        public bool CompToFeeSched { get; set; }
        public string FeeSchedule { get; set; }
        public bool ChronologicalReport { get; set; }
        public bool AlphabeticalReport { get; set; }
        public bool RecieptsOnlyReport { get; set; }
        public bool AdjustmentOnlyReport { get; set; }
        public bool DepositSlipReport { get; set; }
        public bool DailyCollectionsReport { get; set; }
        /// <summary>
        /// Count of offset units, used by Describe and returned by GetIntervalValue; the
        /// constructor starts it at 1 with an offset of Today.
        /// </summary>
        public int unitValue { get; set; }
        public ERelativeDateOffset RelativeDateOffset { get; set; }
        #endregion

        #region IRecurringTaskRegisterable Members
        /// <summary>
        /// XmlSerializer needs this public parameterless constructor; the lists start empty and the
        /// defaults are set before any deserialized values overwrite them.
        /// </summary>
        public DaysheetManager()
            : base()
        {
            ArrSelList = new List<byte>();
            ArrSelListOverflow = new List<byte>();
            UseDefaultData = false;
            unitValue = 1;
            RelativeDateOffset = ERelativeDateOffset.Today;
        }

        public bool GetRunSettingsString(byte[] lastSettingsData, out byte[] settingsData, out string lineDescription)
        {
            bool result = false;
            settingsData = null;
            lineDescription = string.Empty;
            // The form edits this separate instance, and the properties of the instance running
            // the method are left untouched.
            DaysheetManager daysheetData = new DaysheetManager();

            // Only null counts as "no previous settings"; an empty array goes to deserialization,
            // fails there, and leaves the fresh instance with UseDefaultData false.
            if (lastSettingsData == null)
                daysheetData.UseDefaultData = true;
            else
                ReconstituteDaysheetData(lastSettingsData, ref daysheetData);

            settingsData = Daysheet.Launch(daysheetData);
            // The description is taken from daysheetData after the form returns, whether or not
            // any bytes came back.
            lineDescription = daysheetData.Describe();
            if (settingsData != null)
                result = true;

            return result;
        }

        /// <summary>
        /// Builds a comma-separated summary; for example, providers "&lt;ALL&gt;" to "D2", blank
        /// billing types, procedure date, Weeks with unitValue 2, and Chronological give
        /// "Prov:All-D2, BT:All, Proc  Date, Previous 2 Week(s), Chronological".
        /// </summary>
        public string Describe()
        {
            string rez = String.Empty;
            string ALL = "<ALL>", all = "All";
            if (ProviderFrom == ALL && ProviderTo == ALL) rez += "Prov:All, ";
            else
            {
                // When only one end is "<ALL>", "All" replaces just that side of the range.
                string prov1 = ProviderFrom == ALL ? all : ProviderFrom, prov2 = ProviderTo == ALL ? all : ProviderTo;
                rez += "Prov:" + prov1 + "-" + prov2 + ", ";
            }
            // Null, empty or whitespace billing types count as all, unlike providers, which
            // compare against "<ALL>".
            if (String.IsNullOrWhiteSpace(BillingTypeFrom) && String.IsNullOrWhiteSpace(BillingTypeTo)) rez += "BT:All, ";
            else
            {
                string bt1 = String.IsNullOrWhiteSpace(BillingTypeFrom) ? all : BillingTypeFrom, bt2 = String.IsNullOrWhiteSpace(BillingTypeTo) ? all : BillingTypeTo;
                rez += "BT:" + bt1 + "-" + bt2 + ", ";
            }
            if (UseEntryDate) rez += "Entry Date, "; else rez += "Proc  Date, ";
            if (RelativeDateOffset == ERelativeDateOffset.Today) rez += "Today, ";
            else
            {
                rez += "Previous " + unitValue.ToString() + " ";
                switch (RelativeDateOffset)
                {
                    // Days and any value not listed share the "Day(s)" text.
                    case ERelativeDateOffset.Days:
                    default: rez += "Day(s), "; break;
                    case ERelativeDateOffset.Weeks: rez += "Week(s), "; break;
                    case ERelativeDateOffset.Months: rez += "Month(s), "; break;
                    case ERelativeDateOffset.Years: rez += "Year(s), "; break;
                }
            }
            if (ChronologicalReport) rez += "Chronological, ";
            if (AlphabeticalReport) rez += "Alphabetical, ";
            if (RecieptsOnlyReport) rez += "Receipts, ";
            if (AdjustmentOnlyReport) rez += "Adjustments, ";
            if (DepositSlipReport) rez += "Deposit Slip, ";
            if (DailyCollectionsReport) rez += "Collections, ";
            // Removes the separator left by the last part added.
            if (rez.EndsWith(", ")) rez = rez.Substring(0, rez.Length - 2);

            return rez;
        }

        public bool ProcessTask(byte[] settingsData, AddLogData addLogEntryCallback, LifePulse stillAliveCallback)
        {
            bool result = false;
            
            StandardizedLogHandler StdAddLogDataCallback = new StandardizedLogHandler(addLogEntryCallback);

            try
            {
                DaysheetManager theData = null;
                // theData starts null and is replaced only on success; null bytes make the
                // MemoryStream constructor throw inside ReconstituteDaysheetData, so they are
                // logged as an unpack failure.
                if (ReconstituteDaysheetData(settingsData, ref theData))
                {
                    if (settingsData != null)
                    {
                        // An exception from report creation is caught below and logged, and the
                        // result stays false.
                        Daysheet.CreateReports(theData);
                        result = true;
                    }
                }
                else
                {
                    StdAddLogDataCallback.LogError("Unable to unpack daysheet report settings.");
                }
            }
            catch (System.Exception ex)
            {
                StdAddLogDataCallback.LogExceptionError("unexpected exception caught", ex);
            }

            return result;
        }

        public bool CheckUserRights()
        {
            return Password.CheckRights(EPermission.DaySheetReport);
        }

        /// <summary>
        /// The caller's reference is assigned only after Deserialize succeeds; any exception is
        /// written to the console, false is returned and the reference keeps its prior value.
        /// </summary>
        private static bool ReconstituteDaysheetData(byte[] serializeData, ref DaysheetManager daysheetManager)
        {
            bool result = false;
            try
            {
                using (MemoryStream ms = new MemoryStream(serializeData))
                {
                    XmlSerializer ds = new XmlSerializer(typeof(DaysheetManager));
                    daysheetManager = (DaysheetManager)ds.Deserialize(ms);
                    result = true;
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Error Reconstituting Daysheet report: " + ex.Message);
            }
            return result;
        }

        #endregion

        /// <summary>
        /// Set true by GetRunSettingsString when there are no previous settings bytes; being a
        /// public property, it is serialized with the rest.
        /// </summary>
        public bool UseDefaultData { get; set; }

        #region IRecurringTaskRegisterable Members

        public string Title
        {
            get { return "Day Sheet"; }
        }

        public string GUID
        {
            get { return "CB66B688-A143-43BE-B42B-94E8357036D0"; }
        }

        public Bitmap IconImage
        {
            get { return Resources.Daysheet_32; }
        }

        public string Description
        {
            get { return "Schedule a Day Sheet report"; }
        }

        public string Category
        {
            get { return "Management Reports"; }
        }

        public Decimal Version
        {
            get { return 1M; }
        }

        public short Priority
        {
            get { return 5; }
        }

        /// <summary>
        /// Returns the stored offset unit, and GetIntervalValue returns the stored count, so the
        /// scheduler sees the same interval that Describe prints.
        /// </summary>
        public ERelativeDateOffset GetInternvalOffset()
        {
            return RelativeDateOffset;
        }

        public int GetIntervalValue()
        {
            return unitValue;
        }

        #endregion
    }
}

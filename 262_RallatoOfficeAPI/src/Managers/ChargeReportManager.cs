/*
 * Builds the finance or late charge report as a scheduled task, with the flavor fixed when the
 * manager is constructed. GetRunSettingsString seeds settings from the previous serialized bytes
 * or from defaults, lets the charge form edit them and returns them serialized. ProcessTask
 * rebuilds the settings from bytes and calls CreateReport with the server date. CreateReport picks
 * a template name and title, fills the report record's filter fields from the settings and saves
 * it. The settings are held in _data, which both entry points overwrite before the private methods
 * read it.
 */
#region Namespace Declarations

using Rallato.Common.RecurringTasks;
using Rallato.Controls.Office;
using Rallato.Controls.Office.Forms;
using Rallato.Persist.Core;
using Rallato.PORep;
using System;
using System.IO;
using System.Xml.Serialization;
using Rallato.LegacyReports;

#endregion

namespace Rallato.Office.API.Managers
{
    public class ChargeReportManager : IRecurringTaskManager
    {
        #region Data Members
        /// <summary>
        /// Shared settings between calls; every private method reads it, so CreateReport needs it
        /// set by GetRunSettingsString or ProcessTask first.
        /// </summary>
        private ChargeReportData _data;
        private readonly EChargeFormFlavor _flavor;
        #endregion

        #region IRecurringTaskManager Members
        public ChargeReportManager(EChargeFormFlavor flavor)
        {
            _flavor = flavor;
        }

        public bool CheckUserRights()
        {
            return true;
        }

        public string Category
        {
            get { return "Management Reports"; }
        }

        public bool GetRunSettingsString(byte[] lastSettingsData, out byte[] settingsData, out string lineDescription)
        {
            bool result = false;
            settingsData = null;
            lineDescription = String.Empty;

            // Empty or null previous bytes leave whatever _data held from an earlier call on this
            // instance, and defaults are used only if nothing is held.
            if (lastSettingsData != null && lastSettingsData.Length > 0)
                _data = ChargeReportData.Reconstitute(lastSettingsData);

            if (_data == null)
                _data = new ChargeReportData();

            try
            {
                // A null return from the form leaves settingsData null and the result false, and
                // it also clears _data, so the next call starts again from defaults.
                _data = ChargeReportForm.Launch(_data, _flavor, out lineDescription);

                if (_data != null)
                {
                    settingsData = _data.Serialize();
                    result = true;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only written to the console, and the method then returns false.
                System.Console.WriteLine("There was an error geting settings for charges report : " + ex.Message);
            }

            return result;
        }

        public bool ProcessTask(byte[] settingsData, AddLogData addLogEntryCallback, LifePulse stillAliveCallback)
        {
            bool result = false;

            // Missing settings are logged and return false without changing _data.
            if (settingsData == null || settingsData.Length == 0)
            {
                addLogEntryCallback(ELogLevel.Error, "No settings data was passed into the ChargeReportManager.");
            }
            else
            {
                _data = ChargeReportData.Reconstitute(settingsData);

                // A failed rebuild gives a null _data, so it is logged instead of reaching
                // CreateReport.
                if (_data != null)
                    result = CreateReport(ServerTime.Date);
                else
                    addLogEntryCallback(ELogLevel.Error, "Invalid settings data was passed into the ChargeReportManager.");
            }

            return result;
        }
        #endregion

        #region Private methods
        private bool CreateReport(DateTime today)
        {

            string docNameColumnTOC = GetReportName();

            string theTitleSpecifier;
            if (_flavor == EChargeFormFlavor.Finance)
                theTitleSpecifier = "Finance Charge Report";
            else
                theTitleSpecifier = "Late Charge Report";

            bool autoPrint = false;
            RptRecordBuilder theReport = new RptRecordBuilder(docNameColumnTOC, theTitleSpecifier, autoPrint);

            FillReportDodaRec(today, theReport);

            // The task's success is exactly the result of saving the report record.
            return theReport.SaveReportRecord();
        }

        private string GetReportName()
        {
            string docNameColumnTOC = String.Empty;

            // Sorting by patient name selects the "2" template; for example, a Finance flavor
            // sorted by name gives DAYFC2.rtc, and unsorted gives DAYFC.rtc.
            if (_data.SortByPatientName)
                docNameColumnTOC = (_flavor == EChargeFormFlavor.Finance) ? "DAYFC2.rtc" : "DAYLC2.rtc";
            else
                docNameColumnTOC = (_flavor == EChargeFormFlavor.Finance) ? "DAYFC.rtc" : "DAYLC.rtc";

            return docNameColumnTOC;
        }

        private void FillReportDodaRec(DateTime todaysDate, RptRecordBuilder theReport)
        {
            theReport._dodaRec.Report_Date = RALLATODateConverter.ToRallatoDate(GetReportDate(todaysDate));

            // "<ALL>" is written as a single space for the start and "~~~~" for the end, instead
            // of a literal provider code.
            if (String.Compare(_data.ProviderFrom, "<ALL>") == 0)
                theReport._dodaRec.SetProvider_Start(" ");
            else
                theReport._dodaRec.SetProvider_Start(_data.ProviderFrom);

            if (String.Compare(_data.ProviderTo, "<ALL>") == 0)
                theReport._dodaRec.SetProvider_End("~~~~");
            else
                theReport._dodaRec.SetProvider_End(_data.ProviderTo);

            theReport._dodaRec.Bill_Code_Start = Utilities.GetBillingType(_data.BillingTypeFrom, true);
            theReport._dodaRec.Bill_Code_End = Utilities.GetBillingType(_data.BillingTypeTo, false);

            // Path[12] carries the sort choice into the record: 1 for patient name, otherwise 0.
            if (_data.SortByPatientName)
                theReport._dodaRec.Path[12] = 1;
            else
                theReport._dodaRec.Path[12] = 0;

            DateTime statementDateStart = _data.StatementDateOffset.GetAdjustedDate(_data.StatementDateUnits, todaysDate);
            DateTime endDateStart = _data.StatementDateOffset.GetAdjustedOffsetToPriorDate(_data.StatementDateUnits, todaysDate);

            // The date from GetAdjustedOffsetToPriorDate goes into Date_Start and the one from
            // GetAdjustedDate goes into Date_End.
            theReport._dodaRec.Date_Start = RALLATODateConverter.ToRallatoDate(endDateStart);
            theReport._dodaRec.Date_End = RALLATODateConverter.ToRallatoDate(statementDateStart);

            theReport._dodaRec.flag1 = 0;
        }

        private DateTime GetReportDate(DateTime todaysDate)
        {
            return GetDaysAgoDate(todaysDate, _data.StatementDateUnits, _data.StatementDateOffset);
        }

        private DateTime GetDaysAgoDate(DateTime todaysDate, int units, ERelativeDateOffset offsetType)
        {
            // The unit count is negated before the call, so for example 3 units are passed as -3
            // to GetOffsetToFutureDate.
            return offsetType.GetOffsetToFutureDate(-units, todaysDate);
        }
        #endregion
    }
}

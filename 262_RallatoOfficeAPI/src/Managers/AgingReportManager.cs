/*
 * Lets the recurring-task system schedule and run aging reports. GetRunSettingsString shows the
 * aging settings form, prefilled from the last saved settings, and returns the chosen settings as
 * XML bytes plus a one-line summary. ProcessTask later turns those bytes back into an
 * AgingReportData and calls CreateReports with the server date. CreateReports builds and saves one
 * report record for each selected report kind, and FillReportDodaRec fills each record.
 * ProcessTaskNow sets the instance flag _isRunTaskNow before taking the same path, so
 * CreateReports can mark the standard aging report to run on the server and RunDxprintNow then
 * launches Dxprint.exe.
 */
using System;
using System.Drawing;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

using Rallato.Common.PartnerComponents;
using Rallato.Controls.Core.DataProviders;
using Rallato.Office.API.Forms;
using Rallato.Common.RecurringTasks;
using Rallato.LegacyReports;
using Rallato.PORep;
using Rallato.Persist.Core;
using Rallato.Shared.Legacy;
using Rallato.Controls.Office;
using Rallato.Shared.Nondb;

namespace Rallato.Office.API.Managers
{
    public class AgingReportManager : IRecurringTaskRegisterable, IRecurringTaskManager, IRecurringTaskManagerRunNow
    {
        /// <summary>
        /// Set to true only by ProcessTaskNow, and read by CreateReports and RunDxprintNow, so a
        /// run-now call changes how the standard report is built and whether Dxprint is launched.
        /// </summary>
        private bool _isRunTaskNow;

        public AgingReportManager()
        {
        }
        public string Title
        {
            get { return "Aging Report"; }
        }
        public string GUID
        {
            get { return "DC64A080-17F6-4D92-AD07-97EF85A0AF7D"; }
        }
        public Bitmap IconImage
        {
            get { return Rallato.Office.API.Properties.Resources.Aging_Report_32; }
        }
        public string Description
        {
            // Built from Title, so it reads "Schedule an Aging Report".
            get { return "Schedule an " + Title; }
        }
        public string Category
        {
            get { return "Ledger Reports"; }
        }
        public decimal Version
        {
            get { return 1m; }
        }
        public short Priority
        {
            get { return 5; }
        }

        // Returns true if new values where given to us.  We need to send back true so we know to release
        // the cached list.
        public bool GetRunSettingsString(byte[] lastSettingsData, out byte[] settingsData, out string lineDescription)
        {
            bool dataRetreived = false;
            settingsData = null;
            lineDescription = String.Empty;

            try
            {
                // A fresh object is the form's starting point; it stays in use when there are no
                // earlier settings or when they fail to deserialize, because ReconstituteAgingData
                // assigns the ref argument only after a successful Deserialize.
                AgingReportData displayedData = new AgingReportData();

                if (lastSettingsData != null)
                    ReconstituteAgingData(lastSettingsData, ref displayedData);

                // A null result from the form leaves settingsData null and the method returns
                // false.
                AgingReportData retValues = AgingReportForm.Launch(displayedData);
                if (retValues != null)
                {
                    settingsData = SerializeAgingData(retValues);
                    lineDescription = retValues.BuildLineDescription();

                    // Serialization returns null on failure, so true means the form returned
                    // values and they were turned into bytes.
                    if (settingsData != null)
                        dataRetreived = true;
                }
            }
            catch (Exception ex)
            {
                // Any exception is written to the console and the method returns false, with
                // settingsData possibly null and lineDescription possibly empty.
                Console.WriteLine("Error in GetRunSettingsString for Aging report: " + ex.Message);
            }

            return dataRetreived;
        }

        #region Task Processing

        /// <summary>
        /// Callback for adding a log item back into the recurring task logs.  This allows a task to report problems and completion
        /// </summary>
        /// <param name="addLogEntryCallback">Callback for adding a log entry</param>
        /// <returns>True if it created the reports, false if it couldn't generate reports.</returns>
        public bool ProcessTask(byte[] settingsData, AddLogData addLogEntryCallback, LifePulse stillAliveCallback)
        {
            bool bRetVal = false;
            StandardizedLogHandler logger = new StandardizedLogHandler(addLogEntryCallback);

            try
            {
                // Null or empty settings return false without writing a log entry.
                if (settingsData != null && settingsData.Length > 0)
                {
                    AgingReportData agingData = new AgingReportData();

                    if (ReconstituteAgingData(settingsData, ref agingData))
                    {
                        // The report date is the server's current date, not the client's.
                        this.CreateReports(ServerTime.Date, agingData);
                        bRetVal = true;
                    }
                    else
                    {
                        // A failed deserialize is logged and the method returns false.
                        logger.LogError("Error Reconstituting Aging Report Settings");
                    }
                }
            }
            catch (Exception e)
            {
                logger.LogExceptionError("Unhandled exception creating aging report", e);
            }

            return bRetVal;
        }

        /// <summary>
        /// Callback for adding a log item back into the recurring task logs.  This allows a task to report problems and completion
        /// </summary>
        /// <param name="addLogEntryCallback">Callback for adding a log entry</param>
        /// <returns>True if it created the reports, false if it couldn't generate reports.</returns>
        public bool ProcessTaskNow(byte[] settingsData, AddLogData addLogEntryCallback, LifePulse stillAliveCallback)
        {
            // Set before ProcessTask runs, because CreateReports reads it to decide runOnServer
            // for the standard aging report.
            _isRunTaskNow = true;
            bool bRetVal = ProcessTask(settingsData, addLogEntryCallback, stillAliveCallback);
            // Dxprint is launched whatever ProcessTask returned, and the launch result is not part
            // of the returned value.
            RunDxprintNow();
            return bRetVal;
        }

        public bool RunDxprintNow()
        {
            bool retval = false;
            // Returns false without launching anything unless ProcessTaskNow has set the flag on
            // this instance.
            if (_isRunTaskNow)
            {
                retval = RallatoLauncherFuncs.LaunchPelneroApp("Dxprint.exe", "scr");
            }
            return retval;
        }

        public bool CheckUserRights()
        {
            return Password.CheckRights(Rallato.Common.Security.EPermission.AgingReport);
        }

        public byte[] SerializeAgingData(AgingReportData theData)
        {
            //Serialize it into a byte[]
            byte[] serializedData = null;

            try
            {
                // The serializer is built from the runtime type of theData, so a null argument
                // throws here, is caught below, and the method returns null.
                XmlSerializer serializer = new XmlSerializer(theData.GetType());
                MemoryStream stream = new MemoryStream();
                using (XmlTextWriter xmltw = new XmlTextWriter(stream, Encoding.UTF8))
                {
                    // The settings block runs only when the writer exposes a settings object.
                    if (xmltw.Settings != null)
                    {
                        xmltw.Settings.OmitXmlDeclaration = true;
                        xmltw.Settings.NamespaceHandling = NamespaceHandling.OmitDuplicates;
                    }
                    // The namespace list holding only XmlQualifiedName.Empty keeps the serializer
                    // from adding the default xsi and xsd namespace declarations to the root
                    // element.
                    serializer.Serialize(xmltw, theData, new XmlSerializerNamespaces(new XmlQualifiedName[] { XmlQualifiedName.Empty }));

                    // ToArray returns only the bytes written, without the unused part of the
                    // internal buffer.
                    serializedData = stream.ToArray();
                }
            }
            catch (Exception ex)
            {
                // On any failure the error goes to the console and null is returned.
                Console.WriteLine("There was an error generating the settings XML string : " + ex.Message);
            }

            return serializedData;
        }

        private static bool ReconstituteAgingData(
            byte[] serializeData,
            ref AgingReportData agingData
            )
        {
            bool bRetrieved = false;

            try
            {
                // A null array makes the MemoryStream constructor throw; that is caught below and
                // the method returns false.
                using (MemoryStream st = new MemoryStream(serializeData))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(AgingReportData));
                    // agingData is replaced only when Deserialize succeeds; on an exception the
                    // caller's object is left as it was.
                    agingData = (AgingReportData)serializer.Deserialize(st);
                    bRetrieved = true;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error Reconstituting Aging report: " + ex.Message);
            }

            return bRetrieved;
        }


        /// <summary>
        /// Each of the three flags StandardAging, CreditBalances and ProviderCredits yields its own
        /// report record built from the same settings and date; with none set, nothing is created.
        /// </summary>
        public void CreateReports(DateTime today, AgingReportData agingData)
        {
            string suggestedFileName = String.Empty;
            RptRecordBuilder report;
            string desc = String.Empty;

            bool runOnServer = false;
            if (agingData.StandardAging)
            {
                suggestedFileName = "AGE.rtc";
                desc = "Aging Report";
                // Only the standard aging report can run on the server, and only for a run-now
                // call with PrintToFile set.
                if (_isRunTaskNow && agingData.PrintToFile)
                {
                    runOnServer = true;
                }
                report = new RptRecordBuilder(suggestedFileName, desc, runOnServer);
                this.FillReportDodaRec(today, report, agingData);
                report.SaveReportRecord();

                // Reset so the credit balance and provider credit reports are created with
                // runOnServer false.
                runOnServer = false;
            }

            if (agingData.CreditBalances)
            {
                suggestedFileName = "AGEC.rtc";
                desc = "Credit Balance Report";
                RptRecordBuilder report3 = new RptRecordBuilder(suggestedFileName, desc, runOnServer);
                this.FillReportDodaRec(today, report3, agingData);
                report3.SaveReportRecord();
            }

            if (agingData.ProviderCredits)
            {
                suggestedFileName = "AGEPC.rtc";
                desc = "Provider Credits Report";
                report = new RptRecordBuilder(suggestedFileName, desc, runOnServer);
                this.FillReportDodaRec(today, report, agingData);
                report.SaveReportRecord();
            }
        }

        private void FillReportDodaRec(DateTime today, RptRecordBuilder theReport, AgingReportData agingData)
        {
            string settingsString = String.Empty;

            // The record's Report_Date is the given day converted to the Rallato date format.
            theReport._dodaRec.Report_Date = RALLATODateConverter.ToRallatoDate(today);

            // The same helper is called for the start and end of each range, with true for the
            // lower bound and false for the upper.
            settingsString = Utilities.GetSettingsString(agingData.GuarFrom, true, 59);
            theReport._dodaRec.SetPatient_Start(settingsString);

            settingsString = Utilities.GetSettingsString(agingData.GuarTo, false, 59);
            // Trailing tildes are added to the guarantor end value only, before it is stored.
            settingsString = Utilities.AddTrailingTildes(settingsString);
            theReport._dodaRec.SetPatient_End(settingsString);

            // Birthday_Start receives the as-of date only when CalculateAgedBalanceAsOf is set;
            // otherwise it keeps whatever value the builder gave it.
            if (agingData.CalculateAgedBalanceAsOf)
            {
                // The offset and unit settings are turned into a date before today, the same way
                // the last-payment cutoff is computed below.
                DateTime AsOf = RecurrancePatternExtensionHelper.GetAdjustedOffsetToPriorDate(agingData.CalculateAgedBalanceAsOfOffset, agingData.CalculateAgedBalanceAsOfUnits, today);
                theReport._dodaRec.Birthday_Start = RALLATODateConverter.ToRallatoDate(AsOf);
            }

            theReport._dodaRec.SetPat_Idx2_Start(Utilities.GetCapitalizedLastName(agingData.GuarFrom, true));
            theReport._dodaRec.SetPat_Idx2_End(Utilities.GetCapitalizedLastName(agingData.GuarTo, false));
            settingsString = Utilities.GetSettingsString(agingData.ProviderFrom, true, 5);
            theReport._dodaRec.SetProvider_Start(settingsString);
            settingsString = Utilities.GetSettingsString(agingData.ProviderTo, false, 5);
            theReport._dodaRec.SetProvider_End(settingsString);
            theReport._dodaRec.Bill_Code_Start = Utilities.GetBillingType(agingData.BillingTypeFrom, true);
            theReport._dodaRec.Bill_Code_End = Utilities.GetBillingType(agingData.BillingTypeTo, false);
            theReport._dodaRec.Balance_Due_Start = Utilities.GetMoneyFromString(agingData.MinBalToPrint, false);

            // Last_Pay_End is always filled, computed from LastPaymentBeforeOffset and
            // LastPaymentBeforeUnits counted back from today.
            DateTime cutoff = RecurrancePatternExtensionHelper.GetAdjustedOffsetToPriorDate(agingData.LastPaymentBeforeOffset, agingData.LastPaymentBeforeUnits, today);
            theReport._dodaRec.Last_Pay_End = RALLATODateConverter.ToRallatoDate(cutoff);

            // The stored value is MinimumDaysPastDue plus one, so a setting of 0 is stored as 1
            // and a setting of 30 as 31.
            theReport._dodaRec.Fin_Charge_Percent = (byte)agingData.MinimumDaysPastDue;
            theReport._dodaRec.Fin_Charge_Percent += 1;
            // The sort option is stored as its numeric value cast to a byte.
            theReport._dodaRec.Med_Alerts_Start = (byte)agingData.AgingSortOptions;

            // Med_Alerts_End holds the print-guarantor-note choice as 0 or 1.
            theReport._dodaRec.Med_Alerts_End = 0;
            if (agingData.PrintGuarNote)
                theReport._dodaRec.Med_Alerts_End = 1;

            // The output file name from the settings goes into the Employer_Start field.
            theReport._dodaRec.SetEmployer_Start(agingData.FileName);

        }

        #endregion


    }
}

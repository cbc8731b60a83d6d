/*
 * Schedules and builds the insurance claim aging report. InsuranceAgingData holds the filter
 * settings, which default to "<ALL>" ranges, and builds the summary line. InsuranceAgingManager
 * keeps no state and round-trips that data as XML. GetRunSettingsString overlays previous bytes on
 * the defaults, shows the report form, then serializes and describes the result; ProcessTask
 * deserializes the bytes and calls CreateReports with today's date. CreateReports writes each
 * setting into a report record field, several of which carry flags unrelated to their names, and
 * then saves the record.
 */
#region Namespace Declarations

using Rallato.Common.RecurringTasks;
using Rallato.Common.PartnerComponents;
using Rallato.LegacyReports;
using Rallato.Office.API.Forms;
using Rallato.Office.API.Properties;
using Rallato.Persist.Core;
using Rallato.PORep;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Rallato.Shared.Legacy;
using Rallato.Common.Security;
using Rallato.Controls.Office;

#endregion

namespace Rallato.Office.API.Managers
{
    /// <summary>
    /// XmlSerializer runs the constructor before setting properties, so any element missing from
    /// stored XML keeps the default assigned there.
    /// </summary>
    public class InsuranceAgingData
    {
        #region Properties
        public EReportType ReportType { get; set; }
        public String PatientFrom { get; set; }
        public String PatientTo { get; set; }
        public String ProviderFrom { get; set; }
        public String ProviderTo { get; set; }
        public String InsCarrierFrom { get; set; }
        public String InsCarrierTo { get; set; }
        public EDaysPastDue MinimumDaysPastDue { get; set; }
        public Boolean ExcludePartialPaidClaims { get; set; }
        public Boolean PrintToFile { get; set; }
        public String FileName { get; set; }
        public Boolean PrintStatusNotes { get; set; }
        #endregion

        #region Constructor
        public InsuranceAgingData()
        {
            // "<ALL>" is the marker that BuildLineDescription and GetInsInfo compare against for
            // an unbounded range end.
            string ALL = "<ALL>";

            ReportType = EReportType.DentalReport;
            PatientFrom = ALL;
            PatientTo = ALL;
            ProviderFrom = ALL;
            ProviderTo = ALL;
            InsCarrierFrom = ALL;
            InsCarrierTo = ALL;
            MinimumDaysPastDue = EDaysPastDue.Over0;
            ExcludePartialPaidClaims = false;
            PrintToFile = false;
            FileName = String.Empty;
            PrintStatusNotes = false;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// For example, Medical, all providers and insurers, patients "SMITH" to "&lt;ALL&gt;",
        /// Over30 and partial claims excluded give "Medical, Prov:All, Pat:SMITH-All, Ins:All,
        /// Overdue:30 days, Exclude Partially Paid Claims".
        /// </summary>
        public String BuildLineDescription()
        {
            String retStr = String.Empty;

            string ALL = "<ALL>", all = "All";

            switch (ReportType)
            {
                // DentalReport and any value not listed both produce "Dental".
                case EReportType.DentalReport:
                default:
                    retStr += "Dental, ";
                    break;
                case EReportType.MedicalReport:
                    retStr += "Medical, ";
                    break;
            }
            // Providers are mapped to "All" before the test, so both ends being "<ALL>" give
            // "Prov:All" and a single "<ALL>" end shows as "All" in the range.
            string prov1 = ProviderFrom == ALL ? all : ProviderFrom, prov2 = ProviderTo == ALL ? all : ProviderTo;

            if (prov1 == all && prov2 == all)
            {
                retStr += "Prov:All, ";
            }
            else
            {
                retStr = retStr + "Prov:" + prov1 + "-" + prov2 + ", ";
            }

            if (PatientFrom == ALL && PatientTo == ALL)
            {
                retStr += "Pat:All, ";
            }
            else
            {
                string pat1 = PatientFrom == ALL ? all : PatientFrom, pat2 = PatientTo == ALL ? all : PatientTo;
                retStr = retStr + "Pat:" + pat1 + "-" + pat2 + ", ";
            }


            if (InsCarrierFrom == ALL && InsCarrierTo == ALL)
            {
                retStr += "Ins:All, ";
            }
            else
            {
                string ins1 = InsCarrierFrom == ALL ? all : InsCarrierFrom, ins2 = InsCarrierTo == ALL ? all : InsCarrierTo;
                retStr = retStr + "Ins:" + ins1 + "-" + ins2 + ", ";
            }

            // Only these four values add an overdue part; any other value adds nothing.
            if (MinimumDaysPastDue == EDaysPastDue.Over0)
            {
                retStr += "Overdue:0 days, ";
            }
            else if (MinimumDaysPastDue == EDaysPastDue.Over30)
            {
                retStr += "Overdue:30 days, ";
            }
            else if (MinimumDaysPastDue == EDaysPastDue.Over60)
            {
                retStr += "Overdue:60 days, ";
            }
            else if (MinimumDaysPastDue == EDaysPastDue.Over90)
            {
                retStr += "Overdue:90 days, ";
            }

            if (ExcludePartialPaidClaims == true)
            {
                retStr += "Exclude Partially Paid Claims, ";
            }

            if (PrintStatusNotes == true)
            {
                retStr += "Print Notes, ";
            }

            if (PrintToFile == true)
            {
                retStr += "Print To File, ";
            }

            // Removes the separator left by the last part added.
            if (retStr.EndsWith(", "))
                retStr = retStr.Substring(0, retStr.Length - 2);

            return retStr;
        }
        #endregion
    }

    public class InsuranceAgingManager : IRecurringTaskRegisterable, IRecurringTaskManager
    {
        /// <summary>
        /// Holds no fields; every method works on InsuranceAgingData passed in or built locally.
        /// </summary>
        public InsuranceAgingManager()
        {
        }

        #region IRecurringTaskRegisterable Members

        public string Title
        {
            get { return "Insurance Claim Aging Report"; }
        }

        public string GUID
        {
            get { return "E0BA4A9A-73EF-4BFC-94AA-CA606735628C"; }
        }

        public Bitmap IconImage
        {
            get { return Resources.Ins_Aging_Report_32; }
        }

        public string Description
        {
            // Yields "Schedule an Insurance Claim Aging Report".
            get { return "Schedule an " + Title; }
        }

        public string Category
        {
            get { return "Ledger Reports"; }
        }

        public Decimal Version
        {
            get { return 1M; }
        }

        public short Priority
        {
            get { return 5; }
        }
        #endregion

        #region IRecurringTaskManager Members

        public bool GetRunSettingsString(byte[] lastSettingsData, out byte[] settingsData, out string lineDescription)
        {
            bool result = false;
            settingsData = null;
            lineDescription = string.Empty;

            try
            {
                // The deserialization result is ignored, so null, empty or unreadable previous
                // bytes leave the defaults in place.
                InsuranceAgingData localSettingsData = new InsuranceAgingData();
                ReconstituteInsuranceAgingData(lastSettingsData, ref localSettingsData);

                // If Launch returns null, serialization yields null bytes and the description call
                // then throws, which the catch turns into a false result.
                InsuranceAgingData data = InsuranceAgingReport.Launch(localSettingsData);
                settingsData = SerializeInsuranceAgingData(ref data);

                lineDescription = data.BuildLineDescription();

                if (settingsData != null)
                    result = true;
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Error in GetRunSettingsString for Insurance Aging report: " + ex.Message);
            }

            return result;
        }

        public bool ProcessTask(byte[] settingsData, AddLogData addLogEntryCallback, LifePulse stillAliveCallback)
        {
            bool result = false;

            StandardizedLogHandler StdAddLogDataCallback = new StandardizedLogHandler(addLogEntryCallback);

            try
            {
                // Null settings return false without any log entry.
                if (settingsData != null)
                {
                    InsuranceAgingData theData = new InsuranceAgingData();
                    if (ReconstituteInsuranceAgingData(settingsData, ref theData))
                    {
                        // CreateReports returns nothing, so success means only that no exception
                        // was thrown; the date is the local DateTime.Today.
                        this.CreateReports(DateTime.Today, theData);
                        result = true;
                    }
                    else
                    {
                        StdAddLogDataCallback.LogError("Unable to unpack insurance aging report settings");
                    }
                }
            }
            catch (Exception ex)
            {
                StdAddLogDataCallback.LogExceptionError("Insurance Aging Report exception", ex);
            }

            return result;
        }

        public bool CheckUserRights()
        {
            return Password.CheckRights(EPermission.InsAgingReport);
        }

        #endregion

        #region Private methods
        private byte[] SerializeInsuranceAgingData(ref InsuranceAgingData theData)
        {
            byte[] serializedData = null;
            try
            {
                XmlSerializer serializer = new XmlSerializer(theData.GetType());
                MemoryStream ms = new MemoryStream();
                XmlTextWriter xmlWriter = new XmlTextWriter(ms, Encoding.UTF8);
                if (xmlWriter.Settings != null)
                {
                    xmlWriter.Settings.OmitXmlDeclaration = true;
                    xmlWriter.Settings.NamespaceHandling = NamespaceHandling.OmitDuplicates;
                }
                // An XmlSerializerNamespaces holding only the empty name stops the serializer from
                // adding its default xsi and xsd declarations.
                serializer.Serialize(xmlWriter, theData, new XmlSerializerNamespaces(new XmlQualifiedName[] { XmlQualifiedName.Empty }));
                // ToArray returns only the bytes written, without the unused part of the
                // internal buffer.
                serializedData = ms.ToArray();
                xmlWriter.Close();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("There was an error generating the settings XML string : " + ex.Message);
            }

            return serializedData;
        }

        /// <summary>
        /// Null bytes make the MemoryStream constructor throw inside the try, so they return false;
        /// the caller's object is replaced only after Deserialize succeeds.
        /// </summary>
        private static bool ReconstituteInsuranceAgingData(byte[] serializeData, ref InsuranceAgingData insuranceAgingData)
        {
            bool result = false;
            try
            {
                using (MemoryStream ms = new MemoryStream(serializeData))
                {
                    XmlSerializer ds = new XmlSerializer(typeof(InsuranceAgingData));
                    insuranceAgingData = (InsuranceAgingData)ds.Deserialize(ms);
                    result = true;
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Error Reconstituting Insurance Aging report: " + ex.Message);
            }
            return result;
        }

        public void CreateReports(DateTime today, InsuranceAgingData insuranceAgingData)
        {
            // Both report types share one template and differ by title and by the AttachRpt flag
            // set in FillReportDodaRec.
            string docNameColumnTOC = "INSAGE.rtc";

            string theTitleSpecifier = "Dental Insurance Claim Aging Report";
            if (insuranceAgingData.ReportType == EReportType.MedicalReport)
                theTitleSpecifier = "Medical Insurance Claim Aging Report";

            bool autoPrint = false;
            RptRecordBuilder theReport = new RptRecordBuilder(docNameColumnTOC, theTitleSpecifier, autoPrint);

            FillReportDodaRec(today, theReport, insuranceAgingData);

            // The save result is discarded, so a failed save does not fail the task.
            theReport.SaveReportRecord();
        }

        private void FillReportDodaRec(DateTime today, RptRecordBuilder theReport, InsuranceAgingData insuranceAgingData)
        {
            string tempStr = string.Empty;

            theReport._dodaRec.Report_Date = RALLATODateConverter.ToRallatoDate(today);

            // Patient bounds go through GetSettingsString with a width of 59, provider bounds with
            // 5, and the flag selects start or end handling.
            tempStr = Utilities.GetSettingsString(insuranceAgingData.PatientFrom, true, 59);
            theReport._dodaRec.SetPatient_Start(tempStr);
            tempStr = Utilities.GetSettingsString(insuranceAgingData.PatientTo, false, 59);
            // Only the end patient bound is padded; for example, "SMITH" becomes "SMITH" followed
            // by 54 tildes.
            tempStr = AddTrailingTildes(tempStr);
            theReport._dodaRec.SetPatient_End(tempStr);

            // The second patient index range comes from capitalized last names of the same From
            // and To settings.
            theReport._dodaRec.SetPat_Idx2_Start(Utilities.GetCapitalizedLastName(insuranceAgingData.PatientFrom, true));
            theReport._dodaRec.SetPat_Idx2_End(Utilities.GetCapitalizedLastName(insuranceAgingData.PatientTo, false));

            tempStr = Utilities.GetSettingsString(insuranceAgingData.ProviderFrom, true, 5);
            theReport._dodaRec.SetProvider_Start(tempStr);
            tempStr = Utilities.GetSettingsString(insuranceAgingData.ProviderTo, false, 5);
            theReport._dodaRec.SetProvider_End(tempStr);

            string insCoName, groupPlan;

            // Each insurer bound is split into company and group plan; the end bound is fetched
            // again further down.
            GetInsInfo(insuranceAgingData.InsCarrierFrom, true, out insCoName, out groupPlan);
            theReport._dodaRec.SetIns_Co_Start(insCoName);
            theReport._dodaRec.SetGroup_Plan_Start(groupPlan);

            // Use see only unpaid claims if user decides to exclude partially paid claims
            theReport._dodaRec.ASAP_Appointment = insuranceAgingData.ExcludePartialPaidClaims ? (Byte)1 : (Byte)0;

            GetInsInfo(insuranceAgingData.InsCarrierTo, false, out insCoName, out groupPlan);
            theReport._dodaRec.SetIns_Co_End(insCoName);
            theReport._dodaRec.SetGroup_Plan_End(groupPlan);

            // Balance_Due_End carries the print-notes choice: 1 to print, otherwise 0.
            theReport._dodaRec.Balance_Due_End = 0;
            if (insuranceAgingData.PrintStatusNotes)
                theReport._dodaRec.Balance_Due_End = 1;


            // Stores the numeric value of MinimumDaysPastDue plus one; for example, an enum value
            // of 2 is written as 3.
            theReport._dodaRec.Fin_Charge_Percent = (Byte)insuranceAgingData.MinimumDaysPastDue;
            theReport._dodaRec.Fin_Charge_Percent++;


            // Set this flag so the report doesn't try to masquerade as a Medical Insurance Claim
            theReport._dodaRec.AttachRpt = 0;
            if (insuranceAgingData.ReportType == EReportType.MedicalReport)
            {
                theReport._dodaRec.AttachRpt = 1;
            }

            // This is the file name
            theReport._dodaRec.SetEmployer_Start(insuranceAgingData.FileName);
        }

        // Required for odd reason on Patient string fields
        private String AddTrailingTildes(String input)
        {
            // PadRight only adds characters, so input of 59 or more characters comes back
            // unchanged.
            return input.PadRight(59, '~');
        }

        /// <summary>
        /// "&lt;ALL&gt;" gives a single space and an empty plan for the start, and "~" for both on
        /// the end. Otherwise the text is split at commas, so "CarrierA, Group 12" gives "CarrierA"
        /// and "Group 12", with any parts after the second ignored.
        /// </summary>
        private void GetInsInfo(String insCarrier, Boolean forStart, out String insCoName, out String groupPlan)
        {
            insCoName = " ";
            groupPlan = String.Empty;

            if (String.Compare(insCarrier, "<ALL>") == 0)
            {
                if (!forStart)
                {
                    insCoName = "~";
                    groupPlan = "~";
                }
                return;
            }

            String[] tempThing = insCarrier.Split(',');

            if (tempThing.Length != 0)
            {
                insCoName = tempThing[0];
            }

            if (tempThing.Length > 1)
            {
                // Only the plan's leading spaces are trimmed; the company part is kept exactly as
                // split.
                groupPlan = tempThing[1].TrimStart();
            }
        }
        #endregion
    }
}

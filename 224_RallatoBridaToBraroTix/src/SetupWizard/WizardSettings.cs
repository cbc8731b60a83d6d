/*
 * Loads and saves the settings that the setup wizard edits, spread over four stores: an XML file
 * in the data folder, the app settings section named by SETTINGSSECTION, the practice-level
 * WebRscRecord, and the referral upload note record. LoadSettings must run before SaveSettings,
 * because it sets the file path that SaveSettings writes to. When the XML file does not exist yet,
 * LoadSettings imports the older INF entries through GetSettingsFromINF. It then fills the
 * finance, login, referral note and toggle values from the other stores. SaveSettings writes each
 * group back to the same store it was read from, and its XML element order is the order
 * LoadSettings expects when it reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using Rallato.Shared.Nondb;
using Pelnero.Common.Entities;
using Pelnero.Common.DataAccess;

namespace Rallato.BridaTo.BraroTix.SetupWizard
{
    /// <summary>
    /// One instance holds every wizard setting group as public fields, so pages of the wizard can
    /// read and change them directly. LoadSettings fills them and SaveSettings persists them.
    /// </summary>
    [Serializable]
    public class WizardSettings
    {
        /// <summary>
        /// Full path of the XML settings file. It is set only in LoadSettings and is reused by
        /// SaveSettings, so calling SaveSettings on an instance that was never loaded has no path
        /// to write to.
        /// </summary>
        String m_dataPath;

        //Each setting class accessing the connect portion of settings. WebSyncSettings for general, CorrSettings for correspondence, PatUploadSettings for patient info upload, 
        //ReferralSettings for referral info upload, InsTracksettings for claim tracking, and PatQuestSettings for patient questionnaire responses
        //public Class based variables are used instead of properties to keep variables together in the same class for easy access.  Using properties lumps them
        //together in the same class.
        public WebSyncClass WebSyncSettings = new WebSyncClass();
        /// <summary>
        /// The confirm status values kept in the XML file, plus the list of correspondence filters
        /// held separately in CorrTypesList.
        /// </summary>
        public CorrClass CorrSettings = new CorrClass();
        /// <summary>
        /// Filters in the order they were read, each given a typeID equal to its position (0, 1,
        /// 2...). LoadSettings and GetSettingsFromINF add to this list without clearing it, so a
        /// second load on the same instance appends the entries a second time.
        /// </summary>
        public List<CorrespondenceFilters> CorrTypesList = new List<CorrespondenceFilters>();
        /// <summary>
        /// Kept in the PatUploadSettings section of the XML file, or built from the PatUpload INF
        /// entry on first import.
        /// </summary>
        public PatUploadClass PatUploadSettings = new PatUploadClass();
        /// <summary>
        /// Kept in the PatQuestUploadSettings XML section. The INF import does not set it, so on
        /// first import it keeps the values the new object starts with.
        /// </summary>
        public PatQuestClass PatQuestUploadSettings = new PatQuestClass();
        /// <summary>
        /// Not kept in the XML file. It is read from and written to the practice-level
        /// WebRscRecord.
        /// </summary>
        public PatFinanceClass PatFinanceSettings = new PatFinanceClass();
        /// <summary>
        /// Mostly kept in XML, but referralNote is stored in the ReferralUploadNoteRecord instead.
        /// </summary>
        public ReferralClass ReferralSettings = new ReferralClass();
        /// <summary>
        /// Kept in the InsTrackSettings XML section. GetSettingsFromINF fills it with fixed
        /// defaults when the ClaimTracking INF entry is empty.
        /// </summary>
        public InsTrackClass InsTrackSettings = new InsTrackClass();


        //Additional settings used by hidden portion of settings.
        public int keepLogDays { get; set; } = 14;
        /// <summary>
        /// Written to and read from the general group of the XML file. On first import it comes
        /// from the CommTypes/FilterID INF value.
        /// </summary>
        public int lastFilterIDUsed { get; set; }
        /// <summary>
        /// Round-trips through the XML file as "True"/"False" text, which Convert.ToBoolean parses
        /// back.
        /// </summary>
        public bool completedOnce { get; set; }
        /// <summary>
        /// Filled by LoadSettings from BridaToLegacyLink.GetIdentPath. SaveSettings never writes
        /// it.
        /// </summary>
        public string webServer { get; set; }

        /// <summary>
        /// App settings section holding the upload and download toggles and the start time. Both
        /// load and save use it.
        /// </summary>
        private const string SETTINGSSECTION = "Ident\\WebSync";

        /// <summary>
        /// Reads the WebSyncSettings.xml file into each settings variable.
        /// </summary>
        /// <returns></returns>
        public Boolean LoadSettings()
        {

            // The file name is appended directly to the configured folder, so the folder value has
            // to end with a backslash. The literal path is only used when the General/Path setting
            // is not found.
            m_dataPath = RegFuncs.GetAppSettingsString("General", "Path", "C:\\Program Files\\Pelnero\\Data\\");
            m_dataPath += "WebSyncSettings.xml";

            // With no XML file there is nothing to parse, so the filters and upload settings come
            // from the INF entries instead. The database and app settings reads further down still
            // run either way.
            if (File.Exists(m_dataPath) == false)
            {
                GetSettingsFromINF();
            }
            else
            {
                //Backup versions between BridaTo2 and BridaTo3 required quick hack change to account for the addition of the keepLogDays setting, and add-in on upload
                //confirm status appointments.
                StreamReader sr = new StreamReader(m_dataPath);
                // The whole file is read as text only to test for two element names, so the parser
                // below can tell whether it is safe to look for them.
                String fd = sr.ReadToEnd();
                sr.Close();
                // Older files lack these elements. Searching forward for a missing element would
                // move the reader to the end of the file and make every later read fail, so each
                // optional element is read only when its name appears in the text.
                Boolean contains = fd.Contains("keepLogDays");
                Boolean contains2 = fd.Contains("<uploadConfirmStatuses>");
                if (!contains)
                {
                    // Same 14-day value as the field initializer, assigned again here for files
                    // that were written before keepLogDays existed.
                    keepLogDays = 14;   //default setting if missing.
                }
                //Load settings from the XML settings file.
                XmlReaderSettings serverDataReaderSettings = new XmlReaderSettings();
                // Comments and whitespace nodes are skipped so that each ReadString returns just
                // the element's text.
                serverDataReaderSettings.IgnoreComments = true;
                serverDataReaderSettings.IgnoreWhitespace = true;

                // First pass: reads the single-valued settings. ReadToFollowing only moves
                // forward, so the names must be requested in the same order SaveSettings writes
                // them. That order is what picks the right provFrom, provTo, primaryProv and
                // billingTypes when those names appear in more than one section.
                using (XmlReader reader = XmlReader.Create(m_dataPath, serverDataReaderSettings))
                {
                    try
                    {
                        // Moves onto the root element so the following searches start inside the
                        // document.
                        reader.Read();
                        reader.ReadToFollowing("completedOnce");
                        // "True"/"False" text as written by bool.ToString. An empty or missing
                        // value makes Convert.ToBoolean throw, which ends the whole first pass in
                        // the catch below.
                        completedOnce = Convert.ToBoolean(reader.ReadString());
                        reader.ReadToFollowing("lastFilterIDUsed");
                        lastFilterIDUsed = Convert.ToInt32(reader.ReadString());
                        // Read only when the text scan found it; otherwise keepLogDays keeps the
                        // 14 set above.
                        if (contains == true) { reader.ReadToFollowing("keepLogDays"); keepLogDays = Convert.ToInt32(reader.ReadString()); }
                        // Moving to the section start first means confirmStatus is searched inside
                        // CorrSettings.
                        reader.ReadToFollowing("CorrSettings");
                        reader.ReadToFollowing("confirmStatus");
                        // In files without uploadConfirmStatuses, this single value also becomes
                        // the upload status list below.
                        CorrSettings.confirmStatus = Convert.ToInt32(reader.ReadString());
                        // When the element is absent, the single status is copied as text. For
                        // example, confirmStatus 2 gives UploadConfirmStatuses "2".
                        if (contains2 == true) { reader.ReadToFollowing("uploadConfirmStatuses"); CorrSettings.UploadConfirmStatuses = reader.ReadString(); }
                        else { CorrSettings.UploadConfirmStatuses = CorrSettings.confirmStatus.ToString();}
                        // Jumping to this section also skips over the CorrFilter blocks nested in
                        // CorrSettings, whose primaryProv, apptProv and billingTypes children
                        // would otherwise be matched here. The second pass reads those blocks.
                        reader.ReadToFollowing("PatUploadSettings");
                        reader.ReadToFollowing("ledgerTrans");
                        PatUploadSettings.ledgerTrans = Convert.ToBoolean(reader.ReadString());
                        reader.ReadToFollowing("transValue");
                        Int32 check = Convert.ToInt32(reader.ReadString());
                        // A stored 0 is turned into 1, so the transaction range is never zero. For
                        // example, "0" gives 1 and "3" stays 3.
                        PatUploadSettings.transValue = check == 0 ? 1 : check;
                        reader.ReadToFollowing("transUnits");
                        PatUploadSettings.transUnits = reader.ReadString();
                        reader.ReadToFollowing("listIndBal");
                        PatUploadSettings.listIndBal = Convert.ToBoolean(reader.ReadString());
                        reader.ReadToFollowing("acctInfo");
                        PatUploadSettings.acctInfo = Convert.ToBoolean(reader.ReadString());
                        reader.ReadToFollowing("payAgreeInfo");
                        PatUploadSettings.payAgreeInfo = Convert.ToBoolean(reader.ReadString());
                        reader.ReadToFollowing("patMessage");
                        PatUploadSettings.patMessage = reader.ReadString();
                        reader.ReadToFollowing("treatmentPlan");
                        PatUploadSettings.treatmentPlan = Convert.ToBoolean(reader.ReadString());
                        reader.ReadToFollowing("incEstimates");
                        PatUploadSettings.incEstimates = Convert.ToBoolean(reader.ReadString());
                        reader.ReadToFollowing("incCaseNote");
                        PatUploadSettings.incCaseNote = Convert.ToBoolean(reader.ReadString());
                        reader.ReadToFollowing("useFriendlyDesc");
                        PatUploadSettings.useFriendlyDesc = Convert.ToBoolean(reader.ReadString());
                        reader.ReadToFollowing("apptData");
                        PatUploadSettings.apptData = Convert.ToBoolean(reader.ReadString());
                        reader.ReadToFollowing("provFrom");
                        PatUploadSettings.provFrom = reader.ReadString();
                        reader.ReadToFollowing("provTo");
                        PatUploadSettings.provTo = reader.ReadString();
                        // This is the first billingTypes after the PatUploadSettings start, so it
                        // belongs to this section and not to PatQuestUploadSettings.
                        reader.ReadToFollowing("billingTypes");
                        PatUploadSettings.billingTypes = reader.ReadString();

                        // The section jump keeps the primaryProv, apptProv and billingTypes
                        // searches below inside the questionnaire settings.
                        reader.ReadToFollowing("PatQuestUploadSettings");
                        reader.ReadToFollowing("existQuestForms");
                        PatQuestUploadSettings.existQuestForms = reader.ReadString();
                        reader.ReadToFollowing("existQuestMsg");
                        PatQuestUploadSettings.existQuestMsg = reader.ReadString();
                        reader.ReadToFollowing("uploadPrevResp");
                        PatQuestUploadSettings.uploadPrevResp = Convert.ToBoolean(reader.ReadString());
                        reader.ReadToFollowing("billingTypes");
                        PatQuestUploadSettings.billingTypes = reader.ReadString();
                        reader.ReadToFollowing("primaryProv");
                        PatQuestUploadSettings.primaryProv = reader.ReadString();
                        reader.ReadToFollowing("apptProv");
                        PatQuestUploadSettings.apptProv = reader.ReadString();
                        reader.ReadToFollowing("apptFrom");
                        // Whole-number offsets. Their units are the separate apptFromUnits and
                        // apptToUnits strings read just below.
                        PatQuestUploadSettings.apptFrom = Convert.ToInt32(reader.ReadString());
                        reader.ReadToFollowing("apptTo");
                        PatQuestUploadSettings.apptTo = Convert.ToInt32(reader.ReadString());
                        reader.ReadToFollowing("apptFromUnits");
                        PatQuestUploadSettings.apptFromUnits = reader.ReadString();
                        reader.ReadToFollowing("apptToUnits");
                        PatQuestUploadSettings.apptToUnits = reader.ReadString();
                        reader.ReadToFollowing("newQuestForms");
                        PatQuestUploadSettings.newQuestForms = reader.ReadString();
                        reader.ReadToFollowing("newQuestMsg");
                        PatQuestUploadSettings.newQuestMsg = reader.ReadString();

                        // Referral settings follow in the exact element order that SaveSettings
                        // writes them.
                        reader.ReadToFollowing("ReferralSettings");
                        reader.ReadToFollowing("refValue");
                        ReferralSettings.refValue = Convert.ToInt32(reader.ReadString());
                        reader.ReadToFollowing("refUnits");
                        ReferralSettings.refUnits = reader.ReadString();
                        reader.ReadToFollowing("skipDups");
                        ReferralSettings.skipDups = Convert.ToBoolean(reader.ReadString());
                        reader.ReadToFollowing("incPerioDate");
                        ReferralSettings.incPerioDate = Convert.ToBoolean(reader.ReadString());
                        reader.ReadToFollowing("incMedAlerts");
                        ReferralSettings.incMedAlerts = Convert.ToBoolean(reader.ReadString());
                        reader.ReadToFollowing("incDentalIns");
                        ReferralSettings.incDentalIns = Convert.ToBoolean(reader.ReadString());
                        reader.ReadToFollowing("incMedIns");
                        ReferralSettings.incMedIns = Convert.ToBoolean(reader.ReadString());
                        reader.ReadToFollowing("usePatProv");
                        ReferralSettings.usePatProv = Convert.ToBoolean(reader.ReadString());
                        reader.ReadToFollowing("useProv");
                        ReferralSettings.useProv = reader.ReadString();
                        reader.ReadToFollowing("incProgressNotes");
                        ReferralSettings.incProgressNotes = Convert.ToBoolean(reader.ReadString());
                        reader.ReadToFollowing("pnFromValue");
                        ReferralSettings.pnFromValue = Convert.ToInt32(reader.ReadString());
                        reader.ReadToFollowing("pnFromUnits");
                        ReferralSettings.pnFromUnits = reader.ReadString();
                        reader.ReadToFollowing("pnToValue");
                        ReferralSettings.pnToValue = Convert.ToInt32(reader.ReadString());
                        reader.ReadToFollowing("pnToUnits");
                        ReferralSettings.pnToUnits = reader.ReadString();
                        reader.ReadToFollowing("pnIncCompleted");
                        ReferralSettings.pnIncCompleted = Convert.ToBoolean(reader.ReadString());
                        reader.ReadToFollowing("pnIncExisting");
                        ReferralSettings.pnIncExisting = Convert.ToBoolean(reader.ReadString());
                        reader.ReadToFollowing("pnIncConditions");
                        ReferralSettings.pnIncConditions = Convert.ToBoolean(reader.ReadString());
                        reader.ReadToFollowing("pnIncTreatmentPlan");
                        ReferralSettings.pnIncTreatmentPlan = Convert.ToBoolean(reader.ReadString());
                        // The element is named pnIncEntireTreatmentPlan in the file but maps to
                        // the pnIncEntireTP field. Both load and save use this same pairing.
                        reader.ReadToFollowing("pnIncEntireTreatmentPlan");
                        ReferralSettings.pnIncEntireTP = Convert.ToBoolean(reader.ReadString());
                        reader.ReadToFollowing("pnIncOnlyTP");
                        ReferralSettings.pnIncOnlyTP = Convert.ToBoolean(reader.ReadString());
                        reader.ReadToFollowing("pnIncProcedureNotes");
                        ReferralSettings.pnIncProcedureNotes = Convert.ToBoolean(reader.ReadString());
                        reader.ReadToFollowing("pnIncClinicalNotes");
                        ReferralSettings.pnIncClinicalNotes = Convert.ToBoolean(reader.ReadString());
                        reader.ReadToFollowing("incRefNote");
                        ReferralSettings.incRefNote = Convert.ToBoolean(reader.ReadString());

                        // provFrom and provTo also exist in PatUploadSettings. Since that section
                        // is already passed, the searches below find the ones in InsTrackSettings.
                        reader.ReadToFollowing("InsTrackSettings");
                        reader.ReadToFollowing("provFrom");
                        InsTrackSettings.provFrom = reader.ReadString();
                        reader.ReadToFollowing("provTo");
                        InsTrackSettings.provTo = reader.ReadString();
                        reader.ReadToFollowing("overZero");
                        InsTrackSettings.overZero = Convert.ToBoolean(reader.ReadString());
                        reader.ReadToFollowing("over30");
                        InsTrackSettings.over30 = Convert.ToBoolean(reader.ReadString());
                        reader.ReadToFollowing("over60");
                        InsTrackSettings.over60 = Convert.ToBoolean(reader.ReadString());
                        reader.ReadToFollowing("over90");
                        InsTrackSettings.over90 = Convert.ToBoolean(reader.ReadString());
                        reader.ReadToFollowing("insCarrierFrom");
                        InsTrackSettings.insCarrierFrom = reader.ReadString();
                        reader.ReadToFollowing("insCarrierTo");
                        InsTrackSettings.insCarrierTo = reader.ReadString();
                        reader.ReadToFollowing("incPretreatEst");
                        InsTrackSettings.incPretreatEst = Convert.ToBoolean(reader.ReadString());
                        //Added with BridaTo3.  Need to handle it if it isn't there, which is what this statement is here for to handle the scenario where it is not there.
                        if (reader.ReadToFollowing("endYears") == false) { InsTrackSettings.endYear = true; } else { InsTrackSettings.endYear = Convert.ToBoolean(reader.ReadString()); }
                        // A failed search for endYears leaves the reader at the end of the file,
                        // so years is then missing too and both take their defaults: endYear true
                        // and years 1.
                        if (reader.ReadToFollowing("years") == false) { InsTrackSettings.years = 1; } else { InsTrackSettings.years = Convert.ToInt32(reader.ReadString()); }
                    }
                    catch (Exception e)
                    {
                        // Any parse or XML error shows the exception text and stops this pass.
                        // Fields already read keep their new values, the rest keep what they held
                        // before, and loading goes on to the filter pass.
                        MessageBox.Show(e.ToString());
                    }
                }

                // Second pass on a fresh reader from the start of the file. The CorrFilter blocks
                // are nested in CorrSettings, before the sections the first pass jumped to, so
                // they need their own scan.
                using (XmlReader reader = XmlReader.Create(m_dataPath, serverDataReaderSettings))
                {
                    try
                    {
                        reader.Read();
                        Boolean found = reader.ReadToFollowing("CorrFilter");
                        // The typeID element that SaveSettings writes is not read back. Each
                        // filter's typeID is its position in the file instead, so a file with
                        // three filters always gives IDs 0, 1 and 2.
                        var typeID = 0;
                        while (found)
                        {
                            CorrespondenceFilters filtersNode = new CorrespondenceFilters();
                            filtersNode.typeID = typeID;
                            // The children are searched for in the order SaveSettings writes them.
                            // Each search lands on the next matching element after the current
                            // one.
                            reader.ReadToFollowing("filterID");
                            filtersNode.filterID = Convert.ToInt32(reader.ReadString());
                            reader.ReadToFollowing("corrName");
                            filtersNode.corrName = reader.ReadString();
                            reader.ReadToFollowing("apptRange");
                            filtersNode.apptRange = Convert.ToBoolean(reader.ReadString());
                            reader.ReadToFollowing("daysBefore");
                            filtersNode.daysBefore = Convert.ToInt32(reader.ReadString());
                            reader.ReadToFollowing("ccAttached");
                            filtersNode.ccAttached = reader.ReadString();
                            reader.ReadToFollowing("corrTemplate");
                            filtersNode.corrTemplate = Convert.ToInt32(reader.ReadString());
                            reader.ReadToFollowing("ccRange");
                            filtersNode.ccRange = Convert.ToBoolean(reader.ReadString());
                            reader.ReadToFollowing("ccDueWhen");
                            filtersNode.ccDueWhen = reader.ReadString();
                            reader.ReadToFollowing("ccTypes");
                            filtersNode.ccTypes = reader.ReadString();
                            reader.ReadToFollowing("primaryProv");
                            filtersNode.primaryProv = reader.ReadString();
                            reader.ReadToFollowing("apptProv");
                            filtersNode.apptProv = reader.ReadString();
                            reader.ReadToFollowing("billingTypes");
                            filtersNode.billingTypes = reader.ReadString();
                            reader.ReadToFollowing("byAge");
                            filtersNode.byAge = Convert.ToBoolean(reader.ReadString());
                            reader.ReadToFollowing("under");
                            filtersNode.under = Convert.ToBoolean(reader.ReadString());
                            reader.ReadToFollowing("age");
                            filtersNode.age = Convert.ToInt32(reader.ReadString());
                            // The filter is added only after all its fields are parsed, so a
                            // filter that fails partway is not added.
                            CorrTypesList.Add(filtersNode);
                            typeID++;
                            // The loop ends when there are no more CorrFilter elements. A file
                            // with no filters leaves the list empty.
                            found = reader.ReadToFollowing("CorrFilter");
                        }

                    }
                    catch (Exception e)
                    {
                        // An error here shows the exception and leaves in the list only the
                        // filters that were completed before it.
                        MessageBox.Show(e.ToString());
                    }
                }
            }


            //Load PatFinance settings from WebRsc table
            WebRscRecord webRscDR = new WebRscRecord("-PR-");  //Practice Level Record        
            // These values come from the practice-level WebRscRecord whether or not the XML file
            // existed.
            PatFinanceSettings.merchantNo = webRscDR.MerchantId;
            PatFinanceSettings.cardPmt = webRscDR.CCPayType;
            PatFinanceSettings.cardCredit = webRscDR.CCCreditType;

            //Userid and password stored in WebSync record, updated only when testing connection in connectwizard.
            WebSyncSettings.userID = webRscDR.UserId;
            // The login is read from the same record. SaveSettings writes these fields back along
            // with the finance values.
            WebSyncSettings.password = webRscDR.Password;


            // The note record is looked up with key values 99 and 1. A null Text leaves
            // referralNote as it was, and SaveSettings uses the same null test to choose between
            // insert and update.
            ReferralUploadNoteRecord note = new ReferralUploadNoteRecord((short)99, 1);
            if (note.Text != null)  ReferralSettings.referralNote = note.Text;  //Load referral note from ReferralUploadNote table

            // Each toggle defaults to false when its value is not in the section.
            this.WebSyncSettings.correspondenceUpload = RegFuncs.GetAppSettingsBool(SETTINGSSECTION, "CorrUl", false);
            this.WebSyncSettings.patientUpload = RegFuncs.GetAppSettingsBool(SETTINGSSECTION, "PatientUl", false);
            this.WebSyncSettings.patQuestUpload = RegFuncs.GetAppSettingsBool(SETTINGSSECTION, "PatQuestUl", false);
            this.WebSyncSettings.referralUpload = RegFuncs.GetAppSettingsBool(SETTINGSSECTION, "ReferralUl", false);
            this.WebSyncSettings.insClaimTrackUpload = RegFuncs.GetAppSettingsBool(SETTINGSSECTION, "ClaimTracking", false);
            this.WebSyncSettings.downloadPatInfoChgs = RegFuncs.GetAppSettingsBool(SETTINGSSECTION, "DlPatientChanges", false);
            this.WebSyncSettings.downloadApptStatus = RegFuncs.GetAppSettingsBool(SETTINGSSECTION, "DlApptConfirm", false);
            this.WebSyncSettings.bridatoUpdates = RegFuncs.GetAppSettingsBool(SETTINGSSECTION, "tbUpdates", false);
            this.WebSyncSettings.LauncheCentral = RegFuncs.GetAppSettingsBool(SETTINGSSECTION, "LauncheCentral", false);
            // Filled on every load. This value is not written back anywhere in this class.
            webServer = BridaToLegacyLink.GetIdentPath();
            this.WebSyncSettings.startTime = (int)RegFuncs.GetAppSettingsInt(SETTINGSSECTION, "StartTime", 4294967295);
            // Any start time of zero or below turns off automatic runs and is stored as 0. For
            // example, -1 becomes 0 with doNotRunAuto true, and 300 stays 300 with doNotRunAuto
            // false.
            if (WebSyncSettings.startTime <= 0)
            {
                WebSyncSettings.doNotRunAuto = true;
                WebSyncSettings.startTime = 0;
            }
            else if (WebSyncSettings.startTime > 0) WebSyncSettings.doNotRunAuto = false;

            // Returns true on every path that gets this far. Errors either show a message box
            // above or throw out of the method, as an INF import failure does.
            return true;
        }


        //Save each setting class into the XML file format
        public Boolean SaveSettings()
        {
            // Four-space indentation keeps the file readable. The reader ignores whitespace, so it
            // has no effect on loading.
            XmlWriterSettings ws = new XmlWriterSettings();
            ws.Indent = true;
            ws.IndentChars = "    ";

            // Overwrites the file at the path LoadSettings stored. The element order below must
            // stay in step with the forward-only reads in LoadSettings.
            using (XmlWriter writer = XmlWriter.Create(m_dataPath, ws))
            {
                // Root element. LoadSettings never checks its name; it only searches for the child
                // elements.
                writer.WriteStartElement("dxwebsettings");

                // keepLogDays is always written, so after one save the file passes the keepLogDays
                // text check on every later load.
                writer.WriteStartElement("general");
                writer.WriteElementString("completedOnce", completedOnce.ToString());
                writer.WriteElementString("lastFilterIDUsed", lastFilterIDUsed.ToString());
                writer.WriteElementString("keepLogDays", keepLogDays.ToString());
                writer.WriteEndElement();

                // confirmStatus and uploadConfirmStatuses come first, then the CorrFilter blocks,
                // all inside CorrSettings. The first load pass reads the two values and the second
                // pass reads the blocks.
                writer.WriteStartElement("CorrSettings");
                writer.WriteElementString("confirmStatus", CorrSettings.confirmStatus.ToString());
                writer.WriteElementString("uploadConfirmStatuses", CorrSettings.UploadConfirmStatuses);
                // With a null list, the CorrSettings section is written with no filter blocks.
                if (CorrTypesList != null)
                {
                    for (int i = 0; i < CorrTypesList.Count; i++)
                    {
                        writer.WriteStartElement("CorrFilter");
                        // Stored for each filter, but ignored when loading, where typeID is
                        // rebuilt from the filter's position.
                        writer.WriteElementString("typeID", CorrTypesList[i].typeID.ToString());
                        writer.WriteElementString("filterID", CorrTypesList[i].filterID.ToString());
                        writer.WriteElementString("corrName", CorrTypesList[i].corrName);
                        writer.WriteElementString("apptRange", CorrTypesList[i].apptRange.ToString());
                        writer.WriteElementString("daysBefore", CorrTypesList[i].daysBefore.ToString());
                        writer.WriteElementString("ccAttached", CorrTypesList[i].ccAttached);
                        writer.WriteElementString("corrTemplate", CorrTypesList[i].corrTemplate.ToString());
                        writer.WriteElementString("ccRange", CorrTypesList[i].ccRange.ToString());
                        writer.WriteElementString("ccDueWhen", CorrTypesList[i].ccDueWhen);
                        writer.WriteElementString("ccTypes", CorrTypesList[i].ccTypes);
                        writer.WriteElementString("primaryProv", CorrTypesList[i].primaryProv);
                        writer.WriteElementString("apptProv", CorrTypesList[i].apptProv);
                        writer.WriteElementString("billingTypes", CorrTypesList[i].billingTypes);
                        writer.WriteElementString("byAge", CorrTypesList[i].byAge.ToString());
                        writer.WriteElementString("under", CorrTypesList[i].under.ToString());
                        writer.WriteElementString("age", CorrTypesList[i].age.ToString());
                        writer.WriteEndElement();
                    }
                }
                // Closes CorrSettings only after the filters, so they stay nested in it.
                writer.WriteEndElement();

                // Section and child order must match the reads in LoadSettings, including the
                // repeated provFrom, provTo and billingTypes names.
                writer.WriteStartElement("PatUploadSettings");
                writer.WriteElementString("ledgerTrans", PatUploadSettings.ledgerTrans.ToString());
                writer.WriteElementString("transValue", PatUploadSettings.transValue.ToString());
                writer.WriteElementString("transUnits", PatUploadSettings.transUnits);
                writer.WriteElementString("listIndBal", PatUploadSettings.listIndBal.ToString());
                writer.WriteElementString("acctInfo", PatUploadSettings.acctInfo.ToString());
                writer.WriteElementString("payAgreeInfo", PatUploadSettings.payAgreeInfo.ToString());
                writer.WriteElementString("patMessage", PatUploadSettings.patMessage);
                writer.WriteElementString("treatmentPlan", PatUploadSettings.treatmentPlan.ToString());
                writer.WriteElementString("incEstimates", PatUploadSettings.incEstimates.ToString());
                writer.WriteElementString("incCaseNote", PatUploadSettings.incCaseNote.ToString());
                writer.WriteElementString("useFriendlyDesc", PatUploadSettings.useFriendlyDesc.ToString());
                writer.WriteElementString("apptData", PatUploadSettings.apptData.ToString());
                writer.WriteElementString("provFrom", PatUploadSettings.provFrom);
                writer.WriteElementString("provTo", PatUploadSettings.provTo);
                writer.WriteElementString("billingTypes", PatUploadSettings.billingTypes);
                writer.WriteEndElement();

                writer.WriteStartElement("PatQuestUploadSettings");
                writer.WriteElementString("existQuestForms", PatQuestUploadSettings.existQuestForms);
                writer.WriteElementString("existQuestMsg", PatQuestUploadSettings.existQuestMsg);
                writer.WriteElementString("uploadPrevResp", PatQuestUploadSettings.uploadPrevResp.ToString());
                writer.WriteElementString("billingTypes", PatQuestUploadSettings.billingTypes);
                writer.WriteElementString("primaryProv", PatQuestUploadSettings.primaryProv);
                writer.WriteElementString("apptProv", PatQuestUploadSettings.apptProv);
                writer.WriteElementString("apptFrom", PatQuestUploadSettings.apptFrom.ToString());
                writer.WriteElementString("apptTo", PatQuestUploadSettings.apptTo.ToString());
                writer.WriteElementString("apptFromUnits", PatQuestUploadSettings.apptFromUnits);
                writer.WriteElementString("apptToUnits", PatQuestUploadSettings.apptToUnits);
                writer.WriteElementString("newQuestForms", PatQuestUploadSettings.newQuestForms);
                writer.WriteElementString("newQuestMsg", PatQuestUploadSettings.newQuestMsg);
                writer.WriteEndElement();

                writer.WriteStartElement("ReferralSettings");
                writer.WriteElementString("refValue", ReferralSettings.refValue.ToString());
                writer.WriteElementString("refUnits", ReferralSettings.refUnits);
                writer.WriteElementString("skipDups", ReferralSettings.skipDups.ToString());
                writer.WriteElementString("incPerioDate", ReferralSettings.incPerioDate.ToString());
                writer.WriteElementString("incMedAlerts", ReferralSettings.incMedAlerts.ToString());
                writer.WriteElementString("incDentalIns", ReferralSettings.incDentalIns.ToString());
                writer.WriteElementString("incMedIns", ReferralSettings.incMedIns.ToString());
                writer.WriteElementString("usePatProv", ReferralSettings.usePatProv.ToString());
                writer.WriteElementString("useProv", ReferralSettings.useProv);
                writer.WriteElementString("incProgressNotes", ReferralSettings.incProgressNotes.ToString());
                writer.WriteElementString("pnFromValue", ReferralSettings.pnFromValue.ToString());
                writer.WriteElementString("pnFromUnits", ReferralSettings.pnFromUnits);
                writer.WriteElementString("pnToValue", ReferralSettings.pnToValue.ToString());
                writer.WriteElementString("pnToUnits", ReferralSettings.pnToUnits);
                writer.WriteElementString("pnIncCompleted", ReferralSettings.pnIncCompleted.ToString());
                writer.WriteElementString("pnIncExisting", ReferralSettings.pnIncExisting.ToString());
                writer.WriteElementString("pnIncConditions", ReferralSettings.pnIncConditions.ToString());
                writer.WriteElementString("pnIncTreatmentPlan", ReferralSettings.pnIncTreatmentPlan.ToString());
                // Same element name to field pairing as in LoadSettings: pnIncEntireTreatmentPlan
                // holds pnIncEntireTP.
                writer.WriteElementString("pnIncEntireTreatmentPlan", ReferralSettings.pnIncEntireTP.ToString());
                writer.WriteElementString("pnIncOnlyTP", ReferralSettings.pnIncOnlyTP.ToString());
                writer.WriteElementString("pnIncProcedureNotes", ReferralSettings.pnIncProcedureNotes.ToString());
                writer.WriteElementString("pnIncClinicalNotes", ReferralSettings.pnIncClinicalNotes.ToString());
                writer.WriteElementString("incRefNote", ReferralSettings.incRefNote.ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("InsTrackSettings");
                writer.WriteElementString("provFrom", InsTrackSettings.provFrom);
                writer.WriteElementString("provTo", InsTrackSettings.provTo);
                writer.WriteElementString("overZero", InsTrackSettings.overZero.ToString());
                writer.WriteElementString("over30", InsTrackSettings.over30.ToString());
                writer.WriteElementString("over60", InsTrackSettings.over60.ToString());
                writer.WriteElementString("over90", InsTrackSettings.over90.ToString());
                writer.WriteElementString("insCarrierFrom", InsTrackSettings.insCarrierFrom);
                writer.WriteElementString("insCarrierTo", InsTrackSettings.insCarrierTo);
                writer.WriteElementString("incPretreatEst", InsTrackSettings.incPretreatEst.ToString());
                // Written as endYears even though the field is endYear; LoadSettings searches for
                // the same plural name.
                writer.WriteElementString("endYears", InsTrackSettings.endYear.ToString());
                writer.WriteElementString("years", InsTrackSettings.years.ToString());
                writer.WriteEndElement();

                // Closes the root element; every section opened above has already been closed.
                writer.WriteEndElement();
                // Pushes the buffered output to the file before the writer is disposed at the end
                // of the using block.
                writer.Flush();
                writer.Close();
            }

            // The toggles go to the same app settings section and names that LoadSettings reads.
            // The start time is written as held, including 0 when automatic runs are off.
            RegFuncs.WriteAppSettings(SETTINGSSECTION, "CorrUl", WebSyncSettings.correspondenceUpload);
            RegFuncs.WriteAppSettings(SETTINGSSECTION, "PatientUl", WebSyncSettings.patientUpload);
            RegFuncs.WriteAppSettings(SETTINGSSECTION, "PatQuestUl", WebSyncSettings.patQuestUpload);
            RegFuncs.WriteAppSettings(SETTINGSSECTION, "ReferralUl", WebSyncSettings.referralUpload);
            RegFuncs.WriteAppSettings(SETTINGSSECTION, "ClaimTracking", WebSyncSettings.insClaimTrackUpload);
            RegFuncs.WriteAppSettings(SETTINGSSECTION, "DlPatientChanges", WebSyncSettings.downloadPatInfoChgs);
            RegFuncs.WriteAppSettings(SETTINGSSECTION, "DlApptConfirm", WebSyncSettings.downloadApptStatus);
            RegFuncs.WriteAppSettings(SETTINGSSECTION, "tbUpdates", WebSyncSettings.bridatoUpdates);
            RegFuncs.WriteAppSettings(SETTINGSSECTION, "LauncheCentral", WebSyncSettings.LauncheCentral);
            RegFuncs.WriteAppSettings(SETTINGSSECTION, "startTime", WebSyncSettings.startTime);

            //Save WebSync table information for patFinance settings/webrsc table and userid/password
            WebRscRecord webRscDR = new WebRscRecord("-PR-");  //Practice Level Record        
            // A null Id means there is no practice-level row yet, so the else branch inserts a new
            // one keyed "-PR-".
            if (webRscDR.Id != null)
            {
                webRscDR.MerchantId = PatFinanceSettings.merchantNo;
                webRscDR.CCPayType = PatFinanceSettings.cardPmt;
                webRscDR.CCCreditType = PatFinanceSettings.cardCredit;
                //BridaTo Userid and Password stored in web sync record, updated only when testing connection
                webRscDR.UserId = WebSyncSettings.userID;
                webRscDR.Password = WebSyncSettings.password;
                // Updates the existing row with the finance values and the login values held in
                // WebSyncSettings.
                webRscDR.Update();
            }
            else
            {
                // A new record is created because the lookup above found nothing. Its Id is set to
                // the same "-PR-" key that LoadSettings reads.
                WebRscRecord newWebRscDR = new WebRscRecord();
                newWebRscDR.Id = "-PR-";
                newWebRscDR.MerchantId = PatFinanceSettings.merchantNo;
                newWebRscDR.CCPayType = PatFinanceSettings.cardPmt;
                newWebRscDR.CCCreditType = PatFinanceSettings.cardCredit;
                //BridaTo Userid and Password stored in web sync record, updated only when testing connection
                newWebRscDR.UserId = WebSyncSettings.userID;
                newWebRscDR.Password = WebSyncSettings.password;
                newWebRscDR.Insert();
            }


            //Save referral note
            ReferralUploadNoteRecord note = new ReferralUploadNoteRecord((short)99, 1);
            // A non-null Text means a note row exists, so it is updated in place; otherwise a row
            // is inserted.
            if (note.Text != null)
            {
                note.Text = ReferralSettings.referralNote;
                note.Update();
            }
            else
            {
                // Sets NoteId to 1 before inserting, matching the second key used in the lookup
                // above.
                note.NoteId = 1;
                note.Text = ReferralSettings.referralNote;
                note.Insert();
            }

            // Returns true on every path that gets this far; failures in the writes above throw
            // instead.
            return true;
        }

        /// <summary>
        /// Builds the filters and the upload, claim tracking and referral settings from the older
        /// INF entries, which hold '|'-separated fields. It is called only when the XML file is
        /// missing. Conversions here are not caught: an empty numeric field throws FormatException
        /// out of LoadSettings.
        /// </summary>
        private void GetSettingsFromINF()
        {
                String filterIDStr = RegFuncs.GetInfString("CommTypes", "FilterID", "");
                // The default is an empty string, and Convert.ToInt32 throws on an empty string,
                // so a missing FilterID ends the import at this line.
                lastFilterIDUsed = Convert.ToInt32(filterIDStr);

                // Filter entries are named Type0, Type1 and so on, read in order until one comes
                // back empty.
                String typeStr = "Type";
                int iType = 0;
                String strTemp = typeStr + iType.ToString();
                string strRet = RegFuncs.GetInfString("CommTypes", strTemp, "");

                // A missing or empty entry ends the loop, so a gap in the numbering hides any
                // entries after it.
                while (strRet.Length > 0)
                {
                    char sep = '|';
                    // Fields are read by position: 0 name, 1 attached code, 2 types, 3 and 4
                    // appointment value and unit, 5 age mode, 6 age, 7 template, 8 range mode, 9
                    // and 10 range value and unit, and 15 through 19 the remaining strings.
                    // Positions 11 to 14 are not read.
                    string[] strMulti = strRet.Split(sep);

                    CorrespondenceFilters filtersNode = new CorrespondenceFilters();
                    // typeID follows the entry number, so Type3 gets typeID 3, matching the
                    // position-based IDs used when loading from XML.
                    filtersNode.typeID = iType;
                    filtersNode.corrName = strMulti[0];
                    // Code 1 maps to "Only Without", code 2 to "Only With", and any other code to
                    // "<All>".
                    switch (Convert.ToInt32(strMulti[1]))
                    {
                        case 1:
                            filtersNode.ccAttached = "Only Without";
                            break;
                        case 2:
                            filtersNode.ccAttached = "Only With";
                            break;
                        default:
                            filtersNode.ccAttached = "<All>";
                            break;
                    }
                    filtersNode.ccTypes = strMulti[2];
                    // Code 0 turns off age filtering. Code 1 filters over the age and code 2 under
                    // it. Other codes leave byAge and under as the new object holds them.
                    switch (Convert.ToInt32(strMulti[5]))
                    {
                        case 0:
                            filtersNode.byAge = false;
                            break;
                        case 1:
                            filtersNode.byAge = true;
                            filtersNode.under = false;
                            break;
                        case 2:
                            filtersNode.byAge = true;
                            filtersNode.under = true;
                            break;
                    }
                    filtersNode.age = Convert.ToInt32(strMulti[6]);
                    filtersNode.corrTemplate = Convert.ToInt32(strMulti[7]);
                    // Range mode codes 1, 2 and 3 each select the ccRange branch. Any other code,
                    // including 0, selects the appointment range.
                    switch (Convert.ToInt32(strMulti[8]))
                    {
                        case 1:
                            filtersNode.apptRange = false;
                            filtersNode.ccRange = true;
                            break;
                        case 2:
                            filtersNode.apptRange = false;
                            filtersNode.ccRange = true;
                            break;
                        case 3:
                            filtersNode.apptRange = false;
                            filtersNode.ccRange = true;
                            break;
                        default:
                            filtersNode.apptRange = true;
                            filtersNode.ccRange = false;
                            break;
                    }
                    // Only one of the two value and unit pairs is used, chosen by the range mode
                    // above. Both end up as a count of days in daysBefore.
                    if (filtersNode.apptRange == true)
                    {
                        int i = Convert.ToInt32(strMulti[4]);
                        int iTemp = 1;
                        // Unit codes 1 to 4 give multipliers 1, 7, 30 and 365. Any other code
                        // keeps 1. For example, value "2" with unit "2" gives 2 × 7 = 14 days.
                        switch (i)
                        {
                            case 1:
                                iTemp = 1;
                                break;
                            case 2:
                                iTemp = 7;
                                break;
                            case 3:
                                iTemp = 30;
                                break;
                            case 4:
                                iTemp = 365;
                                break;
                        }
                        filtersNode.daysBefore = Convert.ToInt32(strMulti[3]) * iTemp;
                    }
                    else
                    {
                        int i = Convert.ToInt32(strMulti[10]);
                        int iTemp = 1;
                        // Same unit table as the appointment branch, applied to fields 9 and 10.
                        // For example, value "3" with unit "3" gives 90 days.
                        switch (i)
                        {
                            case 1:
                                iTemp = 1;
                                break;
                            case 2:
                                iTemp = 7;
                                break;
                            case 3:
                                iTemp = 30;
                                break;
                            case 4:
                                iTemp = 365;
                                break;
                        }
                        filtersNode.daysBefore = Convert.ToInt32(strMulti[9]) * iTemp;
                    }
                    // Fields 15 to 19 are taken as given. Only filterID at 19 is parsed as a
                    // number.
                    filtersNode.primaryProv = strMulti[15];
                    filtersNode.apptProv = strMulti[16];
                    filtersNode.billingTypes = strMulti[17];
                    filtersNode.ccDueWhen = strMulti[18];
                    filtersNode.filterID = Convert.ToInt32(strMulti[19]);
                    CorrTypesList.Add(filtersNode);
                    iType++;
                    // Moves to the next entry name for the loop test above.
                    strTemp = typeStr + iType.ToString();
                    strRet = RegFuncs.GetInfString("CommTypes", strTemp, "");
                }

            //Get Confirm Statuses
            string strConfirm = RegFuncs.GetInfString("WebSync", "ConfirmStatus", "2");
            // The default "2" applies when the INF has no ConfirmStatus value.
            CorrSettings.confirmStatus = Convert.ToInt32(strConfirm);

            //Load patient upload info
            char[] chars = { '|' };
            // An empty PatUpload entry splits into one empty field, and converting that field
            // throws FormatException.
            string[] strArray = RegFuncs.GetInfString("PatUpload", "Type0", "").Split(chars);

            // Code 1 includes ledger transactions, code 2 also lists individual balances, and any
            // other code turns both off.
            switch (Convert.ToInt32(strArray[0]))
            {
                case 1:
                    PatUploadSettings.ledgerTrans = true;
                    PatUploadSettings.listIndBal = false;
                    break;
                case 2:
                    PatUploadSettings.ledgerTrans = true;
                    PatUploadSettings.listIndBal = true;
                    break;
                default:
                    PatUploadSettings.ledgerTrans = false;
                    PatUploadSettings.listIndBal = false;
                    break;
            }

            PatUploadSettings.transValue = Convert.ToInt32(strArray[1]);

            // Unit codes map 0 to Day(s), 1 to Week(s), 2 to Month(s) and 3 to Year(s). Other
            // codes leave transUnits unchanged.
            switch (Convert.ToInt32(strArray[2]))
            {
                case 0:
                    PatUploadSettings.transUnits = "Day(s)";
                    break;
                case 1:
                    PatUploadSettings.transUnits = "Week(s)";
                    break;
                case 2:
                    PatUploadSettings.transUnits = "Month(s)";
                    break;
                case 3:
                    PatUploadSettings.transUnits = "Year(s)";
                    break;
            }

            // Code 0 turns off all four options. Codes 1 to 8 turn on treatmentPlan plus a set
            // combination of the other three; for example, 5 adds case notes and friendly
            // descriptions, and 8 adds all three. A code above 8 leaves all four unchanged.
            switch (Convert.ToInt32(strArray[3]))
            {
                case 0:
                    PatUploadSettings.treatmentPlan = false;
                    PatUploadSettings.incEstimates = false;
                    PatUploadSettings.incCaseNote = false;
                    PatUploadSettings.useFriendlyDesc = false;
                    break;
                case 1:
                    PatUploadSettings.treatmentPlan = true;
                    PatUploadSettings.incEstimates = false;
                    PatUploadSettings.incCaseNote = false;
                    PatUploadSettings.useFriendlyDesc = false;
                    break;
                case 2:
                    PatUploadSettings.treatmentPlan = true;
                    PatUploadSettings.incEstimates = true;
                    PatUploadSettings.incCaseNote = false;
                    PatUploadSettings.useFriendlyDesc = false;
                    break;
                case 3:
                    PatUploadSettings.treatmentPlan = true;
                    PatUploadSettings.incEstimates = false;
                    PatUploadSettings.incCaseNote = false;
                    PatUploadSettings.useFriendlyDesc = true;
                    break;
                case 4:
                    PatUploadSettings.treatmentPlan = true;
                    PatUploadSettings.incEstimates = false;
                    PatUploadSettings.incCaseNote = true;
                    PatUploadSettings.useFriendlyDesc = false;
                    break;
                case 5:
                    PatUploadSettings.treatmentPlan = true;
                    PatUploadSettings.incEstimates = false;
                    PatUploadSettings.incCaseNote = true;
                    PatUploadSettings.useFriendlyDesc = true;
                    break;
                case 6:
                    PatUploadSettings.treatmentPlan = true;
                    PatUploadSettings.incEstimates = true;
                    PatUploadSettings.incCaseNote = false;
                    PatUploadSettings.useFriendlyDesc = true;
                    break;
                case 7:
                    PatUploadSettings.treatmentPlan = true;
                    PatUploadSettings.incEstimates = true;
                    PatUploadSettings.incCaseNote = true;
                    PatUploadSettings.useFriendlyDesc = false;
                    break;
                case 8:
                    PatUploadSettings.treatmentPlan = true;
                    PatUploadSettings.incEstimates = true;
                    PatUploadSettings.incCaseNote = true;
                    PatUploadSettings.useFriendlyDesc = true;
                    break;
            }

            // A field counts as true unless it is exactly "0". Positions 5 and 11 are not read.
            PatUploadSettings.acctInfo = strArray[4] != "0";
            PatUploadSettings.provFrom = strArray[6];
            PatUploadSettings.provTo = strArray[7];
            PatUploadSettings.apptData = strArray[8] != "0";
            PatUploadSettings.patMessage = strArray[9];
            PatUploadSettings.payAgreeInfo = strArray[10] != "0";
            PatUploadSettings.billingTypes = strArray[12];

            //Load claim tracking info
            strRet = RegFuncs.GetInfString("ClaimTracking", "Type0", "");

            // Claim tracking fields are used when the entry exists; otherwise the else branch
            // applies fixed defaults.
            if (strRet.Length > 0)
            {
                string[] strClaims = strRet.Split(chars);
                InsTrackSettings.incPretreatEst = strClaims[0] != "0";
                InsTrackSettings.insCarrierFrom = strClaims[1];
                InsTrackSettings.insCarrierTo = strClaims[2];
                InsTrackSettings.provFrom = strClaims[3];
                InsTrackSettings.provTo = strClaims[4];
                InsTrackSettings.overZero = false;
                InsTrackSettings.over30 = false;
                InsTrackSettings.over60 = false;
                InsTrackSettings.over90 = false;
                // Exactly one aging flag ends up true. Codes 0, 1 and 2 select over zero, over 30
                // and over 60, and any other code selects over 90.
                switch (Convert.ToInt32(strClaims[7]))
                {
                    case 0:
                        InsTrackSettings.overZero = true;
                        break;
                    case 1:
                        InsTrackSettings.over30 = true;
                        break;
                    case 2:
                        InsTrackSettings.over60 = true;
                        break;
                    default:
                        InsTrackSettings.over90 = true;
                        break;
                }
                // The INF format has no field for these two values, so they get the same defaults
                // used for older XML files.
                InsTrackSettings.endYear = true;
                InsTrackSettings.years = 1;
            }
            else
            {
                // Defaults with no INF entry: every carrier and provider, pretreatment estimates
                // included, and claims over 30.
                InsTrackSettings.incPretreatEst = true;
                InsTrackSettings.insCarrierFrom = "<ALL>";
                InsTrackSettings.insCarrierTo = "<ALL>";
                InsTrackSettings.provFrom = "<ALL>";
                InsTrackSettings.provTo = "<ALL>";
                InsTrackSettings.overZero = false;
                InsTrackSettings.over30 = true;
                InsTrackSettings.over60 = false;
                InsTrackSettings.over90 = false;
                InsTrackSettings.endYear = true;
                InsTrackSettings.years = 1;
            }

            //Load referral info
            string[] strRef = RegFuncs.GetInfString("Ref", "Type0", "").Split(chars);
            // An empty Ref entry splits into a single field, so reading the later positions throws
            // IndexOutOfRangeException.
            ReferralSettings.incPerioDate = strRef[0] != "0";
            ReferralSettings.incMedAlerts = strRef[1] != "0";
            ReferralSettings.incDentalIns = strRef[2] != "0";
            ReferralSettings.incMedIns = strRef[3] != "0";
            ReferralSettings.incRefNote = strRef[4] != "0";
            ReferralSettings.incProgressNotes = strRef[5] != "0";
            ReferralSettings.pnIncConditions = strRef[6] != "0";
            ReferralSettings.pnIncCompleted = strRef[7] != "0";
            ReferralSettings.pnIncExisting = strRef[8] != "0";
            ReferralSettings.pnIncTreatmentPlan = strRef[9] != "0";

            // Only code 2 selects "only treatment plan"; every other value selects the entire
            // treatment plan, so exactly one of the two flags is true.
            if (Convert.ToInt32(strRef[10]) == 2)
            {
                ReferralSettings.pnIncOnlyTP = true;
                ReferralSettings.pnIncEntireTP = false;
            }
            else
            {
                ReferralSettings.pnIncOnlyTP = false;
                ReferralSettings.pnIncEntireTP = true;
            }

            ReferralSettings.pnIncProcedureNotes = strRef[11] != "0";
            ReferralSettings.pnIncClinicalNotes = strRef[12] != "0";
            ReferralSettings.skipDups = strRef[13] != "0";
            ReferralSettings.usePatProv = strRef[14] != "0";
            ReferralSettings.useProv = strRef[15];

            // The unit table here runs 0 Month(s) ago, 1 Week(s) ago, 2 Day(s) ago, 3 Today. That
            // is the reverse of the transUnits order used for patient upload.
            ReferralSettings.refValue = Convert.ToInt32(strRef[16]);
            switch (Convert.ToInt32(strRef[17]))
            {
                case 0:
                    ReferralSettings.refUnits = "Month(s) ago";
                    break;
                case 1:
                    ReferralSettings.refUnits = "Week(s) ago";
                    break;
                case 2:
                    ReferralSettings.refUnits = "Day(s) ago";
                    break;
                case 3:
                    ReferralSettings.refUnits = "Today";
                    break;
            }

            // Same four-entry table as refUnits. For example, value "2" with code "1" means 2
            // Week(s) ago.
            ReferralSettings.pnToValue = Convert.ToInt32(strRef[18]);
            switch (Convert.ToInt32(strRef[19]))
            {
                case 0:
                    ReferralSettings.pnToUnits = "Month(s) ago";
                    break;
                case 1:
                    ReferralSettings.pnToUnits = "Week(s) ago";
                    break;
                case 2:
                    ReferralSettings.pnToUnits = "Day(s) ago";
                    break;
                case 3:
                    ReferralSettings.pnToUnits = "Today";
                    break;
            }

            ReferralSettings.pnFromValue = Convert.ToInt32(strRef[20]);
            // This table starts at Year(s) ago, so each code means one unit larger than in the two
            // tables above. For example, code 1 is Month(s) ago here but Week(s) ago for
            // pnToUnits.
            switch (Convert.ToInt32(strRef[21]))
            {
                case 0:
                    ReferralSettings.pnFromUnits = "Year(s) ago";
                    break;
                case 1:
                    ReferralSettings.pnFromUnits = "Month(s) ago";
                    break;
                case 2:
                    ReferralSettings.pnFromUnits = "Week(s) ago";
                    break;
                case 3:
                    ReferralSettings.pnFromUnits = "Day(s) ago";
                    break;
            }
        }
    }
}

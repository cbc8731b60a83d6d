/*
 * Backs the text-blast setup screen: it holds the editable message, confirmation email and sender
 * name, plus the recipient lists, and builds a BlastTextData from them. The sent message is
 * FinalText, which wraps the user's Text in a header with the practice title and a footer with the
 * practice phone number. Default message and email are read from and written to the options store
 * each time their properties are used. Validation and the eSync service check show message boxes
 * themselves and return false on failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceProcess;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DxConnectApi;
using Rallato.POAssist;
using Rallato.PORep.Misc;
using Rallato.Shared.Legacy;
using System.Diagnostics;

namespace BlastASAP.Core
{
    /// <summary>
    /// This class is used to create a <see cref="BlastTextData"/> object to be left into the eSyncMgr
    /// </summary>
    public class TextSetupViewModel
    {
        #region Local Member Variables

        private string charCountStr;
        private const string CALL_US_TEXT = "Do not reply via text, call ";
        /// <summary>
        /// Compared with FinalText in ShowWarning but with Text alone in ValidateText.
        /// </summary>
        public const int MAX_CHAR_COUNT = 160; // text is actually from 140-160 depending on characters used.

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor used when no data has been entered
        /// </summary>
        public TextSetupViewModel()
        {
            this.PatList = new List<TextPatientData>();
            this.NewPatList = new List<TextNewPatientData>();
            this.Text = this.DefaultTextMessage;
            this.Email = this.DefaultConfirmationEmail;
            string userId = Password.GetLoggedUserId();
            if (!string.IsNullOrEmpty(userId))
            {
                Provider user = new Provider(userId);
                this.Texter = user.Name_IdLFMT;
            }
            else
            {
                this.Texter = string.Empty;
            }
        }

        /// <summary>
        /// Constructor with base initial data set
        /// </summary>
        /// <param name="pats"></param>
        /// <param name="newPats"></param>
        public TextSetupViewModel(List<TextPatientData> pats, List<TextNewPatientData> newPats)
        {
            // Existing patients are reduced to one per PatientName, keeping the first in list
            // order; two entries with the same name but different GUIDs become one recipient.
            this.PatList = pats.GroupBy(pat => pat.PatientName).Select(grp => grp.First()).ToList();
            // New patients are stored as passed, without removing duplicates.
            this.NewPatList = newPats;
            this.Text = this.DefaultTextMessage;
            this.Email = this.DefaultConfirmationEmail;
            string userId = Password.GetLoggedUserId();
            if (!string.IsNullOrEmpty(userId))
            {
                Provider user = new Provider(userId);
                this.Texter = user.Name_IdLFMT;
            }
            else
            {
                this.Texter = string.Empty;
            }
        }

        #endregion

        #region Properties

        public int CharCount { get { return this.Text.Length; } }
        public int UserCount { get { return this.PatList.Count; } }
        public string CharacterCountStr { get { return this.charCountStr; } }

        /// <summary>
        /// Updates the character count and saves it in the class variable.
        /// </summary>
        /// <param name="len"></param>
        public void UpdateCharacterCountStr(int len)
        {
            this.charCountStr = "Character Count: " + this.FinalText.Length.ToString();
        }

        /// <summary>
        /// Builds the recipient string to be displayed on the blast window.
        /// </summary>
        public string RecipientsStr { get { return "Recipients: " + ((this.PatList != null ? this.PatList.Count : 0) + (this.NewPatList != null ? this.NewPatList.Count : 0)).ToString(); } }
        public string WarningMsg { get { return "This message may span multiple texts."; } }
        public bool ShowWarning { get { return this.FinalText.Length > MAX_CHAR_COUNT; } }
        /// <summary>
        /// Save is enabled only when the message or email differs from the stored default.
        /// </summary>
        public bool EnableSave { get { return this.Text != this.DefaultTextMessage || this.Email != this.DefaultConfirmationEmail; } }
        public bool EnableSend { get { return this.PatList.Count + this.NewPatList.Count > 0; } }
        public string HeaderText { get { return "From " + RallatoSysCache.Practice.Title + Environment.NewLine + Environment.NewLine; } }
        public string Text { get; set; }
        public string FooterText { get { return Environment.NewLine + Environment.NewLine + CALL_US_TEXT + RallatoSysCache.Practice.Phone + " to schedule."; } }
        public string FinalText { get { return this.HeaderText + this.Text + this.FooterText; } }
        public string Email { get; set; }
        public List<TextPatientData> PatList { get; private set; }
        public List<TextNewPatientData> NewPatList { get; private set; }
        public string Texter { get; set; }
        /// <summary>
        /// Despite the name, this is the number of characters the header and footer add around
        /// Text.
        /// </summary>
        public int MaxInnerTextLength { get { return this.HeaderText.Length + this.FooterText.Length; } }
        
        /// <summary>
        /// Each read and write goes to the options store under the "BlastASAP" section, so setting
        /// this changes the default for later instances.
        /// </summary>
        public string DefaultTextMessage 
        { 
            get { return OptionsRecord.GetOptionsValue("BlastASAP", "DefaultTextMessage", string.Empty); } 
            set { OptionsRecord.SetOptionsValue("BlastASAP", "DefaultTextMessage", value); } 
        }
        public string DefaultConfirmationEmail 
        { 
            get { return OptionsRecord.GetOptionsValue("BlastASAP", "DefaultConfirmationEmail", string.Empty); } 
            set { OptionsRecord.SetOptionsValue("BlastASAP", "DefaultConfirmationEmail", value); } 
        }
        /// <summary>
        /// Returns true only when the named Windows service is running and the CommManager reports
        /// a good status. If the service is not running, it opens a web page and shows a message.
        /// If anything throws, it shows the exception. Both of those paths, like any other failure,
        /// end by returning false.
        /// </summary>
        public static bool IsESyncInstalledAndRunning
        {
            get
            {
                try
                {
                    ServiceController sc = new ServiceController("Digital Highway Server");
                    if (sc.Status == ServiceControllerStatus.Running)
                    {
                        CommManager commMgr = new CommManager();
                        if (commMgr != null)
                            return commMgr.RequestCommManagerStatus();
                        else
                            return false;
                    }
                    else
                    {
                        Process.Start(@"http://www.pelnero.com/products/eservices/ecentral/communication-managerc");
                        MessageBox.Show("Digital Highway Service needs to be running to be able to accomplish this action.", "Pelnero Dental Systems");
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("IsESyncInstalledAndRunning Exception" + ex.ToString());
                    Console.WriteLine(DateTime.Now.ToShortTimeString() + "IsESyncInstalledAndRunning Exception" + ex.ToString());
                }

                return false;
            }
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Returns copies of the new-patient entries. When a name starts with "NP-", its first four
        /// characters are dropped, so "NP- ABC" becomes "ABC". The stored list is not changed.
        /// </summary>
        List<TextNewPatientData> StrippedNewPat()
        {
            List<TextNewPatientData> ret = new List<TextNewPatientData>();
            foreach (TextNewPatientData pat in this.NewPatList)
            {
                if (pat.PatientName.StartsWith("NP-"))
                {
                    ret.Add(new TextNewPatientData(pat.AppointmentID, pat.PatientName.Substring(4), pat.MobilePhone, pat.HomePhone));
                }
                else
                {
                    ret.Add(new TextNewPatientData(pat.AppointmentID, pat.PatientName, pat.MobilePhone, pat.HomePhone));
                }
            }

            return ret;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Generates the <see cref="BlastTextData"/> to be sent to the eSyncMgr
        /// </summary>
        public BlastTextData GetTextData()
        {
            // The message sent is FinalText with the header and footer added. Existing patients
            // are passed as the stored list, and new patients are passed as stripped copies.
            return new BlastTextData(this.FinalText, this.Email, this.Texter, this.PatList, StrippedNewPat()) { SamplePhone = string.Empty };
        }

        /// <summary>
        /// Ensures that the data that has been entered is valid before proceeding.
        /// </summary>
        public bool ValidateText()
        {
            if (String.IsNullOrEmpty(this.Text))
            {
                MessageBox.Show("Please enter a text message.", "Pelnero Dental");
                return false;
            }
            else if (Text.Length > MAX_CHAR_COUNT)
            {
                MessageBox.Show("This text message can only be 160 characters.", "Pelnero Dental");
                return false;
            }
            else if (Regex.IsMatch(this.Text, @"(www\.|http|\.[A-Za-z])"))
            {
                MessageBox.Show("Please remove web addresses from the text (such as www.pelnero.com) and make sure that each period is followed by a space.", "Pelnero Dental");
                return false;
            }
            else
            {
                return true;
            }
        }

        #endregion
    }
}

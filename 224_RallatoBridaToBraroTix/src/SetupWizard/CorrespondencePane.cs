/*
 * Runs the correspondence page of the setup wizard on a shared WizardSettings object. The
 * constructor lists the correspondence filters, loads the appointment statuses and reads which
 * reminder types are on from the IdentServices web service. New, Edit and Delete change
 * CorrTypesList in place; New and Edit open an EditCorrespondence dialog. When the form is
 * deactivated without a prior Cancel, the chosen statuses are written back into CorrSettings. The
 * check box states are then sent back to the service, wrapped in the root element name kept from
 * the earlier read.
 */
using System;
using System.IO;
using System.Xml;
using System.Diagnostics;
using System.Collections.Generic;
using System.Windows.Forms;
using Rallato.PORep.Misc;
using Rallato.BridaTo.BraroTix.IdentServices;

namespace Rallato.BridaTo.BraroTix.SetupWizard {
    public partial class CorrespondencePane : Rallato.Controls.RallatoForm {
        /// <summary>
        /// Settings shared with the parent wizard; the same object is handed to every
        /// EditCorrespondence dialog opened here.
        /// </summary>
        private WizardSettings m_wSettings;
        private SetupWizardMain m_parent;

        private Rallato.BridaTo.BraroTix.IdentServices.IdentServices l_Services;
        /// <summary>
        /// Name of the last element other than comm_type seen in the service reply; SetCommServices
        /// uses it as the wrapper element.
        /// </summary>
        private string m_rootTag;
        /// <summary>
        /// The first three tags are matched against the name attribute of comm_type elements in
        /// GetCommServices.
        /// </summary>
        private const string emTag = "email";
        private const string tmTag = "text_messaging";
        private const string pcTag = "postcards";
        private const string vmTag = "voice_messaging";
        /// <summary>
        /// Set only by the Cancel button; it stops Deactivate from saving settings and calling the
        /// service.
        /// </summary>
        private bool m_cancelled;

        public CorrespondencePane(SetupWizardMain myParent, ref WizardSettings settings) {
            InitializeComponent();

            m_parent = myParent;
            m_wSettings = settings;

            l_Services = new Rallato.BridaTo.BraroTix.IdentServices.IdentServices();

            m_parent.TitleModifier("WebSync Wizard - Correspondence Setup");
            // The status lists are filled before the service is queried, which only touches the
            // three check boxes.
            FillFilterListBox();
            FillStatusCombo();
            GetCommServices();
        }

        private void FillFilterListBox() { 
            lbCorrFilters.Items.Clear(); 
            
            for (int itr = 0; itr < m_wSettings.CorrTypesList.Count; itr++) {
                lbCorrFilters.Items.Add(m_wSettings.CorrTypesList[itr].corrName);
            }

            // Twenty or more filters turn New off: with 20 entries the message shows, with 19 New
            // stays on.
            if (lbCorrFilters.Items.Count > 19) {
                bttnNew.Enabled = false;
                labelFull.Text = "The maximum number of filters has been reached";
            } 
            else {
                bttnNew.Enabled = true;
                labelFull.Text = string.Empty;
            }
        }

        private void bttnBack_Click(object sender, System.EventArgs e) {
            m_parent.BackHandler(Child.Corr);
        }

        private void bttnNext_Click(object sender, System.EventArgs e) {
            m_parent.NextHandler(Child.Corr);
        }

        private void bttnCancel_Click(object sender, System.EventArgs e) {
            m_cancelled = true;
            m_parent.CancelHandler();
        }

        /// <summary>
        /// The dialog changes m_wSettings directly, so the list is rebuilt afterwards whatever the
        /// dialog result; this also rechecks the 20-filter cap.
        /// </summary>
        private void bttnNew_Click(object sender, System.EventArgs e) {
            EditCorrespondence cPane = new EditCorrespondence(ref m_wSettings);
            cPane.ShowDialog();
            FillFilterListBox();
		}

        private void bttnEdit_Click(object sender, System.EventArgs e) {
            if (lbCorrFilters.SelectedItems.Count == 0) {
                return;
            }

            string selectedName = lbCorrFilters.SelectedItem.ToString();
            int id = -1;

            // Finds the first filter whose corrName compares equal to the selected text; if none
            // matches, id stays -1 and no dialog opens.
            for (int itr = 0; itr < m_wSettings.CorrTypesList.Count; itr++) {
                if (m_wSettings.CorrTypesList[itr].corrName.CompareTo(selectedName) == 0) {
                    id = m_wSettings.CorrTypesList[itr].filterID;
                    break;
                }
            }

            if (id != -1) {
                EditCorrespondence cPane = new EditCorrespondence(ref m_wSettings, id);
                cPane.ShowDialog();
                FillFilterListBox();
            }
        }

        private void bttnDelete_Click(object sender, System.EventArgs e) {
            if (lbCorrFilters.SelectedItems.Count == 0) {
                return;
            }

            string selectedName = lbCorrFilters.SelectedItem.ToString();
            CorrespondenceFilters deletedFilter = null;
            bool found = false;

            // There is no break here, so if names repeat, the last matching filter is the one
            // removed.
            for (int itr = 0; itr < m_wSettings.CorrTypesList.Count; itr++) {
                if (m_wSettings.CorrTypesList[itr].corrName.CompareTo(selectedName) == 0) {
                    deletedFilter = m_wSettings.CorrTypesList[itr];
                    found = true;
                }
            }

            if (found) {
                //Remove the filter
                m_wSettings.CorrTypesList.Remove(deletedFilter);
                //Fix the _id's of the filters
                for (int itr = 0; itr < m_wSettings.CorrTypesList.Count; itr++) {
                    // After removal, typeID is renumbered to list position, e.g. removing the
                    // middle of three filters leaves typeIDs 0 and 1.
                    m_wSettings.CorrTypesList[itr].typeID = itr;
                }
            }

            // The item is removed directly rather than by refilling, and the count is now below
            // the cap, so New is enabled again.
            lbCorrFilters.Items.RemoveAt(lbCorrFilters.SelectedIndex);
            bttnNew.Enabled = true;
            labelFull.Text = string.Empty;
        }

        private void FillStatusCombo() {
            List<Rallato.PORep.Misc.DefRsStatusRecord> allAptstatus = Rallato.PORep.Misc.DefRsStatusRecord.LoadAll();
            foreach (var curStat in allAptstatus) {
                try {
                    // Drops the first 11 characters of each description. A shorter description
                    // throws before either Add, so it is logged and skipped, and the combo and
                    // list box keep matching indices.
                    cmbStatus.Items.Add(curStat.Description.Substring(11));
                    lbUploadConfirmStatuses.Items.Add(curStat.Description.Substring(11));
                } catch (ArgumentOutOfRangeException) {
                    WebSyncLogging.LogWebSync("Invalid Appointment Status Found: " + curStat.Description, true);
                }
            }

            // confirmStatus is 1-based: a stored 3 selects index 2, and a value above the item
            // count leaves no selection.
            if (m_wSettings.CorrSettings.confirmStatus <= cmbStatus.Items.Count) {
                cmbStatus.SelectedIndex = m_wSettings.CorrSettings.confirmStatus - 1;
            }

            // Default WebSync Settings to what is in the DB.
            if (m_wSettings.CorrSettings.UploadConfirmStatuses != null) {
                // Stored as comma-separated 1-based indices, e.g. "2,4," selects items 1 and 3.
                // The trailing empty entry is skipped by the length check, and in MultiSimple mode
                // each assignment adds to the selection.
                string[] uploadStatuses = m_wSettings.CorrSettings.UploadConfirmStatuses.Split(',');
                for (int i = 0; i < uploadStatuses.Length; i++) {
                    if (uploadStatuses[i].Length > 0 && Convert.ToInt32(uploadStatuses[i]) <= lbUploadConfirmStatuses.Items.Count) {
                        lbUploadConfirmStatuses.SelectedIndex = Convert.ToInt32(uploadStatuses[i]) - 1;
                    }
                }
            }
        }

        private void CorrespondencePane_Deactivate(object sender, System.EventArgs e) {
            if (!m_cancelled) {
                // Set the confirm status
                m_wSettings.CorrSettings.confirmStatus = cmbStatus.SelectedIndex + 1;
                ListBox.SelectedIndexCollection selectedIndices = lbUploadConfirmStatuses.SelectedIndices;
                m_wSettings.CorrSettings.UploadConfirmStatuses = string.Empty;
                foreach (int i in selectedIndices) {
                    // Selected indices 0 and 2 give "1,3,", the same trailing-comma form that
                    // FillStatusCombo reads back.
                    m_wSettings.CorrSettings.UploadConfirmStatuses += (i + 1) + ",";
                }

                if (m_wSettings.CorrSettings.UploadConfirmStatuses == "") {
                    // With nothing selected, the confirm status becomes the single upload status,
                    // e.g. "3".
                    m_wSettings.CorrSettings.UploadConfirmStatuses = m_wSettings.CorrSettings.confirmStatus.ToString();
                }

                // Sends the check box states to the service on every deactivation that is not
                // cancelled.
                SetCommServices();
            }
        }

        private void GetCommServices() {
            try {
                string xmlServices = l_Services.getCorrespondenceStatus(m_wSettings.WebSyncSettings.userID,
                    m_wSettings.WebSyncSettings.password);

                //process xml elements
                XmlTextReader r;
                // A null reply leaves all three reminder types checked.
                if (xmlServices != null) {
                    r = new XmlTextReader(new StringReader(xmlServices));
                } else {
                    cbEmail.Checked = true;
                    cbTextMsg.Checked = true;
                    cbPostcard.Checked = true;

                    return;
                }

                r.WhitespaceHandling = WhitespaceHandling.None;
                r.XmlResolver = null;
                while (r.Read()) {
                    if (r.NodeType == XmlNodeType.Element) {
                        if (r.Name == "comm_type") {
                            if (r.GetAttribute("name") == emTag) {
                                // Moves to the text node inside comm_type, whose value
                                // Convert.ToBoolean parses; a value that is not a boolean throws
                                // and ends the loop, leaving later boxes as they were.
                                r.Read();
                                cbEmail.Checked = Convert.ToBoolean(r.Value);
                            } else if (r.GetAttribute("name") == tmTag) {
                                r.Read();
                                cbTextMsg.Checked = Convert.ToBoolean(r.Value);
                            } else if (r.GetAttribute("name") == pcTag) {
                                r.Read();
                                cbPostcard.Checked = Convert.ToBoolean(r.Value);
                            }
                        } else {
                            m_rootTag = r.Name;
                        }
                    }
                }

                r.Close();
            } catch (Exception ex) {
                string str = ex.Message;
            }
        }

        private void SetCommServices() {
            // Builds the reply by string concatenation in the same comm_type form that
            // GetCommServices reads.
            string xmlCorrespondenceStatus = "<?xml version=\"1.0\"?>";
            xmlCorrespondenceStatus += "<" + m_rootTag + ">";

            string status = (cbEmail.Checked ? "true" : "false");
            xmlCorrespondenceStatus += "<comm_type name=\"email\">" + status + "</comm_type>";

            status = (cbTextMsg.Checked ? "true" : "false");
            // The text_messaging element also carries the local UTC offset in whole hours and a
            // daylight-saving flag. For an offset of -5:30 only -5 is sent, and the flag is
            // written as True or False.
            bool dst = TimeZone.CurrentTimeZone.IsDaylightSavingTime(DateTime.Now);
            xmlCorrespondenceStatus += "<comm_type name=\"text_messaging\" timezone=\"" +
                                       TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).Hours + "\" dst=\"" +
                                       dst + "\">" + status + "</comm_type>";

            status = (cbPostcard.Checked ? "true" : "false");
            xmlCorrespondenceStatus += "<comm_type name=\"postcards\">" + status + "</comm_type>";

            xmlCorrespondenceStatus += "</" + m_rootTag + ">";

            l_Services.setCorrespondenceStatus(m_wSettings.WebSyncSettings.userID,
                m_wSettings.WebSyncSettings.password, xmlCorrespondenceStatus);
        }

        private void llTerms_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
            // Opens the terms page on the configured web server through the shell's default
            // handler.
            System.Diagnostics.Process.Start(@"http://" + m_wSettings.webServer + "/correspondence_center/termsAndConditions.jsp");
        }

        private void llHelp_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
            // The login page and a query naming the help topic are passed separately to
            // OpenWebPage.
            string url = @"https://" + m_wSettings.webServer + "/outside_login.jsp";
            string param = "goto=ecentral_help";
            param += @"&help_url=help/WebSync_Setup_Wizard/WebSync/";
            param += "Correspondence/Correspondence_Setup.htm";
            BridaToLegacyLink.OpenWebPage(url, param);
        }
    }
}

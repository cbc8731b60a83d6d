/*
 * Adds or edits one health history item (a medical condition, allergy or medication) in a modal
 * dialog. The constructor stores the type, the add-or-edit flag and the record. On Load the
 * captions and visibility are set by type, and then the record's values are copied into the
 * controls. On OK the description goes through a replaceable validation delegate, and the record
 * is inserted or updated on one opened connection that is then committed. DialogResult becomes OK
 * only after that commit; a cancelled or failed save sets None and leaves the form open.
 */
using System;
using System.Windows.Forms;

using Rallato.Common.Misc;
using Rallato.Persist.Common;
using Rallato.PORep.HealthHistory;
using Rallato.Persist;
using Rallato.Persist.Core;
using HealthHistory.Forms;

namespace HealthHistory 
{
    /// <summary>
    /// Summary description for AddEditHealthHistoryItem.
    /// </summary>
    public partial class AddEditHealthHistoryItem : System.Windows.Forms.Form
    {
        private HHTYPE _type;
        private bool _isNew;
        /// <summary>
        /// Set to true in OKBtn_Click only when the trimmed text differs from the record's
        /// description, so callers read DescriptionChanged after the dialog closes.
        /// </summary>
        private bool _descriptionChanged = false;

        public bool DescriptionChanged
        {
            get { return _descriptionChanged; }
            set { _descriptionChanged = value; }
        }

        /// <summary>
        /// Holds the record being edited. When adding, OKBtn_Click replaces it with a new record,
        /// so after OK the caller finds the saved record here. When editing it must be non-null,
        /// because OKBtn_Click reads its fields directly.
        /// </summary>
        public HealthHistItemRecord Rec { get; set; }

        // Func for validation, same signature as ValidateDescription for easier Mocking
        public delegate Boolean ValidateDescriptionDelegate(string description, HealthHistItemRecord curentRecord, HHTYPE type);
        /// <summary>
        /// Blank or whitespace text is rejected. When a record exists, the database is queried only
        /// if the text differs from the stored description ignoring case, so renaming "Asthma" to
        /// "ASTHMA" compares equal and skips the lookup. Otherwise any active (Status = 1) row with
        /// the same description and type rejects the text, using the record's own type when editing
        /// and the type argument when adding.
        /// </summary>
        private ValidateDescriptionDelegate _validateDelegate = (description, curentRecord, type) =>
        {
            if (string.IsNullOrWhiteSpace(description))
            {
                MessageBox.Show("The Description may not be empty", "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                Console.WriteLine("The description was blank or whitespace.");
                return false;
            }

            if (curentRecord != null)
            {
                // Need to compare with OIC, we don't want to open the database if nothing has changed.  
                if (string.Compare(curentRecord.Description, description, true) != 0)
		        {
                    // Look up the previous value that may have been saved in the DB
                    string sqlString = "select count(*) from admin.HHItem where Description = ? AND HHType = ? and Status = 1";
                    // The using statement covers only the following if statement, so the
                    // connection is disposed right after the count query.
                    using (Connection con = new Manager().CreateConnection())
                    if ((int)con.ExecuteSQLScalarQuery(sqlString, new SPParamTuple("@Description", description), new SPParamTuple("@HHType", (byte)curentRecord.Hhtype)) > 0)
                    {
			            // Any matching found in Health History Item table with same description and same type
                        MessageBox.Show(description + " already exists in the database and cannot be duplicated", "Add " + curentRecord.Hhtype, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        Console.WriteLine(description + " already exists in the DB.");
                        return false;
                    }
                }
            }
            else
            {
               string sqlString = "select count(*) from admin.HHItem where Description = ? AND HHType = ? and Status = 1";
               using (Connection con = new Manager().CreateConnection())
               if ((int)con.ExecuteSQLScalarQuery(sqlString, new SPParamTuple("@Description", description), new SPParamTuple("@HHType", (byte)type)) > 0)
               {
		            // Any matching found in Health History Item table with same description and same type
                    MessageBox.Show(description + " already exists in the database and cannot be duplicated", "Add " + type, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    Console.WriteLine(description + " already exists in the DB.");
                    return false;
               }
            }
            return true; // everything is good
        };
        /// <summary>
        /// Replacing the delegate lets validation run without message boxes or a database.
        /// </summary>
        public ValidateDescriptionDelegate ValidateDelegate { get { return _validateDelegate; } set { _validateDelegate = value; } }

        private Boolean ValidateDescription(ValidateDescriptionDelegate validateDelegate, String description, HealthHistItemRecord curentRecord, HHTYPE type)
        {
            return validateDelegate(description, curentRecord, type);
        }

        /// <summary>
        /// The fields are assigned before the form is shown because the Load handler reads them.
        /// </summary>
        public AddEditHealthHistoryItem(HHTYPE type, bool isNew, HealthHistItemRecord rec)
        {
            this._type = type;
            this._isNew = isNew;
            Rec = rec;
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }
        /// <summary>
        /// Disables the three flag checkboxes and hides the note. Load runs later, and for an
        /// existing medication ShowControls makes label1 visible again.
        /// </summary>
        public void EditDescriptionOnly()
        {
            DefaultCriticalChkB.Enabled = false;
            DefaultPopupChkB.Enabled = false;
            DefaultQuestChkB.Enabled = false;
            label1.Visible = false;
        }

        /// <summary>
        /// ShowControls must run first, so LoadControls can override the unchecked questionnaire
        /// box that ShowControls sets for medications with the record's stored value.
        /// </summary>
        private void AddEditHealthHistoryItem_Load(object sender, System.EventArgs e)
        {
            ShowControls();
            LoadControls();
        }

        private void ShowControls()
        {
            // For example, adding an Allergy gives the title "Add New Allergy".
            string text = _isNew ? "Add New " : "Edit ";
            if (_isNew) { label1.Text = "Note: Changes to Health History Setup may result in an updated version of any Questionnaire forms that include Health History."; }
            switch (_type)
            {
                case HHTYPE.Condition:
                    Text = text + "Medical Condition";
                    DefaultQuestChkB.Text = "Show as a Medical Condition in the Patient Questionnaire";
                    break;
                case HHTYPE.Allergy:
                    Text = text + "Allergy";
                    DefaultQuestChkB.Text = "Show as an Allergy in the Patient Questionnaire";
                    break;
                case HHTYPE.Medication:
                    Text = text + "Medication";
                    // Medications hide and uncheck the questionnaire box, so a new medication is
                    // saved with ShowInQuestionaire false. Other types keep the designer default,
                    // which is checked.
                    DefaultQuestChkB.Visible = false;
                    DefaultQuestChkB.Checked = false;
                    if (_isNew)
                    {
                        label1.Visible = false;
                    }
                    else 
                    {
                        label1.Visible = true;
                        label1.Text = "Note: Changes to a Health History item description will update the item description for ALL patients who have that item in their Health History.";
                    }
                    break;

            }
        }

        private void LoadControls()
        {
            // With no record, the designer defaults remain, and all three checkboxes start
            // checked.
            if (Rec != null)
            {
                DescTB.Text = Rec.Description;
                DefaultCriticalChkB.Checked = Rec.Critical;
                DefaultPopupChkB.Checked = Rec.Popup;
                DefaultQuestChkB.Checked = Rec.ShowInQuestionaire;
            }
        }

        private void CancelBtn_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            		this.Close();
        }

        private void OKBtn_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Validate required data is entered
                if (ValidateDescription(ValidateDelegate, DescTB.Text, Rec, _type) == false)
                {
                    DescTB.Focus();
                    return;
                }

                if (_isNew)
                {
                    Rec = new HealthHistItemRecord();
                }
                // The description is trimmed before it is compared and stored, so "  Latex " is
                // saved as "Latex".
                if (Rec.Description != DescTB.Text.Trim())
                {
                    Rec.Description = DescTB.Text.Trim();
                    DescriptionChanged = true;
                }

                using (Connection con = new Manager().CreateConnection())
                {
                    // One connection carries the item write and any bulk flag update, and both are
                    // committed together.
                    con.Open(true);
                    //HH Display Style Enhancements
                    //When changing any of the flags, confirm update for all existing patients
                    bool isCriticalFlagChanged = Rec.Critical != DefaultCriticalChkB.Checked;
                    bool isPopupFlagChanged = Rec.Popup != DefaultPopupChkB.Checked;
                    // For a new item the flags are compared with a fresh record's values. The
                    // follow-up dialog is only shown for an existing item, because only existing
                    // items have patient links to update.
                    if (isCriticalFlagChanged || isPopupFlagChanged)
                    {
                        if (!_isNew)
                        {
                            var updateAllForm = new UpdateHealthHistoryItemForm(isCriticalFlagChanged, isPopupFlagChanged, _type.ToString());
                            var updateFormResult = updateAllForm.ShowDialog();
                            if (updateFormResult == DialogResult.Cancel)
                            {
                                // Choosing Cancel in the follow-up dialog stops the save and keeps
                                // this form open. Rec.Description has already been changed in
                                // memory at this point.
                                this.DialogResult = DialogResult.None;
                                return;
                            }
                            else if (updateFormResult == DialogResult.OK && updateAllForm.UpdateForAllExisting)
                            {
                                // Runs only when the user confirmed the update for all existing
                                // patients. It uses the same connection, so it is part of the same
                                // commit.
                                UpdateCriticalAndPopupFlagsForAllPatients(con, Rec.Itemid, DefaultCriticalChkB.Checked,
                                    DefaultPopupChkB.Checked);
                            }
                        }
                        Rec.Critical = DefaultCriticalChkB.Checked;
                        Rec.Popup = DefaultPopupChkB.Checked;
                    }

                    if (Rec.ShowInQuestionaire != DefaultQuestChkB.Checked)
                    {
                        Rec.ShowInQuestionaire = DefaultQuestChkB.Checked;
                    }
                    if (Rec.Hhtype != _type)
                    {
                        Rec.Hhtype = _type;
                    }
                    // A new item is marked active before Insert; the duplicate check counts only
                    // active rows.
                    if (_isNew)
                    {
                        Rec.Status = true;
                        Rec.Insert(con);
                    }
                    else
                    {
                        Rec.Update(con);
                    }
                    con.Commit();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception while trying to write HealthItem to DB.  Msg: " + ex.Message);
                MessageBox.Show("The item could not be saved.  " + ex.Message, "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                // Setting None keeps the modal form open so the user can correct the entry or
                // cancel.
                this.DialogResult = DialogResult.None;
                return;
            }

            // Reached only when the save completed, so callers get OK only after the item was saved.
            DialogResult = DialogResult.OK;
            		this.Close();
        }

        /// <summary>
        /// Sets the critical and popup flags, written as 1 or 0, on every active patient link row
        /// for the item. Exceptions are only logged, so a failure here does not stop the item save
        /// or the commit in OKBtn_Click.
        /// </summary>
        public void UpdateCriticalAndPopupFlagsForAllPatients(IConnection con, Int32 itemId, Boolean isCritical, Boolean isPopup)
        {
            try
            {
                string query = "UPDATE admin.hhlinkpat_item SET critical = ?, popup = ? WHERE hhitemid = ? AND status=1";
                int recordsAffected = con.ExecuteSQLNonQuery(query, new SPParamTuple("@critical", isCritical ? 1 : 0),
                    new SPParamTuple("@popup", isPopup ? 1 : 0), new SPParamTuple("@itemId", itemId));
                // ExecuteSQLNonQuery returns the number of link rows changed, and it is logged
                // here.
                Console.WriteLine("UpdateCriticalForAllExistingPatients() updated number of records: " + recordsAffected);
            }
            catch (Exception ex)
            {
                Console.WriteLine("UpdateCriticalForAllExistingPatients(): " + ex.Message);
            }
        }
    }
}

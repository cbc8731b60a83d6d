/*
 * Dialog that adds or edits one emergency contact made of a name and a mobile phone number. The
 * parameterless constructor prepares a blank add, and the record constructor fills the boxes from
 * the given contact for editing. Text-change and leave handlers on both boxes reformat the phone,
 * show errors and recompute whether OK is enabled. OK then either saves a new contact or updates
 * the passed-in one, and closes with DialogResult.OK.
 */
using Rallato.POAssist.eDexEntities;
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Rallato.Common.Patient;
using System.Data.SqlClient;
using Rallato.Common.eDexEntities;
using Rallato.Persist.Common;
using Rallato.Common;

namespace HealthHistory.Forms
{
    public partial class AddEditEmergencyContact : Form
    {
        /// <summary>
        /// Set only when OK creates a new contact; it stays null after an in-place edit, so
        /// SelectedEntity returns null in that case.
        /// </summary>
        private eDexContact _rec;
        private eDexContact _initialRec;

        /// <summary>
        /// When true, OK saves a new contact built from the boxes even if an original was passed
        /// in, leaving that original unchanged.
        /// </summary>
        public bool CreateNewContactFromPassedIn { get; set; }
        public eDexContact _orig { get; set; }
        public eDexContact SelectedEntity { get { return _rec; } }

        public AddEditEmergencyContact()
        {
            InitializeComponent();
            // Runs after the controls exist, so OK starts disabled while both boxes are empty.
            SetOKBtnState();
            this.Text = "Add Emergency Contact";
        }

        public AddEditEmergencyContact(eDexContact rec)
        {
            _orig = rec;
            _initialRec = rec;
            InitializeComponent();
            // Needs _orig set and the controls created first; setting the box text fires the
            // TextChanged handlers, which recompute the OK state.
            PopulateFields();
            SetOKBtnState();
            this.Text = "Edit Emergency Contact";
        }

        private void PopulateFields()
        {
            if (_orig != null)
            {
                this.FirstTB.Text = _orig.ContactName;
                PhoneTB.Text = _orig.CellNum != null ? _orig.CellNum.Number : string.Empty;
            }
            else
            {
                ClearFields();
            }
        }

        private void ClearFields()
        {
            FirstTB.Text = string.Empty;
            PhoneTB.Text = string.Empty;
        }

        private void OkBtn_Click(object sender, EventArgs e)
        {
            if (_orig == null || CreateNewContactFromPassedIn)
            {
                _rec = new eDexContact();
                _rec.ContactName = FirstTB.Text;
                _rec.CellNum = new PhoneData(PhoneType.Mobile, PhoneTB.Text);
                // The contact is filed under the category reserved for emergency contacts, and the
                // phone is stored as mobile using the box text as shown, formatting included.
                _rec.ContactCategoryID = ContactCategory.GeCategoryIDFromReserveType(ECategoryReservedType.EmergencyContacts);
                _rec.Save((IConnection)null);
            }
            else
            {
                _orig.ContactName = FirstTB.Text;
                _orig.CellNum = new PhoneData(PhoneType.Mobile, PhoneTB.Text);
                // Edits change the passed-in object itself, so any caller holding that reference
                // sees the new values.
                _orig.UpdateRecord();
            }

            this.DialogResult = DialogResult.OK;
            Close();
        }

        private void CancelBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void PhoneTB_Leave(object sender, EventArgs e)
        {
            // Non-digits are removed before the phone is checked and reformatted; for example,
            // "555-1234" leaves seven digits and shows "Invalid phone number".
            var phoneString = PatientEnumExtensionHelper.StripPhone(RemoveNonNumeric(PhoneTB.Text));
            PhoneTB.Text = PatientEnumExtensionHelper.FormatPhone(phoneString);
            if (string.IsNullOrEmpty(phoneString))
            {
                PhoneErrorProvider.SetError(this.PhoneTB, "Phone number is required");
            }
            else if (phoneString.Length != 10)
            {
                PhoneErrorProvider.SetError(this.PhoneTB, "Invalid phone number");
            }
            else
            {
                PhoneErrorProvider.Clear();
            }

            SetOKBtnState();
        }

        private string RemoveNonNumeric(string phone)
        {
            return Regex.Replace(phone, "[^0-9]+", "");
        }

        private void SetOKBtnState()
        {
            var phoneString = RemoveNonNumeric(PhoneTB.Text);
            // Requires a non-empty name and exactly ten digits once non-digits are dropped; for
            // example, "(555) 123-4567" gives "5551234567" and passes.
            OkBtn.Enabled = FirstTB.Text.Length > 0 && phoneString.Length == 10;
        }

        private void ValidatedForOK(object sender, EventArgs e)
        {
            // The name is trimmed here, so a name of only spaces is flagged as missing.
            if (string.IsNullOrEmpty(FirstTB.Text.Trim()))
            {
                FirstNameErrorProvider.SetError(this.FirstTB, "A name is required");
            }
            else
            {
                FirstNameErrorProvider.Clear();
            }

            SetOKBtnState();
        }

        private void PhoneTB_TextChanged(object sender, EventArgs e)
        {
            //If text is typed in PhoneTB.Text directly, check length == 10 and format it
            if(PhoneTB.Text.Length == 10)
            {
                // Reached only when exactly ten characters are in the box; formatting is skipped
                // unless ten digits remain after stripping.
                var tempPhoneValue = PatientEnumExtensionHelper.StripPhone(RemoveNonNumeric(PhoneTB.Text));
                if (tempPhoneValue.Length == 10)
                {
                    // Unhooked so that assigning the formatted text does not re-enter this
                    // handler; it is hooked again at the end.
                    PhoneTB.TextChanged -= new EventHandler(PhoneTB_TextChanged);
                    this.PhoneTB.Text = PatientEnumExtensionHelper.FormatPhone(tempPhoneValue);
                    // Puts the caret at position 13, the box's maximum length, so typing continues
                    // after the formatted number.
                    this.PhoneTB.SelectionStart = 13;
                    this.PhoneTB.SelectionLength = 0;
                    this.PhoneErrorProvider.Clear();
                    SetOKBtnState();
                    // Keeps OK on only when a name has been entered, matching the check just made by
                    // SetOKBtnState.
                    OkBtn.Enabled = FirstTB.Text.Length > 0;
                    PhoneTB.TextChanged += new EventHandler(PhoneTB_TextChanged);
                }
            }
        }

        private void FirstTB_TextChanged(object sender, EventArgs e)
        {
            // Clearing text re-disables OK here as well as in the Leave check.
            if (!string.IsNullOrEmpty(FirstTB.Text.Trim()))
            {
                FirstNameErrorProvider.Clear();
            }

            // Runs on every keystroke, so emptying the name disables OK immediately, while a
            // non-blank name clears any earlier name error.
            SetOKBtnState();
        }
    }
}

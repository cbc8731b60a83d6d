/*
 * Drives a dialog that adds, edits or inactivates a patient's link to a health history item
 * (condition, medication or allergy) picked from a source collection. The constructors record the
 * mode and the existing link. Load sets the title and labels, fills the date pickers and then
 * enables or locks controls by mode and end date. The end picker treats EndDTP.MaxDate as "no end
 * date": while the form is open that value is swapped for the window's creation time and shown
 * blank, and OK swaps it back before saving. OK then inserts a new link or updates LinkItem,
 * asking for confirmation first when the item is being inactivated.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Rallato.PORep.HealthHistory;
using Rallato.Common;
using Rallato.Common.Misc;
using Rallato.Persist;
using Rallato.POAssist;

namespace HealthHistory
{
    public partial class AddItemForm : Form
    {
        /// <summary>
        /// Mode flags: with both _isInactivating and _isEditting false the form is in add mode; the
        /// second constructor sets exactly one of them.
        /// </summary>
        private bool _isInactivating;
        private HHTYPE _type;
        private Patient _pat;
        private bool _isNew;
        private HealthHistItemRecord _selectedItem;
        private bool _isEditting;
        private HealthHistLinkRecord _linkItem;
        private EntityCollection<HealthHistItemRecord> _source;
        private List<HealthHistLinkRecord> _linksource;
        /// <summary>
        /// When set, the end date is forced to today and its controls are locked, both in Load and
        /// again when OK saves.
        /// </summary>
        private bool _inactivateToday;
        /// <summary>
        /// Set at the start of OK so EndDTP_ValueChanged turns the creation-time placeholder back
        /// into MaxDate; reset to false when the user cancels the inactivation prompt.
        /// </summary>
        private bool _formIsClosed;
        /// <summary>
        /// One-shot flag read and cleared by EndDTP_ValueChanged, telling it the MaxDate it sees
        /// came from the clear button, so it must also blank the display.
        /// </summary>
        private bool _clearDateButtonPressed;
       
        /// <summary>
        /// Holds the dateTime when the window is created.
        /// </summary>
        private DateTime _dateTimeCreateWindow = DateTime.Now;
        
        /// <summary>
        /// Holds the link being edited, or the record created by OK in add mode, for the caller to
        /// read after DialogResult.OK.
        /// </summary>
        public HealthHistLinkRecord LinkItem
        {
            get { return _linkItem; }
            set { _linkItem = value; }
        }

        /// <summary>
        /// Add-mode constructor; the overload with a record chains here first, so the shared fields
        /// are set before its own work.
        /// </summary>
        public AddItemForm(HHTYPE type, Patient pat, EntityCollection<HealthHistItemRecord> source, bool isNew,
                 List<HealthHistLinkRecord> linksource)
        {
            _type = type;
            _pat = pat;
            _isNew = isNew;
            _selectedItem = null;
            _source = source;
            _linksource = linksource;

            // InitializeComponent must run before SetDateFormat and the autocomplete setup,
            // because it creates the pickers and the text box they touch.
            InitializeComponent();
            SetDateFormat();
            // The autocomplete list lets typed text match a source description, which
            // GetSelectedValue then resolves to a record.
            textBox1.AutoCompleteCustomSource = GetCurrentTypeList(type);
        }

        public AddItemForm(HHTYPE type, Patient pat, EntityCollection<HealthHistItemRecord> source, bool isNew, 
                HealthHistLinkRecord rec, bool isInactivating, List<HealthHistLinkRecord> linksource, bool inactivateToday = false) : 
            this(type, pat, source, isNew, linksource)
        {
            _linkItem = rec;            
            _selectedItem = new HealthHistItemRecord(rec.Hhitemid);
            SetDateFormat();
            // A start date outside the picker's range cannot be assigned to Value, so the text is
            // cleared instead.
            if (rec.Startdate <= StartDTP.MinDate || rec.Startdate >= StartDTP.MaxDate)
            {
                StartDTP.Text = string.Empty;
            }

            if (rec.Enddate <= EndDTP.MinDate || rec.Enddate >= EndDTP.MaxDate)
            {
                // The handler is detached so that setting MaxDate here is not swapped for the
                // creation time; PopulateControls later blanks the display for this case.
                EndDTP.ValueChanged -= EndDTP_ValueChanged;
                EndDTP.Text = string.Empty;
                EndDTP.Value = EndDTP.MaxDate;
                EndDTP.ValueChanged += EndDTP_ValueChanged;
            }

            if (isInactivating)
            {
                _isInactivating = isInactivating;
            }
            else
            {
                _isEditting = true;
            }
            _inactivateToday = inactivateToday;
        }

        /// <summary>
        /// The three pickers use Custom format, so each needs the region date pattern from
        /// RegionSpecificStringGetter to show a date at all.
        /// </summary>
        private void SetDateFormat()
        {
            this.StartDTP.CustomFormat = RegionSpecificStringGetter.GetDateFormat();
            this.ReportedDTP.CustomFormat = RegionSpecificStringGetter.GetDateFormat();
            this.EndDTP.CustomFormat = RegionSpecificStringGetter.GetDateFormat();
        }

        /// <summary>
        /// Later blocks override earlier ones, so their order sets the final enabled state: the
        /// inactivate-today block wins for the end date controls and the editing block last unlocks
        /// the note.
        /// </summary>
        private void AddItemForm_Load(object sender, EventArgs e)
        {
            SetTitle();
            SetLabels();
            PopupChkB.Visible = true;
            PopupChkB.Enabled = true;
            CriticalChkB.Visible = true;
            CriticalChkB.Enabled = true;
            PopulateControls();
            if (!_isNew)
            {
                LoadPatientItems();
            }
            
            // enable is true for a new item or one whose end date is after today; an item ended
            // today or earlier is locked unless the form was opened to inactivate it.
            bool enable = _linkItem == null || _linkItem.Enddate.Date > DateTime.Today;
            //This is for not allowing you to change the Inactivate date if the inactivted date is less then today.
            EndDTP.Enabled = enable || _isInactivating;
            clearDateButton.Enabled = enable || _isInactivating;
            EndDateLbl.Enabled = enable || _isInactivating;

            this.richTextEditor1.Enabled = enable || _isInactivating;

            if (_isInactivating)
            {
                StartDTP.Enabled = false;
                StartDateLbl.Enabled = false;
                ReportedDTP.Enabled = false;
                ReportedDateLbl.Enabled = false;
                textBox1.Enabled = false;
                DescriptionLbl.Enabled = false;
                SelectConditionBtn.Enabled = false;               
                PopupChkB.Enabled = false;
                CriticalChkB.Enabled = false;
            }
            
            if (_inactivateToday)
            {
                EndDTP.Enabled = false;
                EndDateLbl.Enabled = false;
                clearDateButton.Enabled = false;
                EndDTP.Value = DateTime.Today;
            }

            if (_linkItem != null)
            {
                // For an existing link whose end date lies more than 1000 days before
                // DateTime.MaxValue, the description and reported date are locked and the start
                // date and flags follow enable.
                if (_linkItem.Enddate < DateTime.MaxValue.AddDays(-1000))
                {
                    StartDTP.Enabled = enable;
                    StartDateLbl.Enabled = enable;
                    ReportedDTP.Enabled = false;
                    ReportedDateLbl.Enabled = false;
                    textBox1.Enabled = false;
                    DescriptionLbl.Enabled = false;
                    SelectConditionBtn.Enabled = false;
                    PopupChkB.Enabled = enable;
                    CriticalChkB.Enabled = enable;                    
                }
            }

            if (_isEditting)
            {
                ReportedDTP.Enabled = false;
                ReportedDateLbl.Enabled = false;
                textBox1.Enabled = false;
                DescriptionLbl.Enabled = false;
                SelectConditionBtn.Enabled = false;
                this.richTextEditor1.Enabled = true;
            }            
        }

        /// <summary>
        /// Copies the stored link into the controls; it runs after PopulateControls, so its values
        /// win where both set a control.
        /// </summary>
        private void LoadPatientItems()
        {
            if (_linkItem != null)
            {
                textBox1.Text = _linkItem.Description;
                richTextEditor1.Text = _linkItem.Note;
                PopupChkB.Checked = _linkItem.Popup;
                CriticalChkB.Checked = _linkItem.Critical;
                ReportedDTP.Value = _linkItem.Reporteddate;
                if (_linkItem.Startdate > DateTimePicker.MinimumDateTime && _linkItem.Startdate >= DateTimePicker.MaximumDateTime)
                {
                    StartDTP.Value = _linkItem.Startdate;
                }
                // Only an end date strictly inside the picker's range is assigned; otherwise
                // PopulateControls has already left the picker blank.
                if (_linkItem.Enddate > DateTimePicker.MinimumDateTime && _linkItem.Enddate < DateTimePicker.MaximumDateTime)
                {
                    EndDTP.Value = _linkItem.Enddate;
                }
            }
        }

        /// <summary>
        /// A single space as CustomFormat is what shows the picker as empty while it still holds a
        /// value.
        /// </summary>
        private void PopulateControls()
        {
            if (_linkItem != null)
            {
                if (_linkItem.Startdate <= DateTimePicker.MinimumDateTime)
                {
                    StartDTP.Value = DateTimePicker.MinimumDateTime;
                    StartDTP.CustomFormat = " ";
                }
                else
                {
                     StartDTP.Value = _linkItem.Startdate;
                }
                if (_linkItem.Enddate >= DateTimePicker.MaximumDateTime)
                {
                    EndDTP.CustomFormat = " ";
                }
                else
                {
                     EndDTP.Value = _linkItem.Enddate;
                }
            }
            else
            {
                // For a new item, setting MaxDate fires EndDTP_ValueChanged, which swaps it for
                // the creation time; the blank format then hides that value until the user picks a
                // date.
                StartDTP.Value = DateTime.Now;
                EndDTP.Value = EndDTP.MaxDate;
                EndDTP.CustomFormat = " ";
            }
        }

        /// <summary>
        /// Condition and any unknown type share the "Medical Condition" label.
        /// </summary>
        private void SetLabels()
        {
            DescriptionLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            switch (_type)
            {
                case HHTYPE.Condition:
                default:
                    DescriptionLbl.Text = "&Medical Condition:";
                    break;
                case HHTYPE.Medication:
                    DescriptionLbl.Text = "&Medication:";
                    break;
                case HHTYPE.Allergy:
                    DescriptionLbl.Text = "&Allergy:";
                    break;
            }
        }

        /// <summary>
        /// Produces titles such as "Edit Allergy for Last, First Middle. (Preferred)"; the middle
        /// and preferred parts are added only when non-empty.
        /// </summary>
        private void SetTitle()
        {
            string str;
            // THIS PART IS TO DEAL WITH THE SPECIFIC CASE - LAUNCHING ADDITEM FORM IN EDIT MODE FROM A LIST
            if (_isInactivating==false && _isEditting == false)
            {
                str = "Add ";
            }
            else if (_isEditting == true)
            {
                str = "Edit ";
            }
            else
            {
                str = "Inactivate ";
            }
            switch (_type)
            {
                case HHTYPE.Condition:
                    str += "Medical Condition";
                    break;
                case HHTYPE.Medication:
                    str += "Medication";
                    break;
                case HHTYPE.Allergy:
                    str += "Allergy";
                    break;
                default:
                    str += "Item";
                    break;
            }

            if (_pat != null)
            {
                str += " for " + _pat.LastName + ", " + _pat.FirstName;
                if (_pat.MiddleName.Length > 0)
                {
                    str += " " + _pat.MiddleName + ".";
                }
                if (_pat.PreferredName.Length > 0)
                {
                    str += " (" + _pat.PreferredName + ")";
                }
            }

            Text = str;
        }

        /// <summary>
        /// Flags from the chosen catalogue item become the defaults for the new link; the user can
        /// still change them.
        /// </summary>
        private void SelectConditionBtn_Click(object sender, EventArgs e)
        {
            SelectHealthHistItem shh = new SelectHealthHistItem(_type);
            if (shh.ShowDialog() == DialogResult.OK)
            {
                _selectedItem = (HealthHistItemRecord)shh.SelectedObject;
                textBox1.Text = _selectedItem.Description;
                PopupChkB.Checked = _selectedItem.Popup;
                CriticalChkB.Checked = _selectedItem.Critical;
            }
        }

        private void CancelBtn_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Add mode inserts a new HealthHistLinkRecord; other modes update LinkItem in place.
        /// Cancelling the inactivation prompt rolls back the changed fields and keeps the dialog
        /// open.
        /// </summary>
        private void OkBtn_Click(object sender, System.EventArgs e)
        {
            _formIsClosed = true;
            // Rerunning the handler with _formIsClosed set converts the creation-time placeholder
            // back into MaxDate, so an untouched end date is saved as "no end date".
            EndDTP_ValueChanged(null, null);
            if(_isNew)
            {
                if(_selectedItem == null)
                {
                    if (textBox1.TextLength > 0)
                    {
                        // When nothing was picked with the button, typed text is matched
                        // case-insensitively against the source descriptions.
                        _selectedItem = _source.Find(p => string.Compare(p.Description, textBox1.Text, true) == 0);
                    }
                }
                if(_selectedItem == null)
                {
                    MessageBox.Show("An item needs to be selected to continue.", "Add Item", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    textBox1.Focus();
                    return;
                }
                if(AlreadyHaveThisAlert())
                {
                    MessageBox.Show("This item already exists for this patient.", "Add Item", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    textBox1.Focus();
                    return;
                }
              
                LinkItem = new HealthHistLinkRecord(_pat.PatientId, _selectedItem.Itemid,
                    ReportedDTP.Value, CriticalChkB.Checked, PopupChkB.Checked, richTextEditor1.Text);
                // Kept so the end date can be restored if the user cancels the prompt below.
                DateTime initialDate = LinkItem.Enddate;
                LinkItem.Startdate = StartDTP.Value;
                if (EndDTP.Enabled == true)
                {
                   LinkItem.Enddate = EndDTP.Value;
                }
                // Any end date other than MaxDate counts as inactivation and needs confirmation.
                if (LinkItem.Enddate != EndDTP.MaxDate && LinkItem.Status == true)
                {
                    if (MessageBox.Show("When this item is inactivated, it will be inactivated permanently (no changes can be made to it). An inactivated item can still be viewed. Future inactivated items remain editable until the scheduled date. Do you want to continue?"
                        , "Health History - Inactivate"
                        , MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                    {
                        LinkItem.Enddate = initialDate;//Reset Value back to origonal.
                        LinkItem.Status = true;// Reset Status.
                        _formIsClosed = false;
                        return;
                    }
                    else
                    {
                        // Status goes false only for an end date of today or earlier; a future end
                        // date is saved with Status left unchanged.
                        if (LinkItem.Enddate.Date <= DateTime.Today)
                        { LinkItem.Status = false; }
                    }
                }
                LinkItem.Insert();
            }
            else
            {
                // Original end date and note are kept so a cancelled prompt can restore them on
                // the shared LinkItem object.
                DateTime initialEndDate = LinkItem.Enddate;//for rollback.
                string initialNoteValue = LinkItem.Note;//for rollback.
                if (_selectedItem != null)
                {
                    LinkItem.Hhitemid = _selectedItem.Itemid;
                }
                // Each field is copied only when its control is enabled, so values locked by Load
                // are not overwritten.
                if (ReportedDTP.Enabled == true)
                {
                   LinkItem.Reporteddate = ReportedDTP.Value;
                }
                LinkItem.Note = richTextEditor1.Text;
                _linkItem.Popup = PopupChkB.Checked;
                _linkItem.Critical = CriticalChkB.Checked;
                if (StartDTP.Enabled == true)
                {
                    LinkItem.Startdate = StartDTP.Value;
                }
                if (EndDTP.Enabled == true && EndDTP.Text.Length >= 1 && !String.IsNullOrWhiteSpace(EndDTP.Text))
                {
                    LinkItem.Enddate = EndDTP.Value;
                }
                else if (EndDTP.Enabled == true && EndDTP.Value == EndDTP.MaxDate)
                {
                    LinkItem.Enddate = EndDTP.MaxDate;
                }
                // Inactivating with no date chosen (MaxDate or blank text) means inactivate today.
                if (_isInactivating == true && EndDTP.Enabled == true)
                {
                    if (EndDTP.Value == EndDTP.MaxDate || String.IsNullOrWhiteSpace(EndDTP.Text) == true)
                    {
                        LinkItem.Enddate = DateTime.Today;
                    }
                }
                if (_inactivateToday)
                {
                    LinkItem.Enddate = DateTime.Today;
                }
                // Because && binds tighter than ||, the prompt shows when inactivating, when
                // inactivating today, or when the end date changed to a real date while Status is
                // true.
                if (_isInactivating == true || _inactivateToday == true ||
                    initialEndDate.Date != EndDTP.Value && EndDTP.Value != EndDTP.MaxDate
                    && LinkItem.Status == true)
                {
                    if (MessageBox.Show("When this item is inactivated, it will be inactivated permanently (no changes can be made to it). An inactivated item can still be viewed. Future inactivated items remain editable until the scheduled date. Do you want to continue?"
                          , "Health History - Inactivate"
                          , MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                    {
                        //LINES BELLOW ARE FOR RESETING VALUES BACK TO WHAT THEY WERE.
                        LinkItem.Enddate = initialEndDate;//Reset Value back to origonal.
                        LinkItem.Status = true;// Reset Status.
                        _formIsClosed = false;
                        LinkItem.Note = initialNoteValue;
                        return;
                    }
                    else
                    {
                        // Same rule as add mode: only an end date on or before today sets Status
                        // to false.
                        if (LinkItem.Enddate.Date <= DateTime.Today)
                        { LinkItem.Status = false; }
                    }
                }
                LinkItem.Update();
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Checks to see if the item is already attached to the patient
        /// and active before adding - if so tell user that the condition is
        /// already on the list
        /// </summary>
        /// <returns>true if the condition is already present, false otherwise</returns>
        bool AlreadyHaveThisAlert()
        {
            // Skipped entirely while inactivating; otherwise compares the typed text
            // case-insensitively with every active link except LinkItem itself, stopping at the
            // first match.
            bool retVal = false;
            if (_isInactivating != true)
            {
                foreach (HealthHistLinkRecord item in _linksource)
                {
                    if (LinkItem != item && item.Status == true)
                    {
                        if (string.Compare(item.Description, textBox1.Text, true) == 0)
                        {
                            retVal = true;
                            break;
                        }
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// A start value above MinDate shows in the region format; at MinDate the format is reset
        /// to an empty string.
        /// </summary>
        private void StartDTP_ValueChanged(object sender, EventArgs e)
        {
            if (StartDTP.Value > StartDTP.MinDate)
            {
                StartDTP.CustomFormat = RegionSpecificStringGetter.GetDateFormat();
            }
            else
            {
                StartDTP.CustomFormat = "";
            }
        }

        /// <summary>
        /// Keeps MaxDate out of the visible picker while the form is open and restores it on OK.
        /// Example: the clear button sets MaxDate, the first branch resets the flag, stores the
        /// creation time and blanks the display; on OK the second branch sees the creation time and
        /// writes MaxDate back.
        /// </summary>
        private void EndDTP_ValueChanged(object sender, EventArgs e)
        {
            if (EndDTP.Value == EndDTP.MaxDate && _formIsClosed == false)
            {
                if (_clearDateButtonPressed)
                {
                    _clearDateButtonPressed = false;
                    // Detaching the handler stops the assignment below from re-entering this
                    // method.
                    EndDTP.ValueChanged -= EndDTP_ValueChanged;
                    EndDTP.Value = _dateTimeCreateWindow;
                    EndDTP.CustomFormat = " ";
                    EndDTP.ValueChanged += EndDTP_ValueChanged;
                }
                else
                {
                    EndDTP.ValueChanged -= EndDTP_ValueChanged;
                    EndDTP.Value = _dateTimeCreateWindow;
                    EndDTP.ValueChanged += EndDTP_ValueChanged;
                }
            }
            else if (_formIsClosed && EndDTP.Value == _dateTimeCreateWindow)
            {
                EndDTP.ValueChanged -= EndDTP_ValueChanged;
                EndDTP.Value = EndDTP.MaxDate;
            }
            else if (EndDTP.Value < EndDTP.MaxDate)
            {
                // A real date below MaxDate is made visible again in the region format.
                EndDTP.CustomFormat = RegionSpecificStringGetter.GetDateFormat();
            }
            else
            {
                EndDTP.CustomFormat = "";
            }
        }

        /// <summary>
        /// Every description in _source is added, so the autocomplete covers the whole source
        /// collection.
        /// </summary>
        private AutoCompleteStringCollection GetCurrentTypeList(HHTYPE type)
        {
            AutoCompleteStringCollection stringCollection = new AutoCompleteStringCollection();
            foreach (HealthHistItemRecord item in _source)
            {
                stringCollection.Add(item.Description);
            }
            return stringCollection;
        }

        private void textBox1_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            GetSelectedValue();
        }

        /// <summary>
        /// A matching description replaces _selectedItem; a non-matching text leaves any earlier
        /// selection in place.
        /// </summary>
        private void GetSelectedValue()
        {
            HealthHistItemRecord retVal = _source.Find(p => string.Compare(p.Description, textBox1.Text, true) == 0);
            if (retVal != null)
            {
                _selectedItem = retVal;
            }
        }

        private void textBox1_Enter(object sender, EventArgs e)
        {
            // While the text box has focus, Enter does not trigger OK through AcceptButton; Leave
            // restores it.
            AcceptButton = null;
        }

        private void textBox1_Leave(object sender, EventArgs e)
        {
            AcceptButton = OkBtn;
        }

        /// <summary>
        /// When the start picker is blank (at or below the minimum), opening the calendar first
        /// sets it to now, so the drop-down starts on today and the text shows a date.
        /// </summary>
        private void StartDTP_DropDown(object sender, EventArgs e)
        {   
            if (StartDTP.Value <= DateTimePicker.MinimumDateTime)
            {
                foreach (Control control in StartDTP.Controls)
                {
                   control.Cursor = control.Cursor;
                }
               StartDTP.Value = DateTime.Now;
               StartDTP.Text = DateTime.Now.ToShortDateString();
            }
        }

        /// <summary>
        /// Typing an exact description copies that item's popup and critical flags into the
        /// checkboxes, as the selection button does.
        /// </summary>
        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            GetSelectedValue();
            if (_selectedItem != null)
            {
                PopupChkB.Checked = _selectedItem.Popup;
                CriticalChkB.Checked = _selectedItem.Critical;
            }
        }

        private void clearDateButton_Click(object sender, EventArgs e)
        {
            _clearDateButtonPressed = true;
            // The assignment raises ValueChanged at once, and the handler sees the flag set just
            // above.
            EndDTP.Value = EndDTP.MaxDate;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using HealthHistory.Forms;
using Rallato.POAssist;
using Rallato.PORep.HealthHistory;
using Rallato.Shared.Forms;

namespace HealthHistory
{
    /// <summary>
    /// The Health History module's window: the patient's conditions, allergies and medications, the
    /// health history note, the emergency contact and the pharmacy. Started as HealthHistory.exe /ID&lt;patient&gt;.
    /// </summary>
    public class HealthHistoryForm : Form
    {
        private readonly HHFormViewModel _viewModel = new HHFormViewModel();
        private readonly ToolStrip _toolbar = new ToolStrip();
        private readonly ToolStripButton _viewInactive = new ToolStripButton("View Inactive") { CheckOnClick = true, Checked = true };
        private readonly Label _patientName = new Label();
        private readonly PictureBox _picture = new PictureBox();
        private readonly Label _contacts = new Label();
        private readonly TextBox _note = new TextBox();
        private readonly Dictionary<HHTYPE, ListView> _lists = new Dictionary<HHTYPE, ListView>();

        public HealthHistoryForm()
        {
            Text = "Health History";
            ClientSize = new Size(900, 620);
            BuildLayout();
            int patId = GetPatIdFromCommandLineArgs(Environment.GetCommandLineArgs());
            if (patId != 0)
                SetPatient(new Patient(patId));
        }

        public HHFormViewModel ViewModel => _viewModel;

        /// <summary>The patient of "/ID&lt;n&gt;" among the arguments; 0 when there is none.</summary>
        public static int GetPatIdFromCommandLineArgs(string[] args)
        {
            foreach (string arg in args ?? new string[0])
            {
                int id;
                if (arg != null && arg.StartsWith("/ID", StringComparison.OrdinalIgnoreCase) && int.TryParse(arg.Substring(3), out id))
                    return id;
            }
            return 0;
        }

        public void SetPatient(Patient patient)
        {
            _viewModel.CurrentPatient = patient;
            RefreshView();
        }

        private void BuildLayout()
        {
            AddButton("Select Patient", SelectPatient);
            AddButton("Add Condition", () => AddItem(HHTYPE.Condition));
            AddButton("Add Allergy", () => AddItem(HHTYPE.Allergy));
            AddButton("Add Medication", () => AddItem(HHTYPE.Medication));
            AddButton("Add Multiple", AddMultiple);
            AddButton("Edit", () => EditSelected(false));
            AddButton("Inactivate", () => EditSelected(true));
            AddButton("Delete", DeleteSelected);
            _viewInactive.CheckedChanged += (s, e) => { _viewModel.ViewInactive = _viewInactive.Checked; RefreshView(); };
            _toolbar.Items.Add(_viewInactive);
            AddButton("Note", EditNote);
            AddButton("Emergency Contact", SelectEmergencyContact);
            AddButton("Pharmacy", SelectPharmacyContact);
            AddButton("Copy to Clinical Note", CopyToClinicalNote);
            AddButton("Print", Print);
            AddButton("Setup", () => { HealthHistSetup.LaunchHealthHistorySetup(); RefreshView(); });
            AddButton("Convert Alerts", () => { using (var f = new MedAlertConversionUtil()) f.ShowDialog(this); RefreshView(); });
            _toolbar.Dock = DockStyle.Top;

            _patientName.SetBounds(12, 40, 600, 24);
            _patientName.Font = new Font(Font.FontFamily, 12, FontStyle.Bold);
            _picture.SetBounds(12, 70, 100, 120);
            _picture.BorderStyle = BorderStyle.FixedSingle;
            _picture.SizeMode = PictureBoxSizeMode.Zoom;
            _contacts.SetBounds(124, 70, 760, 120);
            int x = 12;
            foreach (HHTYPE type in new[] { HHTYPE.Condition, HHTYPE.Allergy, HHTYPE.Medication })
            {
                var list = new ListView { View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = false };
                list.SetBounds(x, 200, 285, 280);
                list.Columns.Add(type == HHTYPE.Condition ? "Conditions" : type == HHTYPE.Allergy ? "Allergies" : "Medications", 150);
                list.Columns.Add("Reported", 70);
                list.Columns.Add("Status", 60);
                list.DoubleClick += (s, e) => EditSelected(false);
                list.Enter += (s, e) => { foreach (ListView other in _lists.Values) if (other != list) other.SelectedItems.Clear(); };
                _lists[type] = list;
                Controls.Add(list);
                x += 293;
            }
            var noteLabel = new Label { Text = "Health History Note:" };
            noteLabel.SetBounds(12, 488, 200, 18);
            _note.SetBounds(12, 508, 870, 100);
            _note.Multiline = true;
            _note.ReadOnly = true;
            _note.ScrollBars = ScrollBars.Vertical;
            Controls.AddRange(new Control[] { _patientName, _picture, _contacts, noteLabel, _note, _toolbar });
        }

        private void AddButton(string text, Action action)
        {
            var button = new ToolStripButton(text);
            button.Click += (s, e) => action();
            _toolbar.Items.Add(button);
        }

        private Patient CurrentPatient => _viewModel.CurrentPatient;

        private bool PatientSelected => CurrentPatient != null && CurrentPatient.IsValid;

        private void RefreshView()
        {
            _viewModel.ReloadPat();
            _viewModel.RepopulateLists();
            Text = "Health History" + (PatientSelected ? " - " + _viewModel.PatientNameStringWithoutChart : string.Empty);
            _patientName.Text = PatientSelected ? _viewModel.PatientNameString : "No patient selected";
            Image old = _picture.Image;
            _picture.Image = PatientSelected ? _viewModel.PatientPicture : null;
            old?.Dispose();
            Fill(HHTYPE.Condition, _viewModel.CondList);
            Fill(HHTYPE.Allergy, _viewModel.AllergyList);
            Fill(HHTYPE.Medication, _viewModel.MedList);
            _note.Text = _viewModel.MedAlertNote;
            _contacts.Text = string.Format("Emergency Contact: {0}  {1}  {2}\r\nPrimary Care Physician: {3}  {4}  {5}\r\nPharmacy: {6}  {7}  Phone {8}  Fax {9}",
                _viewModel.EmergencyContactName, _viewModel.EmergencyContactRelationship, _viewModel.EmergencyContactPhone,
                _viewModel.PrimaryCarePhysicianName, _viewModel.PrimaryCarePhysicianSpeciality, _viewModel.PrimaryCarePhysicianPhone,
                _viewModel.PharmacyName, _viewModel.PharmacyLocation, _viewModel.PharmacyPhone, _viewModel.PharmacyFax);
            foreach (ToolStripItem item in _toolbar.Items)
                item.Enabled = PatientSelected || item.Text == "Select Patient" || item.Text == "Setup" || item.Text == "Convert Alerts";
        }

        private void Fill(HHTYPE type, List<HealthHistLinkRecord> records)
        {
            ListView list = _lists[type];
            list.Items.Clear();
            foreach (HealthHistLinkRecord rec in records)
            {
                var row = new ListViewItem(new[] { (rec.Critical ? "! " : string.Empty) + rec.Description, rec.ReporteddateStr, rec.StatusStr }) { Tag = rec };
                if (!rec.Status) row.ForeColor = SystemColors.GrayText;
                list.Items.Add(row);
            }
        }

        /// <summary>The selected item of whichever list has one.</summary>
        public HealthHistLinkRecord SelectedRecord
        {
            get { return _lists.Values.SelectMany(l => l.SelectedItems.Cast<ListViewItem>()).Select(i => (HealthHistLinkRecord)i.Tag).FirstOrDefault(); }
        }

        private void SelectPatient()
        {
            Patient patient;
            bool selected;
            SelectPatientForm.Launch(out patient, out selected, string.Empty);
            if (selected && patient != null)
                SetPatient(new Patient(patient.PatientId));
        }

        private void AddItem(HHTYPE type)
        {
            using (var form = new AddItemForm(type, CurrentPatient, HealthHistItemRecord.LoadByType_Status(type, true), true, ListOf(type)))
                if (form.ShowDialog(this) == DialogResult.OK) RefreshView();
        }

        private List<HealthHistLinkRecord> ListOf(HHTYPE type)
        {
            return type == HHTYPE.Condition ? _viewModel.CondList : type == HHTYPE.Allergy ? _viewModel.AllergyList : _viewModel.MedList;
        }

        private void AddMultiple()
        {
            using (var form = new MultipleItem(CurrentPatient))
                if (form.ShowDialog(this) == DialogResult.OK) RefreshView();
        }

        private void EditSelected(bool inactivate)
        {
            HealthHistLinkRecord rec = SelectedRecord;
            if (rec == null) return;
            using (var form = new AddItemForm(rec.Type, CurrentPatient, HealthHistItemRecord.LoadByType_Status(rec.Type, true), false, rec, inactivate, ListOf(rec.Type), inactivate))
                if (form.ShowDialog(this) == DialogResult.OK) RefreshView();
        }

        private void DeleteSelected()
        {
            HealthHistLinkRecord rec = SelectedRecord;
            if (rec == null) return;
            if (MessageBox.Show(this, "Delete " + rec.Description + " from this patient's health history?", "Health History", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                _viewModel.DeleteRec(rec);
                RefreshView();
            }
        }

        private void EditNote()
        {
            using (var form = new HealthHistoryNoteForm(_viewModel))
                if (form.ShowDialog(this) == DialogResult.OK) RefreshView();
        }

        private void SelectEmergencyContact()
        {
            using (var form = new SelectFamilyEmergencyContact(CurrentPatient.PatientId, CurrentPatient.GuarantorId, _viewModel.EmergencyContact, false))
            {
                if (form.ShowDialog(this) == DialogResult.OK && form.DeletedOriginal)
                    _viewModel.ClearEC();
                RefreshView();
            }
        }

        private void SelectPharmacyContact()
        {
            using (var form = new SelectPharmacy(CurrentPatient.PatientId, CurrentPatient.GuarantorId, _viewModel.Pharmacy))
            {
                if (form.ShowDialog(this) == DialogResult.OK && form.DeletedOriginal)
                    _viewModel.ClearPharmacy();
                RefreshView();
            }
        }

        private void CopyToClinicalNote()
        {
            _viewModel.CopyToClinicalNote(_viewModel.ViewInactive);
            MessageBox.Show(this, "The health history was copied to a new clinical note.", "Health History");
        }

        private void Print()
        {
            using (var report = new HealthHistoryReport(_viewModel))
            using (var preview = new PrintPreviewDialog { Document = report })
                preview.ShowDialog(this);
        }
    }
}

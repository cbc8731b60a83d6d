/*
 * Shows a modal dialog for one patient and appointment that lists active health history items
 * alongside prescriptions, and lets the user edit four notes: health history, appointment, patient
 * and guarantor account. The static Launch method builds the form. The constructor fills the notes
 * from the view model, sets the title, applies permission checks that lock or mask editors, then
 * loads the list. OK and the health history button both pass every note's text with its read-only
 * flag to the view model, which writes only the editable ones and saves. The button then starts
 * the external health history program for the patient.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Rallato.ApptBook.API.HealthHistoryNotes;
using Rallato.Common.Misc;
using Rallato.Controls.Core.Text;
using Rallato.Controls.Welvavel;
using Rallato.POAssist;
using Rallato.PORep.HealthHistory;
using Rallato.PORep.Rx;
using Rallato.Shared.Legacy;
using Rallato.Shared.Nondb;

namespace Rallato.ApptBook.API.HelperForms
{
    public class HealthHistoryNotesForm : Form
    {
        /// <summary>
        /// Shown in place of a note when the user lacks the right to view it; the CRLF splits it
        /// over two lines in the multiline boxes.
        /// </summary>
        private const string INVALIDRIGHTS = "May not be viewed according\r\nto your security option rights";
        private const string NotesSaveErrorMessage = @"There was a problem saving the note(s)";
        private const string LaunchErrorMessage = @"There was a problem launching the medical alerts notes form.";
        private const string HealthHistoryExeName = @"HealthHistory.exe";
        private const string DefaultTitle = "Health History/Notes";
        private IHealthHistoryNotes _viewModel;
        /// <summary>
        /// Kept for the command-line argument built when the health history program is launched.
        /// </summary>
        private int _patId;

        #region components
        private IContainer components = null;
        private Button btnOK;
        private Button btnCancel;
        private RichTextEditor richEditorMedAlertNotes;
        private RichTextEditor _apptNoteTextBox;
        private RichTextEditor _patientNoteTextBox;
        private RichTextEditor _guarNoteTextBox;
        private GroupBox HealthHistoryGroupBox;
        private WelvavelControl HealthHistoryWelvavelCtrl;
        private OLVColumn HHLinkDescriptionCol;
        private OLVColumn HHReportedDateCol;
        private Button HealthHistoryBtn;
        private OLVColumn TypeCol;
        private OLVColumn tCol;
        private TextBox DisabledNoteTB2;
        private TextBox DisabledNoteTB1;
        #endregion
        
        #region Constructor
        /// <summary>
        /// Private, so the form is only created through Launch. InitializeComponent must run before
        /// any control is touched, and ApplySecurityRights must follow PopulateNotes because it
        /// overwrites the text of notes the user may not view.
        /// </summary>
        private HealthHistoryNotesForm(int patid, int apptid)
        {
            _patId = patid;
            InitializeComponent();

            // Groups the list rows by the hidden Type column, so rows with different Type values
            // appear under separate group headers.
            HealthHistoryWelvavelCtrl.AlwaysGroupByColumn = TypeCol;
            _viewModel = new HealthHistoryNotesViewModel(patid, apptid);
            // Dates more than 100 years before or after today render blank, so a value such as
            // DateTime.MinValue (year 1) shows as empty, while any date inside that window shows
            // in the short date format.
            HHReportedDateCol.AspectToStringConverter = x => ((DateTime) x).Date < DateTime.Now.AddYears(-100) || ((DateTime) x).Date > DateTime.Now.AddYears(100)
                    ? string.Empty
                    : ((DateTime) x).ToShortDateString();

            PopulateNotes();
            SetFormText();
            ApplySecurityRights();

            LoadHealthHistoryItems(patid);
        }

        /// <summary>
        /// Clears the list, takes the active link records from the view model, then appends one row
        /// per prescription from two sources, each tagged PRESCRIPTIONS so it falls into its own
        /// group.
        /// </summary>
        private void LoadHealthHistoryItems(int patid)
        {
            HealthHistoryWelvavelCtrl.ClearObjects();

            List<HealthHistLinkRecord> items = _viewModel.LoadRecords().ToList();
            List<IPrescriptionData> rxs = new List<IPrescriptionData>();

            rxs.AddRange(RxRecord.LoadPatientPrescriptions(patid));
            // Both prescription sources share the IPrescriptionData shape, so one loop can turn
            // them all into rows.
            rxs.AddRange(eRxMedicineRecord.LoadAllMedForPat(null, patid));

            foreach (var rx in rxs)
            {
                // Only description, date and type are copied; the row's other fields keep their
                // defaults.
                var record = new HealthHistLinkRecord();
                record.Description = rx.Description;
                record.Reporteddate = rx.RxDate;
                record.Type = HHTYPE.PRESCRIPTIONS;
                items.Add(record);
            }

            HealthHistoryWelvavelCtrl.AddObjects(items);
        }

        #endregion
        #region Security

        /// <summary>
        /// Each right is checked on its own, so a later check can further restrict a box already
        /// locked by an earlier one. Without the health history open right, the editor is locked
        /// and two overlay boxes, one over the editor and one over the list, show the rights
        /// message.
        /// </summary>
        public void ApplySecurityRights()
        {
            var userId = Password.GetLoggedUserId();
            //healthHistoryNote modify/view rights check
            if (!Password.DoesUserHaveRight(
                userId, 
                Rallato.Common.Security.EPermission.HealthHistoryOpen))
            {
                richEditorMedAlertNotes.ReadOnly = true;
                richEditorMedAlertNotes.ReadOnly = true;
                DisabledNoteTB1.Visible = true;
                DisabledNoteTB1.Text = INVALIDRIGHTS;

                DisabledNoteTB2.Visible = true;
                DisabledNoteTB2.Text = INVALIDRIGHTS;
            }
            else if (!Password.DoesUserHaveRight(
                         userId, 
                         Rallato.Common.Security.EPermission.HealthHistoryEdit))
            {
                // Open but not edit: the note stays visible but cannot be changed.
                richEditorMedAlertNotes.ReadOnly = true;
            }

            if (!Password.DoesUserHaveRight(
                userId,
                Rallato.Common.Security.EPermission.EditAppointments))
            {
                _apptNoteTextBox.ReadOnly = true;
            }

            if (!Password.DoesUserHaveRight(
                userId,
                Rallato.Common.Security.EPermission.PatientNotesModify))
            {
                _patientNoteTextBox.ReadOnly = true;
            }

            // Without the view right the text is masked as well; because the box is read-only, OK
            // will not write the masked text back.
            if (!Password.DoesUserHaveRight(
                userId,
                Rallato.Common.Security.EPermission.PatientNotesView))
            {
                _patientNoteTextBox.ReadOnly = true;
                _patientNoteTextBox.Text = INVALIDRIGHTS;
            }

            // A missing guarantor notes right both locks and masks the note, not just locks it.
            if (!Password.DoesUserHaveRight(
                userId,
                Rallato.Common.Security.EPermission.EditGuarantorNotes))
            {
                _guarNoteTextBox.ReadOnly = true;
                _guarNoteTextBox.Text = INVALIDRIGHTS;
            }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Launch the medical alerts notes form
        /// </summary>
        /// <param name="patientId">The patient that the notes are for</param>
        /// <param name="appointmentId">The appointment that the notes are for</param>
        /// <returns>The result (OK or Cancel) of the form</returns>
        public static DialogResult Launch(int patientId, int appointmentId)
        {
            // Abort is returned when building or showing the form fails, so callers can tell an
            // error apart from OK or Cancel.
            DialogResult result = DialogResult.Abort;

            try
            {
                Application.EnableVisualStyles();

                // The using block disposes the form once the modal ShowDialog call returns.
                using (HealthHistoryNotesForm form = new HealthHistoryNotesForm(patientId, appointmentId))
                {
                    result = form.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                // The error goes only to the console, so the caller learns of the failure only
                // through the Abort result.
                Console.WriteLine(LaunchErrorMessage + @" : " + ex.Message);
            }

            return result;
        }
        #endregion
        
        #region Private methods
        /// <summary>
        /// Populates the notes controls.
        /// </summary>
        private void PopulateNotes()
        {
            richEditorMedAlertNotes.Text = _viewModel.HealthHistoryNote;

            _apptNoteTextBox.Text = _viewModel.AppointmentNote;
            _patientNoteTextBox.Text = _viewModel.PatientNote;
            _guarNoteTextBox.Text = _viewModel.GuarantorAccountNote;
        }

        /// <summary>
        /// Sets the form text.
        /// </summary>
        private void SetFormText()
        {
            // Appends the patient name and privacy text from the view model to the fixed title.
            Text = DefaultTitle + @" for " + _viewModel.GetPatientNameAndPrivacyString;

        }
        #endregion

        #region event handlers
        private void Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void OK_Click(object sender, EventArgs e)
        {
            try
            {
                // Each box's ReadOnly flag travels with its text, so the view model skips notes
                // the user cannot change or sees only masked.
                _viewModel.UpdateNotes(
                    _patientNoteTextBox.ReadOnly,
                    _patientNoteTextBox.Text, 
                    _apptNoteTextBox.ReadOnly,
                    _apptNoteTextBox.Text,
                    _guarNoteTextBox.ReadOnly,
                    _guarNoteTextBox.Text,
                    richEditorMedAlertNotes.ReadOnly,
                    richEditorMedAlertNotes.Text);

                // Set only after a successful save; on an exception the dialog stays open so the
                // user can retry or cancel.
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(NotesSaveErrorMessage + @" : " + ex.Message);
            }
        }

        private void HealthHistoryBtn_Click(object sender, EventArgs e)
        {
            try
            {
                // Saves current edits before the external program starts, so it reads the latest
                // notes; a save error is reported and the launch still proceeds.
                _viewModel.UpdateNotes(
                    _patientNoteTextBox.ReadOnly,
                    _patientNoteTextBox.Text,
                    _apptNoteTextBox.ReadOnly,
                    _apptNoteTextBox.Text,
                    _guarNoteTextBox.ReadOnly,
                    _guarNoteTextBox.Text,
                    richEditorMedAlertNotes.ReadOnly,
                    richEditorMedAlertNotes.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(NotesSaveErrorMessage + @" : " + ex.Message);
            }

            // For patient 42 the argument is /ID42, with no space between switch and number.
            string appParams = @"/ID" + _patId;
            RallatoLauncherFuncs.LaunchPelneroApp(HealthHistoryExeName, appParams);
        }
        #endregion

        #region Auto-generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            btnOK = new Button();
            btnCancel = new Button();
            richEditorMedAlertNotes = new RichTextEditor();
            _apptNoteTextBox = new RichTextEditor();
            _patientNoteTextBox = new RichTextEditor();
            _guarNoteTextBox = new RichTextEditor();
            HealthHistoryGroupBox = new GroupBox();
            DisabledNoteTB2 = new TextBox();
            HealthHistoryWelvavelCtrl = new WelvavelControl();
            HHLinkDescriptionCol = new OLVColumn();
            HHReportedDateCol = new OLVColumn();
            TypeCol = new OLVColumn();
            tCol = new OLVColumn();
            HealthHistoryBtn = new Button();
            DisabledNoteTB1 = new TextBox();
            HealthHistoryGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (HealthHistoryWelvavelCtrl)).BeginInit();
            SuspendLayout();
            // 
            // btnOK
            // 
            btnOK.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            btnOK.Location = new System.Drawing.Point(698, 570);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(66, 25);
            btnOK.TabIndex = 3;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += new EventHandler(OK_Click);
            // 
            // btnCancel
            // 
            btnCancel.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(770, 570);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(66, 25);
            btnCancel.TabIndex = 4;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new EventHandler(Cancel_Click);
            // 
            // richEditorMedAlertNotes
            // 
            richEditorMedAlertNotes.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            richEditorMedAlertNotes.LabelText = @"Health History &Note:";
            richEditorMedAlertNotes.Location = new System.Drawing.Point(411, 37);
            richEditorMedAlertNotes.MaxLength = 8000;
            richEditorMedAlertNotes.Name = "richEditorMedAlertNotes";
            richEditorMedAlertNotes.ShowCopyBtn = true;
            richEditorMedAlertNotes.ShowCutBtn = true;
            richEditorMedAlertNotes.ShowPasteBtn = true;
            richEditorMedAlertNotes.Size = new System.Drawing.Size(425, 153);
            richEditorMedAlertNotes.TabIndex = 8;
            // 
            // _apptNoteTextBox
            // 
            _apptNoteTextBox.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            _apptNoteTextBox.LabelText = @"&Appointment Note:";
            _apptNoteTextBox.Location = new System.Drawing.Point(411, 212);
            _apptNoteTextBox.MaxLength = 8100;
            _apptNoteTextBox.Name = "_apptNoteTextBox";
            _apptNoteTextBox.ShowCopyBtn = true;
            _apptNoteTextBox.ShowCutBtn = true;
            _apptNoteTextBox.ShowPasteBtn = true;
            _apptNoteTextBox.Size = new System.Drawing.Size(425, 100);
            _apptNoteTextBox.TabIndex = 0;
            // 
            // _patientNoteTextBox
            // 
            _patientNoteTextBox.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            _patientNoteTextBox.LabelText = @"&Patient Note:";
            _patientNoteTextBox.Location = new System.Drawing.Point(411, 334);
            _patientNoteTextBox.MaxLength = 3999;
            _patientNoteTextBox.Name = "_patientNoteTextBox";
            _patientNoteTextBox.ShowCopyBtn = true;
            _patientNoteTextBox.ShowCutBtn = true;
            _patientNoteTextBox.ShowPasteBtn = true;
            _patientNoteTextBox.Size = new System.Drawing.Size(425, 100);
            _patientNoteTextBox.TabIndex = 1;
            // 
            // _guarNoteTextBox
            // 
            _guarNoteTextBox.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            _guarNoteTextBox.LabelText = @"&Guarantor Account Note:";
            _guarNoteTextBox.Location = new System.Drawing.Point(411, 456);
            _guarNoteTextBox.MaxLength = 3999;
            _guarNoteTextBox.Name = "_guarNoteTextBox";
            _guarNoteTextBox.ShowCopyBtn = true;
            _guarNoteTextBox.ShowCutBtn = true;
            _guarNoteTextBox.ShowPasteBtn = true;
            _guarNoteTextBox.Size = new System.Drawing.Size(425, 100);
            _guarNoteTextBox.TabIndex = 2;
            // 
            // HealthHistoryGroupBox
            // 
            HealthHistoryGroupBox.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            HealthHistoryGroupBox.Controls.Add(DisabledNoteTB2);
            HealthHistoryGroupBox.Controls.Add(HealthHistoryWelvavelCtrl);
            HealthHistoryGroupBox.Location = new System.Drawing.Point(12, 21);
            HealthHistoryGroupBox.Name = "HealthHistoryGroupBox";
            HealthHistoryGroupBox.Size = new System.Drawing.Size(383, 535);
            HealthHistoryGroupBox.TabIndex = 9;
            HealthHistoryGroupBox.TabStop = false;
            HealthHistoryGroupBox.Text = "Active Health History";
            // 
            // DisabledNoteTB2
            // 
            DisabledNoteTB2.Location = new System.Drawing.Point(3, 16);
            DisabledNoteTB2.Multiline = true;
            DisabledNoteTB2.Name = "DisabledNoteTB2";
            DisabledNoteTB2.ReadOnly = true;
            DisabledNoteTB2.Size = new System.Drawing.Size(377, 516);
            DisabledNoteTB2.TabIndex = 12;
            DisabledNoteTB2.Visible = false;
            // 
            // HealthHistoryWelvavelCtrl
            // 
            HealthHistoryWelvavelCtrl.AllColumns.Add(HHLinkDescriptionCol);
            HealthHistoryWelvavelCtrl.AllColumns.Add(HHReportedDateCol);
            HealthHistoryWelvavelCtrl.AllColumns.Add(TypeCol);
            HealthHistoryWelvavelCtrl.AllowColumnReorder = true;
            HealthHistoryWelvavelCtrl.AlternateRowBackColor = System.Drawing.Color.FromArgb(238, 248, 249);
            HealthHistoryWelvavelCtrl.CellEditEnterChangesRows = true;
            HealthHistoryWelvavelCtrl.CheckBoxes = false;
            HealthHistoryWelvavelCtrl.Columns.AddRange(new[] {HHLinkDescriptionCol, HHReportedDateCol});
            HealthHistoryWelvavelCtrl.Dock = DockStyle.Fill;
            HealthHistoryWelvavelCtrl.FocusedItem = null;
            HealthHistoryWelvavelCtrl.FullRowSelect = true;
            HealthHistoryWelvavelCtrl.GrandTotalTextDefault = null;
            HealthHistoryWelvavelCtrl.HeaderStyle = ColumnHeaderStyle.Clickable;
            HealthHistoryWelvavelCtrl.HighlightBackgroundColor = SystemColors.Highlight;
            HealthHistoryWelvavelCtrl.HighlightForegroundColor = SystemColors.HighlightText;
            HealthHistoryWelvavelCtrl.Location = new System.Drawing.Point(3, 16);
            HealthHistoryWelvavelCtrl.MultiRowSelect = true;
            HealthHistoryWelvavelCtrl.Name = "HealthHistoryWelvavelCtrl";
            HealthHistoryWelvavelCtrl.ShowGroups = true;
            HealthHistoryWelvavelCtrl.ShowItemCountOnGroups = true;
            HealthHistoryWelvavelCtrl.Size = new System.Drawing.Size(377, 516);
            HealthHistoryWelvavelCtrl.SubTotalTextDefault = null;
            HealthHistoryWelvavelCtrl.TabIndex = 10;
            HealthHistoryWelvavelCtrl.TileSize = new Size(0, 0);
            HealthHistoryWelvavelCtrl.UnfocusedHighlightBackgroundColor = SystemColors.Highlight;
            HealthHistoryWelvavelCtrl.UnfocusedHighlightForegroundColor = SystemColors.HighlightText;
            HealthHistoryWelvavelCtrl.UseAlternatingBackColors = true;
            HealthHistoryWelvavelCtrl.View = View.Details;
            // 
            // HHLinkDescriptionCol
            // 
            HHLinkDescriptionCol.AspectName = "Description";
            HHLinkDescriptionCol.FillsFreeSpace = true;
            HHLinkDescriptionCol.MinimumWidth = 100;
            HHLinkDescriptionCol.Text = "Description";
            HHLinkDescriptionCol.UseInitialLetterForGroup = true;
            HHLinkDescriptionCol.Width = 273;
            // 
            // HHReportedDateCol
            // 
            HHReportedDateCol.AspectName = "Reporteddate";
            HHReportedDateCol.AspectToStringFormat = "{0:d}";
            HHReportedDateCol.MinimumWidth = 100;
            HHReportedDateCol.Text = "Reported Date";
            HHReportedDateCol.UseInitialLetterForGroup = true;
            HHReportedDateCol.Width = 100;
            // 
            // TypeCol
            // 
            TypeCol.AspectName = "Type";
            TypeCol.IsVisible = false;
            TypeCol.MinimumWidth = 3;
            TypeCol.Text = "Type";
            TypeCol.UseInitialLetterForGroup = true;
            // 
            // tCol
            // 
            tCol.AspectName = "Type";
            tCol.IsVisible = false;
            tCol.MinimumWidth = 3;
            tCol.Text = "Type";
            tCol.UseInitialLetterForGroup = true;
            // 
            // HealthHistoryBtn
            // 
            HealthHistoryBtn.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            HealthHistoryBtn.Location = new System.Drawing.Point(15, 569);
            HealthHistoryBtn.Name = "HealthHistoryBtn";
            HealthHistoryBtn.Size = new System.Drawing.Size(116, 25);
            HealthHistoryBtn.TabIndex = 10;
            HealthHistoryBtn.Text = @"&Open Health History ";
            HealthHistoryBtn.UseVisualStyleBackColor = true;
            HealthHistoryBtn.Click += new EventHandler(HealthHistoryBtn_Click);
            // 
            // DisabledNoteTB1
            // 
            DisabledNoteTB1.Location = new System.Drawing.Point(412, 63);
            DisabledNoteTB1.Multiline = true;
            DisabledNoteTB1.Name = "DisabledNoteTB1";
            DisabledNoteTB1.ReadOnly = true;
            DisabledNoteTB1.Size = new System.Drawing.Size(422, 125);
            DisabledNoteTB1.TabIndex = 11;
            DisabledNoteTB1.Visible = false;
            // 
            // HealthHistoryNotesForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(853, 607);
            ControlBox = false;
            Controls.Add(DisabledNoteTB1);
            Controls.Add(HealthHistoryBtn);
            Controls.Add(HealthHistoryGroupBox);
            Controls.Add(_guarNoteTextBox);
            Controls.Add(_patientNoteTextBox);
            Controls.Add(_apptNoteTextBox);
            Controls.Add(richEditorMedAlertNotes);
            Controls.Add(btnCancel);
            Controls.Add(btnOK);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            Name = "HealthHistoryNotesForm";
            ShowInTaskbar = false;
            Text = @"Health History/Notes for ";
            HealthHistoryGroupBox.ResumeLayout(false);
            HealthHistoryGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize) (HealthHistoryWelvavelCtrl)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}

/*
 * Shows an appointment's change history in a modal dialog. Launch loads the appointment's history
 * rows, appends a row built from the current appointment as the last element, and passes the list
 * to the constructor. The constructor copies the list into an array and lists every entry except
 * that last one. Selecting an entry fills the read-only fields from it and compares it with the
 * array element after it, turning changed field labels red. The last element exists only as that
 * comparison partner.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Rallato.POAssist;
using Rallato.POAssist.Appointments;
using Rallato.PORep;

namespace Rallato.ApptBook.API.HelperForms
{
    public partial class ApptHistInfoViewFrm : Form
    {
        private ApptHistRecord[] _apptHistRecords;
        /// <summary>
        /// Element count including the appended current record, so the list box shows one entry
        /// fewer than this.
        /// </summary>
        private int _arrayCount;
        /// <summary>
        /// Current appointment; it supplies the creator user id shown for every selected entry.
        /// </summary>
        private ApptRecord _apptRecord;

        public static void Launch(int apptid)
        {
            var ahr = new List<ApptHistRecord>();
            AppointmentHistory.LoadByParentApptID(ref ahr, null, apptid);
            var thisRecord = new ApptRecord(apptid);
            ahr.Add(new ApptHistRecord(thisRecord));
            var histInfoFrm = new ApptHistInfoViewFrm(ref ahr, thisRecord);
            // The designer title ends with " - ", so appending the patient name completes it.
            var s = new System.Text.StringBuilder(histInfoFrm.Text);
            histInfoFrm.Text = s.Append(thisRecord.PatientName).ToString();
            histInfoFrm.ShowDialog();
        }

        public ApptHistInfoViewFrm(ref List<ApptHistRecord> ahr, ApptRecord apptRec)
        {
            InitializeComponent();
            _apptRecord = apptRec;
            _arrayCount = ahr.Count;
            // One element means only the current record and no history, so the list stays empty
            // and the array stays null.
            if (_arrayCount <= 1) 
                return;
            _apptHistRecords = new ApptHistRecord[_arrayCount];
            ahr.CopyTo(_apptHistRecords);
            PopulateForm();
        }

        private void PopulateForm()
        {
            // Stops before the last element so every listed index i has a partner at i + 1. With 4
            // elements, entries 0 to 2 are listed, and entry 2 is compared with element 3.
            for (int i = 0; i < _arrayCount - 1; i++)
            {
                ModifiedLbx.Items.Add(_apptHistRecords[i].s_Modifieddate + "   " + _apptHistRecords[i].s_Modifiedtime +
                                      "        " + _apptHistRecords[i].Userid);
            }
            // Raises SelectedIndexChanged, which fills the fields and label colors for the first
            // entry when the form opens.
            ModifiedLbx.SelectedIndex = 0;
            
        }

        private void PopulateHistorySpecificFields(ref ApptHistRecord ahr)
        {
            // The creator id comes from the current appointment, not the selected row. An empty id
            // adds no " - " suffix.
            CreatedTxb.Text = ahr.s_Createddate + (_apptRecord.CreatedByUserid.Length > 0
                                                       ? " - " + _apptRecord.CreatedByUserid
                                                       : "");
            DescriptionTxb.Text = ahr.Apptreason;
            ProvTxb.Text = ahr.Provid;
            StaffTxb.Text = ahr.Staffid;
            StatusTxb.Text = ahr.Status;
            ScheduleTxb.Text = ahr.s_ScheduleFlag;
            TypeTxb.Text = ahr.Appttype;
            LengthTxb.Text = ahr.Apptlen.ToString();
            OpTxb.Text = ahr.Opid;
            DateTxb.Text = ahr.s_Apptdate;
            TimeTxb.Text = ahr.s_ApptTime;
            LabCaseCbx.Checked = ahr.Labcaseappt;
            NotesLbx.Clear();
            // Notes longer than 4000 characters are cut, so a 4500-character note shows only its
            // first 4000.
            if (ahr.Note.Length > 4000)
                NotesLbx.Text = ahr.Note.Substring(0, 4000);
            else
                NotesLbx.Text = ahr.Note;


        }

        private void SetLabelColor(ref ApptHistRecord selected, ref ApptHistRecord previous)
        {
            var histDiff = new ApptHistDiff();
            histDiff.Compare(ref selected, ref previous);
            DescriptionLbl.ForeColor = ((histDiff.Description) ? Color.Red : Color.Black);
            ProvLbl.ForeColor = ((histDiff.Prov) ? Color.Red : Color.Black);
            StaffLbl.ForeColor = ((histDiff.Staff) ? Color.Red : Color.Black);
            StatusLbl.ForeColor = ((histDiff.Status) ? Color.Red : Color.Black);
            ScheduleLbl.ForeColor = ((histDiff.Schedule) ? Color.Red : Color.Black);
            TypeLbl.ForeColor = ((histDiff.Type) ? Color.Red : Color.Black);
            LengthLbl.ForeColor = ((histDiff.Length) ? Color.Red : Color.Black);
            OpLbl.ForeColor = ((histDiff.Op) ? Color.Red : Color.Black);
            DateLbl.ForeColor = ((histDiff.Date) ? Color.Red : Color.Black);
            TimeLbl.ForeColor = ((histDiff.Time) ? Color.Red : Color.Black);
            NotesLbl.ForeColor = ((histDiff.Notes) ? Color.Red : Color.Black);
            LabCaseCbx.ForeColor = ((histDiff.LabCase) ? Color.Red : Color.Black);

        }

        private void ModifiedLbx_SelectedIndexChanged(object sender, EventArgs e)
        {
            PopulateHistorySpecificFields(ref _apptHistRecords[ModifiedLbx.SelectedIndex]);
            SetLabelColor(ref _apptHistRecords[ModifiedLbx.SelectedIndex],
                          ref _apptHistRecords[ModifiedLbx.SelectedIndex + 1]);
        }

        private void CloseBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void LabCaseCbx_Click(object sender, EventArgs e)
        {
            // Reverses the toggle the check box applies on its own click, so the box keeps the
            // value loaded from the record.
            LabCaseCbx.Checked = ((LabCaseCbx.Checked) ? false : true);
        }



    }
}

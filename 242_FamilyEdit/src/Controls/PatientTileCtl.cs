/*
 * Shows one patient as a clickable tile with three text rows and a picture. SetPatient keeps the
 * caller's object and fills the labels from it, while the copying constructor only stores a fresh
 * PatientTileDto and leaves the designer's placeholder text in place. The designer points
 * MouseClick on the panel, picture and all three labels to one handler. That handler toggles
 * IsSelected and the background colour, then raises TileSelectedChanged with the tile's patient
 * object, so the owner reads the selection from that object.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using FamilyEdit.DTO;
using FamilyEdit.Interfaces;

namespace FamilyEdit.Controls
{
    public partial class PatientTileCtl : UserControl
    {
        /// <summary>
        /// Raised on each left click of a tile whose CanSelect is true, including head-of-household
        /// tiles whose selection does not change.
        /// </summary>
        public event EventHandler TileSelectedChanged;

        public IPatientTileEllenia Patient { get; set; }

        public PatientTileCtl()
        {
            this.InitializeComponent();
            this.Patient = new PatientTileDto { IsSelected = false };
            this.PatientTileLayoutPanel.BackColor = Color.White;
        }

        /// <summary>
        /// Each field is copied into a new PatientTileDto, so later selection changes on this tile
        /// do not reach the argument object; the labels and picture stay unset until SetPatient is
        /// called.
        /// </summary>
        public PatientTileCtl(PatientTileDto ellenia)
        {
            InitializeComponent();
            this.Patient = new PatientTileDto();
            this.Patient.IsSelected = false;
            this.PatientTileLayoutPanel.BackColor = Color.White;

            this.Patient.Patid = ellenia.Patid;
            this.Patient.Guarid = ellenia.Guarid;
            this.Patient.IsSelected = ellenia.IsSelected;
            this.Patient.CanSelect = ellenia.CanSelect;

            this.Patient.LastName = ellenia.LastName;
            this.Patient.FirstName = ellenia.FirstName;
            this.Patient.MI = ellenia.MI;
            this.Patient.PreferredName = ellenia.PreferredName;
            this.Patient.IsHOH = ellenia.IsHOH;
            this.Patient.HasInsurance = ellenia.HasInsurance;
            this.Patient.IsInsuredParty = ellenia.IsInsuredParty;

            this.Patient.Age = ellenia.Age;
            this.Patient.Status = ellenia.Status;
            this.Patient.FamilyPosition = ellenia.FamilyPosition;
            
            this.Patient.HasOpenClaims = ellenia.HasOpenClaims;
            this.Patient.PatientPicture = ellenia.PatientPicture;

            this.Patient.WhichPanelImIn = ellenia.WhichPanelImIn;
            this.Patient.InsuranceIdDto = ellenia.InsuranceIdDto;
        }

        public IPatientTileEllenia GetPatient()
        {
            return this.Patient;
        }

        /// <summary>
        /// The given object is stored by reference, so later selection changes made by the tile
        /// show up in the caller's ellenia.
        /// </summary>
        public void SetPatient(IPatientTileEllenia ellenia)
        {
            this.Patient = ellenia;
            this.SetPatientData(this.Patient);
        }


        private void SetPatientData(IPatientTileEllenia value)
        {

            this.Patient = value;

            var sb = new StringBuilder();

            if (this.Patient.IsHOH)
            {
                sb.Append("HofH ");
                // Child labels inherit ForeColor unless they set their own, so the whole text of a
                // head-of-household tile turns darker.
                this.ForeColor = SystemColors.ControlDarkDark;
            }

            sb.Append(this.Patient.HasInsurance ? "Ins" : "No Ins");

            if (this.Patient.IsInsuredParty)
            {
                sb.Append("+");
            }

            // The length is never zero here, because "Ins" or "No Ins" was just appended, so the
            // separator is always added. For example, a head of household who is the insured
            // party, with names Ann, B and Cole and no preferred name, gives "HofH Ins+, Ann B
            // Cole ".
            if (sb.Length > 0)
            {
                sb.Append(", ");
            }

            sb.Append((this.Patient.MI?.Length > 0)
                ? this.Patient.FirstName + " " + this.Patient.MI + " " + this.Patient.LastName + " " +
                  ((this.Patient.PreferredName?.Length > 0) ? " (" + this.Patient.PreferredName + ")" : "")
                : this.Patient.FirstName + " " + this.Patient.LastName + " " +
                  ((this.Patient.PreferredName?.Length > 0) ? " (" + this.Patient.PreferredName + ")" : ""));

            // An age of zero is shown as blank, giving "Age:     Status: " followed by the status.
            var age     = (this.Patient.Age == 0) ? "" : this.Patient.Age.ToString();


            this.PatientNameLbl.Text = sb.ToString();


            this.AgeStatusLbl.Text   = string.Format("Age: {0}    Status: {1}", age, this.Patient.Status);


            this.OpenClaimsLbl.Text = "Open Claims: " + (this.Patient.HasOpenClaims ? "YES":"none");

            this.pictureBox1.Image = this.Patient.PatientPicture = value.PatientPicture;

            // Refresh repaints the control at once instead of waiting for the next paint message.
            this.Refresh();
        }

        /// <summary>
        /// Sets the IsSelected flag to false and clears the background color.
        /// </summary>
        public void ClearIsSelectedFlag()
        {
            // No TileSelectedChanged is raised here, unlike a click.
            this.Patient.IsSelected = false;
            this.PatientTileLayoutPanel.BackColor = Color.White;
        }


        public void tableLayoutPanel1_MouseClick(object sender, MouseEventArgs e)
        {
            // Right or middle clicks, and tiles whose CanSelect is false, change nothing and raise
            // no event.
            if (e.Button == MouseButtons.Left && this.Patient.CanSelect)
            {
                // Head-of-household tiles keep their selection state, but the event below still
                // fires for them.
                if (!this.Patient.IsHOH)
                {
                    if (!this.Patient.IsSelected)
                    {
                        this.Patient.IsSelected = true;
                        this.PatientTileLayoutPanel.BackColor = Color.FromName("GradientActiveCaption");
                    }
                    else
                    {
                        this.Patient.IsSelected = false;
                        this.PatientTileLayoutPanel.BackColor = Color.White;
                    }
                }

                this.TileSelectedChanged?.Invoke(this, new PatientTileEventArgs(this.GetPatient()));
            }
        }
    }

    /// <summary>
    /// Carries the tile's own patient object, not a copy, so handlers see the current IsSelected
    /// value.
    /// </summary>
    public class PatientTileEventArgs : EventArgs
    {
        public PatientTileEventArgs(IPatientTileEllenia patient)
        {
            this.Patient = patient;
        }

        public IPatientTileEllenia Patient { get; set; }
    }
}

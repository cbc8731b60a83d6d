using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Rallato.Common;
using Rallato.Common.Progress;
using Rallato.POAssist;
using Rallato.PORep.Finance;
using Rallato.PORep.Misc;
using Rallato.PORep.Production;
using Rallato.Persist;

namespace Rallato.Shared.Forms
{
    /// <summary>
    /// "Update Treatment Plan Fees": sets the amount of each treatment-planned procedure to the fee
    /// of its patient's fee schedule (the office fee schedule where the patient has none, or where
    /// the schedule's fee says to use the office fee). For the patient given, or for every patient
    /// when the patient has no ID.
    /// </summary>
    public class UpdateFeesForm : Form
    {
        private static readonly EChartStatus[] PlannedStatuses = { EChartStatus.TreatmentPlanA, EChartStatus.TreatmentPlanB, EChartStatus.TreatmentPlanC };
        private readonly RadioButton radioPatient = new RadioButton { Name = "radioPatient", AutoSize = true, Location = new Point(12, 12) };
        private readonly RadioButton radioAll = new RadioButton { Name = "radioAll", Text = "All patients' treatment plans", AutoSize = true, Location = new Point(12, 36) };
        private readonly Patient patient;

        public UpdateFeesForm(Patient patient)
        {
            this.patient = patient;
            Text = "Update Treatment Plan Fees";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(320, 100);
            radioPatient.Text = HasPatient ? "Treatment plans of " + patient.PatientId : "This patient's treatment plans";
            radioPatient.Enabled = radioPatient.Checked = HasPatient;
            radioAll.Checked = !HasPatient;
            var buttonOk = new Button { Name = "buttonOk", Text = "OK", Location = new Point(152, 66), DialogResult = DialogResult.OK };
            var buttonCancel = new Button { Name = "buttonCancel", Text = "Cancel", Location = new Point(234, 66), DialogResult = DialogResult.Cancel };
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            Controls.AddRange(new Control[] { radioPatient, radioAll, buttonOk, buttonCancel });
        }

        private bool HasPatient
        {
            get { return patient != null && patient.PatientId > 0; }
        }

        /// <summary>
        /// Shows the dialog; changed tells whether any planned procedure took a new amount.
        /// </summary>
        public static void Launch(IWin32Window owner, EPelneroModule module, Patient patient, ref bool changed)
        {
            using (var form = new UpdateFeesForm(patient))
            {
                if (form.ShowDialog(owner) == DialogResult.OK)
                {
                    changed = form.UpdateFees(form.radioPatient.Checked ? patient : null) > 0;
                }
            }
        }

        /// <summary>Updates the planned procedures' amounts; returns how many changed.</summary>
        public int UpdateFees(Patient onlyPatient)
        {
            IEnumerable<ProcLogRecord> procedures = onlyPatient != null
                ? ProcLogRecord.ByGuarID(onlyPatient.GuarantorId).Where(p => p.PatId == onlyPatient.PatientId)
                : EntityCollection<ProcLogRecord>.LoadAll();
            int officeSchedule = OptionsRecord.GetOptionsValue("FeeSchedule", "OfficeDefault", 1);
            var patientSchedules = new Dictionary<int, int>();
            int changed = 0;
            foreach (ProcLogRecord procedure in procedures.Where(p => PlannedStatuses.Contains(p.ChartStatus)).ToList())
            {
                if (!patientSchedules.TryGetValue(procedure.PatId, out int schedule))
                {
                    schedule = new Patient(procedure.PatId).FeeSchedule;
                    patientSchedules[procedure.PatId] = schedule = schedule > 0 ? schedule : officeSchedule;
                }
                FeeschedRecord fee = FeeschedRecord.LoadByCodeIdAndSchedId(procedure.ProcCodeId, schedule).FirstOrDefault();
                if (fee != null && fee.UseOfficeFee)
                {
                    fee = FeeschedRecord.LoadByCodeIdAndSchedId(procedure.ProcCodeId, officeSchedule).FirstOrDefault();
                }
                if (fee != null && fee.Amount != procedure.Amount)
                {
                    procedure.Amount = fee.Amount;
                    procedure.Update();
                    changed++;
                }
            }
            return changed;
        }
    }
}

/*
 * Menu click handlers for the appointment list form pass their actions to _broker, some only when
 * exactly one item is selected in _welvavelControl; the form also releases its designer components
 * on disposal.
 */
using System;
using System.Windows.Forms;
using Rallato.Controls.PatientVisit;
using Rallato.SettingsEngine;

namespace Rallato.ApptList
{
    public partial class AppointmentListForm : Form, ISettingEngineAware
    {
        private void PrintRouteSlip_Click(object sender, EventArgs e)
        {
            // Zero or several selected items make this a silent no-op.
            if (_welvavelControl.SelectedObjects.Count == 1)
            {
                _broker.PrintRouteSlipForSelectedAppointment();
            }
        }

        private void PatientVisitFormToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // There is no selection-count check here; whatever ID _broker returns goes straight to
            // PatientVisitForm.Launch.
            PatientVisitForm.Launch(_broker.GetSelectedAppointmentID());
        }

        private void infoForInsuranceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_welvavelControl.SelectedObjects.Count == 1)
            {
                _broker.RunInsuranceInfoDlg();
            }
        }

        private void henryCyterioOnTheWebToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Rallato.Shared.Nondb.RallatoLauncherFuncs.LaunchHelpURL(Rallato.Shared.Nondb.RallatoLauncherFuncs.EHelpURLType.Henry_Cyterio_on_the_Web);
        }

        protected override void Dispose(bool disposing)
        {
            // components may be null, so the check guards the call, while base.Dispose still runs
            // in every case.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}

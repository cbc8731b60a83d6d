/*
 * Dialog that collects report filters and prints a prescriptions report. The constructor can fix
 * the dialog to one patient, and the Load handler fills a drug list, with one entry per distinct
 * description, and a provider list. The CheckedChanged and SelectedIndexChanged handlers keep each
 * "Select All" box in step with its list, using a flag so the two don't reset each other.
 * PrintBtn_Click turns the selections into quoted, comma-separated strings, picks a drug- or
 * patient-sorted print document, fills it from the controls, prints to the chosen printer and
 * closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Windows.Forms;

using Rallato.PORep.Rx;
using Rallato.POAssist;
using Rallato.Persist;
using Rallato.Shared.Nondb;


namespace Rallato.Rx
{
    public partial class RxReports : System.Windows.Forms.Form
    {
        /// <summary>
        /// One record per distinct Description, bound to PrescriptionLB.
        /// </summary>
        EntityCollection<RxRecord> _rxList;
        /// <summary>
        /// Active providers, or all of them while ListInactiveChk is checked; bound to ProvLB.
        /// </summary>
        List<Provider> _provList;
        /// <summary>
        /// 0 means no fixed patient; the value is passed to the report as SpecifcPat.
        /// </summary>
        int _specificPatId;
        /// <summary>
        /// True while ProvLB_SelectedIndexChanged changes SelectAllProvChk, so
        /// SelectAllProvChk_CheckedChanged leaves the user's selection alone.
        /// </summary>
        bool _changingProvs;
        /// <summary>
        /// Same guard for PrescriptionLB and SelectAllPrescriptionChk.
        /// </summary>
        bool _prescriptionChanging;

        public RxReports(int patId)
        {
            _specificPatId = patId;

            // Must run before _patientRangeControl is used below, since it creates that control.
            InitializeComponent();

            // With a patient id, the range control switches to single-patient mode and shows that
            // patient's name.
            if (_specificPatId != 0)
            {
                Patient pat = new Patient(_specificPatId);
                _patientRangeControl.SpecificEnityText = pat.Name_LFM;
                _patientRangeControl.ByRange = false;
            }

            _rxList = EntityCollection<RxRecord>.EmptyCollection();
        }

        /// <summary>
        /// Keeps the first record of each Description by checking every new record against those
        /// kept so far: records A, B, A give a list of A, B.
        /// </summary>
        private void LoadRxs()
        {
            _rxList.Clear();
            foreach (RxRecord r in RxRecord.LoadAllPrescriptions())
            {
                bool found = false;
                foreach (RxRecord nr in _rxList)
                {
                    if (r.Description == nr.Description)
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    _rxList.Add(r);
                }
            }

            PrescriptionLB.DisplayMember = "Description";
            PrescriptionLB.DataSource = _rxList;
        }

        private void LoadPrescribers()
        {
            _provList = POAssist.RallatoSysCache.Users.AllActive;

            ProvLB.DisplayMember = "ProviderId";

            ProvLB.DataSource = _provList;
        }

        private void RxReports_Load(object sender, EventArgs e)
        {
            LoadRxs();
            LoadPrescribers();
        }

        private void ListInactiveChk_CheckedChanged(object sender, EventArgs e)
        {
            bool showInactiveProvs = (sender as CheckBox).Checked;

            ProvLB.SuspendLayout();
            ProvLB.DataSource = null;

            _provList = showInactiveProvs ? POAssist.RallatoSysCache.Users.All : POAssist.RallatoSysCache.Users.AllActive;

            ProvLB.DataSource = _provList;
            ProvLB.DisplayMember = "ProviderId";

            // Reapplies the Select All state to the new items: a checked box leaves nothing
            // selected, and an unchecked box selects the first provider.
            SelectAllProvChk_CheckedChanged(sender, e);

            ProvLB.ResumeLayout();
        }

        private void SelectAllProvChk_CheckedChanged(object sender, EventArgs e)
        {
            ProvLB.SuspendLayout();

            if (!_changingProvs)
            {
                // A checked box means an empty selection, which ProvLB_SelectedIndexChanged also
                // treats as all; PrintBtn_Click then passes an empty provider string.
                ProvLB.SelectedItems.Clear();

                if (!SelectAllProvChk.Checked)
                {
                    // Unchecking selects the first provider so the list is not left with no
                    // selection.
                    ProvLB.SetSelected(0, true);
                }
            }

            ProvLB.ResumeLayout();
        }

        private void SelectAllPrescriptionChk_CheckedChanged(object sender, EventArgs e)
        {
            if (!_prescriptionChanging)
            {
                PrescriptionLB.SelectedItems.Clear();

                // The count check keeps SetSelected from running on an empty list.
                if (!SelectAllPrescriptionChk.Checked && PrescriptionLB.Items.Count > 0)
                {
                    PrescriptionLB.SetSelected(0, true);
                }
            }
        }

        private void PrintBtn_Click(object sender, EventArgs e)
        {
            string selectedDrugs = string.Empty;
            string selectedProvs = string.Empty;
            foreach (RxRecord rec in PrescriptionLB.SelectedItems)
            {
                if (selectedDrugs.Length > 0)
                {
                    selectedDrugs += ", ";
                }

                // Each name is wrapped in single quotes and joined with ", ": X and Y give 'X',
                // 'Y', and no selection gives an empty string.
                selectedDrugs += "'" + rec.DrugName + "'";
            }

            foreach (Provider p in ProvLB.SelectedItems)
            {
                if (selectedProvs.Length > 0)
                {
                    selectedProvs += ", ";
                }

                selectedProvs += "'" + p.ProviderId + "'";
            }

            // The dialog opens with the printer stored under Report/Printer in the app settings
            // preselected.
            var printerName = RegFuncs.GetAppSettingsString("Report", "Printer", string.Empty);
            var dialog = new PrintDialog();
            dialog.PrinterSettings.PrinterName = printerName;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                PrintDocument doc = null;
                if (SortByDrugRB.Checked == true)
                {
                    // The drug report gets the pickers' displayed short-date text, while the
                    // patient report below gets round-trip ("o") ISO 8601 strings.
                    doc = new ReportDrugPrinting();
                    doc.PrintPage += new PrintPageEventHandler((doc as ReportDrugPrinting).OnPrintPage);

                    (doc as ReportDrugPrinting).ClinicName = "CHANGE ME";
                    (doc as ReportDrugPrinting).FromDate = FromDatePkr.Text;
                    (doc as ReportDrugPrinting).ToDate = ToDatePkr.Text;

                    (doc as ReportDrugPrinting).FromPatLastName = _patientRangeControl.FromText;

                    // In range mode the upper bound is the range's To text; in single-patient mode
                    // it is the patient's name. FromPatLastName is always FromText.
                    if (_patientRangeControl.ByRange)
                    {
                        (doc as ReportDrugPrinting).ToPatLastName = _patientRangeControl.ToText;
                    }
                    else
                    {
                        (doc as ReportDrugPrinting).ToPatLastName = _patientRangeControl.SpecificEnityText;
                    }

                    (doc as ReportDrugPrinting).SelectedDrugs = selectedDrugs;
                    (doc as ReportDrugPrinting).UseRange = _patientRangeControl.ByRange;
                    (doc as ReportDrugPrinting).SpecifcPat = _specificPatId;
                    (doc as ReportDrugPrinting).ProvIDs = selectedProvs;
                }
                else
                {
                    doc = new ReportPatientPrinting();
                    doc.PrintPage += new PrintPageEventHandler((doc as ReportPatientPrinting).OnPrintPage);

                    (doc as ReportPatientPrinting).ClinicName = "CHANGE ME";
                    (doc as ReportPatientPrinting).FromDate = FromDatePkr.Value.ToString("o");
                    (doc as ReportPatientPrinting).ToDate = ToDatePkr.Value.ToString("o");

                    (doc as ReportPatientPrinting).FromPatLastName = _patientRangeControl.FromText;

                    if (_patientRangeControl.ByRange)
                    {
                        (doc as ReportPatientPrinting).ToPatLastName = _patientRangeControl.ToText;
                    }
                    else
                    {
                        (doc as ReportPatientPrinting).ToPatLastName = _patientRangeControl.SpecificEnityText;
                    }

                    (doc as ReportPatientPrinting).UseRange = _patientRangeControl.ByRange;
                    (doc as ReportPatientPrinting).SpecifcPat = _specificPatId;
                    (doc as ReportPatientPrinting).SelectedDrugs = selectedDrugs;
                    (doc as ReportPatientPrinting).ProvIDs = selectedProvs;
                }

                // The printer chosen in the dialog overrides the document's own setting.
                doc.PrinterSettings.PrinterName = dialog.PrinterSettings.PrinterName;
                doc.Print();
            }
            // Runs whether the print dialog was confirmed or cancelled.
            Close();
        }

        private void ProvLB_SelectedIndexChanged(object sender, EventArgs e)
        {
            _changingProvs = true;
            // If some but not all providers are selected, Select All is unchecked; if none or all
            // are selected, it is checked. With 5 providers, selecting 2 unchecks it, and
            // selecting 0 or 5 checks it.
            if (ProvLB.SelectedItems.Count != 0 && ProvLB.SelectedItems.Count != ProvLB.Items.Count)
            {
                if (SelectAllProvChk.Checked)
                {
                    SelectAllProvChk.Checked = false;
                }
            }
            else
            {
                if (!SelectAllProvChk.Checked)
                {
                    SelectAllProvChk.Checked = true;
                }
            }
            _changingProvs = false;
        }

        private void PrescriptionLB_SelectedIndexChanged(object sender, EventArgs e)
        {
            _prescriptionChanging = true;
            if (PrescriptionLB.SelectedItems.Count != 0 && PrescriptionLB.SelectedItems.Count != PrescriptionLB.Items.Count)
            {
                if (SelectAllPrescriptionChk.Checked)
                {
                    SelectAllPrescriptionChk.Checked = false;
                }
            }
            else
            {
                // Sets Checked even when it is already true; the _prescriptionChanging flag stops
                // SelectAllPrescriptionChk_CheckedChanged from clearing the selection either way.
                SelectAllPrescriptionChk.Checked = true;
            }
            _prescriptionChanging = false;
        }
    }
}

/*
 * Moves medical alert data into the health history tables through a form with two lists. On load,
 * the upper list shows every alert definition and the lower list shows patients with nonzero alert
 * masks. Convert Alerts inserts one condition item per definition, keeping its DefId as the
 * original id. Convert Patient Links then links each listed patient's alert ids to those items, so
 * it depends on the first button having run.
 */
using System;
using System.Windows.Forms;
using Rallato.PORep.Misc;
using Rallato.POAssist;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.PORep.FamilyFile;
using Rallato.Persist.Core;
using Rallato.PORep.HealthHistory;


/*----------------------------------------------------------------------
MedAlertConversionUtil

This utility is used to convert medical alert Definitions, and alerts for patients
to the new Health History tables.
----------------------------------------------------------------------*/
namespace HealthHistory {
    public partial class MedAlertConversionUtil : Form {
        public MedAlertConversionUtil() {
            InitializeComponent();
        }
        EntityCollection<DefMedAlertRecord> oldDefinitions;
        EntityCollection<Patient> patients;
        private void MedAlertConversionUtil_Load(object sender, EventArgs e) {
            oldDefinitions = EntityCollection<DefMedAlertRecord>.LoadAll();
            patients = EntityCollection<Patient>.EmptyCollection();
            welvavelControl1.AddObjects(oldDefinitions);
            // A patient is listed when either mask is nonzero, e.g. MedAlertMask1 0 with
            // MedAlertMask2 4 qualifies; each record is wrapped in a Patient for the display
            // columns.
            foreach(PatientRecord p in EntityCollection<PatientRecord>.LoadAll()) {
                if(p.MedAlertMask1 != 0 || p.MedAlertMask2 != 0)
                    patients.Add(new Patient(p));
            }
            welvavelControl2.AddObjects(patients);
        }


        /* #2 - Use (insert) the definitions into the HealthHistoryItem Table
         * with the originalId field being filled appropriately.
         * Type must be set to conditions.
         */
        private void ConvertBtn_Click(object sender, EventArgs e) {
            // An exception stops the loop and is shown in a message box; definitions inserted
            // before it stay inserted.
            try {
                foreach(DefMedAlertRecord alert in oldDefinitions) {
                    HealthHistItemRecord rec = new HealthHistItemRecord(Rallato.PORep.HealthHistory.HHTYPE.Condition, alert.Description, true, true, true, true, (int)alert.DefId);
                    rec.Insert();
                }
            } catch(Exception ex) {
                MessageBox.Show(ex.Message, "Exception");
                Console.WriteLine(ex.Message);
            }
        }
        private void button1_Click(object sender, EventArgs e) {
            EntityCollection<HealthHistItemRecord> healthItems = EntityCollection<HealthHistItemRecord>.EmptyCollection();
            HealthHistLinkRecord rec;
            foreach(Patient pat in patients) {
                foreach(int id in pat.MedicalAlertIDList) {
                    // Need to create Patient link objects now.
                    if(pat.HasHealthHistoryItems) {
                        healthItems = HealthHistItemRecord.LoadByOriginalId(id);
                        // Uses the first item found for the alert id and dates the link today.
                        rec = new HealthHistLinkRecord(pat.PatientId, healthItems[0].Itemid, DateTime.Today, true, true, "");
                        rec.Insert();
                    }
                }
            }
        }

    }
}

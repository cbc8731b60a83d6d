using System.Collections.Generic;
using System.Linq;
using Rallato.PORep.FamilyFile;
using Rallato.PORep.HealthHistory;

namespace Rallato.POAssist
{
    public partial class Patient
    {
        private string _medAlertNote;
        private List<string> _medicalAlertStrings;

        /// <summary>The patient of a family-file record.</summary>
        public Patient(PatientRecord record)
            : this(record.PatientId)
        {
        }

        /// <summary>The patient's medical alert note (admin.fullnotes type 66, keyed by the patient id), read once.</summary>
        public string MedAlertNote
        {
            get { return _medAlertNote ?? (_medAlertNote = MedAlertNoteRecord.LoadNote(PatientId).Select(n => n.NoteText).FirstOrDefault() ?? string.Empty); }
            set { _medAlertNote = value; }
        }

        /// <summary>The descriptions of the patient's active health history items that are marked critical or pop-up.</summary>
        public IEnumerable<string> MedicalAlertStrings
        {
            get
            {
                return _medicalAlertStrings ?? (_medicalAlertStrings = HealthHistLinkRecord.LoadByPat(PatientId)
                    .Where(l => l.Status && (l.Critical || l.Popup)).Select(l => l.Description).ToList());
            }
        }

        /// <summary>Drops the health history read before (the medical alerts), so that it is read again; notify tells the listeners.</summary>
        public void RefreshHealthHistoryForPatient(bool notify)
        {
            _medicalAlertStrings = null;
            _medAlertNote = null;
            if (notify)
                OnInfoChanged(EInfoChangedReason.profile);
        }

        /// <summary>Drops what was read of the patient's alerts and family, so that the next read comes from the database, and reads the patient's progress again.</summary>
        public void Refresh()
        {
            _medAlertNote = null;
            _medicalAlertStrings = null;
            _familyLoaded = false;
            _progress.Reload();
        }
    }
}

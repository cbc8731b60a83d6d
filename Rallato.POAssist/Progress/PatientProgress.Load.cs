using Rallato.POAssist.Progress.Items;
using Rallato.POAssist.Progress.TxCases;

namespace Rallato.POAssist.Progress
{
    /// <summary>A patient's progress read from the database: procedures and treatment cases.</summary>
    public partial class PatientProgress
    {
        private int _patientId;
        private bool _loaded;
        private TreatmentCases _treatmentCases;

        /// <summary>The patient whose progress this is; a new patient reads the progress again.</summary>
        public int PatientId
        {
            get { return _patientId; }
            set
            {
                if (_patientId == value)
                    return;
                _patientId = value;
                ReadItemsAgain();
                // Cases read before are read again in place, so that their listeners see the new patient's.
                if (_treatmentCases != null)
                    _treatmentCases.Reload(_patientId, Items, EInfoChangedReason.changePatient);
            }
        }

        /// <summary>The patient's treatment cases, each with its procedures.</summary>
        public TreatmentCases TreatmentCases
        {
            get { return _treatmentCases ?? (_treatmentCases = TreatmentCases.LoadByPatientId(_patientId, Items, this)); }
        }

        /// <summary>Reads the procedures again, and the cases (in place) where they were read before.</summary>
        public void Reload()
        {
            ReadItemsAgain();
            if (_treatmentCases != null)
                _treatmentCases.Reload(_patientId, Items, EInfoChangedReason.ProcedureChanged);
        }

        /// <summary>
        /// Reads the procedures at once and tells the items' listeners: the chart's views hold this
        /// items object, not the getter.
        /// </summary>
        private void ReadItemsAgain()
        {
            _loaded = false;
            LoadFromDatabase();
            _items.OnInfoChanged(EPOAEventSpecifics.Update);
        }

        private void LoadFromDatabase()
        {
            if (_loaded || _patientId == 0)
                return;
            _loaded = true;
            _items.Clear();
            _items.AddRange(ProgressItems.LoadByPatientId(_patientId));
            _items.PatientId = _patientId;
        }
    }
}

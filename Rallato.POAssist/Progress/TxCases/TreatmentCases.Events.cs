using System.Collections.Generic;
using Rallato.POAssist.Progress.Items;

namespace Rallato.POAssist.Progress.TxCases
{
    public partial class TreatmentCases
    {
        /// <summary>Raised after one of the patient's cases changed (a new status), or the cases were read again.</summary>
        public event InfoChanged InfoChangedEvent;

        public void OnInfoChanged(EInfoChangedReason reason)
        {
            InfoChangedEvent?.Invoke(this, new POAEventArgs(reason));
        }

        /// <summary>Reads the patient's cases again into this collection (another patient, or changed procedures) and tells its listeners.</summary>
        internal void Reload(int patientId, IEnumerable<ProcedureContainer> procedures, EInfoChangedReason reason)
        {
            Clear();
            foreach (TxCase txCase in LoadByPatientId(patientId, procedures))
            {
                txCase.TreamentCases = this;
                Add(txCase);
            }
            OnInfoChanged(reason);
        }
    }
}

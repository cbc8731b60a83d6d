using System;
using System.Collections.Generic;
using System.Linq;

namespace Rallato.POAssist.Progress.Items
{
    /// <summary>
    /// The progress items' change notifications (told after a change; a batch's changes when the
    /// batch ends) and their reading again.
    /// </summary>
    public partial class ProgressItems : IPOAssistInfoChanging
    {
        public event InfoChanging InfoChangingEvent;
        public event InfoChanged InfoChangedEvent;

        /// <summary>Every item (procedures) as progress items.</summary>
        public IEnumerable<IProgressItemContainer> All
        {
            get { return this.Cast<IProgressItemContainer>().ToList(); }
        }

        private POAEventArgs _deferredChange;

        /// <summary>
        /// Tells the listeners of the change; during a batch (events suspended) one change is told
        /// when the batch ends, of the batch's first kind, with every object the batch touched.
        /// </summary>
        public void OnInfoChanged(EPOAEventSpecifics specifics, params object[] modifiedObjects)
        {
            if (!EventsSuspended)
                InfoChangedEvent?.Invoke(this, new POAEventArgs(EInfoChangedReason.ProcedureChanged, specifics, modifiedObjects));
            else if (_deferredChange == null)
                _deferredChange = new POAEventArgs(EInfoChangedReason.ProcedureChanged, specifics, modifiedObjects);
            else
                _deferredChange.ModifiedObjects = _deferredChange.ModifiedObjects.Concat(modifiedObjects).ToArray();
        }

        private void RaiseDeferredChange()
        {
            POAEventArgs e = _deferredChange;
            _deferredChange = null;
            if (e != null)
                InfoChangedEvent?.Invoke(this, e);
        }

        /// <summary>Reads the patient's procedures again and tells the listeners.</summary>
        public void Refresh()
        {
            if (PatientId == 0)
                return;
            Clear();
            AddRange(LoadByPatientId(PatientId));
            OnInfoChanged(EPOAEventSpecifics.Update);
        }
    }

    public partial class ProcedureContainer
    {
        /// <summary>The procedure's id across the progress items (its row id).</summary>
        public long UniqueIdentifier
        {
            get { return ProcedureId; }
        }
    }

    public partial class ClinicalNoteContainer
    {
        public long UniqueIdentifier
        {
            get { return Key; }
        }

        /// <summary>The note as XML: &lt;ClinicalNote&gt; with its id, date, provider and text.</summary>
        public string ConvertToXML()
        {
            return new System.Xml.Linq.XElement("ClinicalNote",
                new System.Xml.Linq.XElement("NoteId", Key),
                new System.Xml.Linq.XElement("Date", Date.ToString("yyyy-MM-dd")),
                new System.Xml.Linq.XElement("ProvId", ProviderId ?? string.Empty),
                new System.Xml.Linq.XElement("Text", Note ?? string.Empty)).ToString(System.Xml.Linq.SaveOptions.DisableFormatting);
        }
    }

    public partial class PerioExamContainer
    {
        public long UniqueIdentifier
        {
            get { return 0; }
        }
    }
}

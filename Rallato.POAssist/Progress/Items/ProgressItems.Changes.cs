using System;
using System.Collections.Generic;
using System.Linq;

namespace Rallato.POAssist.Progress.Items
{
    /// <summary>
    /// The progress items' change notifications (told before a change, which a listener may cancel,
    /// and after it; none while the events are suspended) and their reading again.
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

        /// <summary>False when a listener cancels the change of the item.</summary>
        public bool OnInfoChanging(object changingObject, EPOAEventSpecifics specifics)
        {
            if (EventsSuspended || InfoChangingEvent == null)
                return true;
            var e = new POAssistCancelEventArgs(changingObject) { Reason = specifics };
            InfoChangingEvent(changingObject, e);
            return !e.Cancel;
        }

        private POAEventArgs _deferredChange;

        /// <summary>Tells the listeners of the change; during a batch (events suspended) it is told when the batch ends.</summary>
        public void OnInfoChanged(EPOAEventSpecifics specifics, params object[] modifiedObjects)
        {
            var e = new POAEventArgs(EInfoChangedReason.ProcedureChanged, specifics, modifiedObjects);
            if (EventsSuspended)
                _deferredChange = e;
            else
                InfoChangedEvent?.Invoke(this, e);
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

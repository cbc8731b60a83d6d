using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Documents;

namespace Rallato.POAssist.Documents
{
    /// <summary>Which entities a Document Center filter shows.</summary>
    public enum EFilterMode
    {
        /// <summary>The default entity alone (the module's start).</summary>
        Default,
        /// <summary>The default entity alone, chosen by the user: the same mode as the module's start (View Single Unit checked).</summary>
        BySingleUnit = Default,
        /// <summary>The default patient and the members of its family.</summary>
        ByFamily,
        /// <summary>Every entity of the filter's type whose name lies in the name range.</summary>
        ByRange,
        /// <summary>Every entity of the filter's type that has documents.</summary>
        All,
        /// <summary>The default entity alone, for printing.</summary>
        Print,
        /// <summary>The default entity alone, fixed by the caller.</summary>
        SpecificEntity
    }

    /// <summary>Documents filed under the patient that the filter adds besides its own.</summary>
    [Flags]
    public enum EAdditionalPatientAttachmentTypes
    {
        None = 0
    }

    /// <summary>
    /// What the Document Center shows: the entities (by mode, type, default entity and name range) and, for each,
    /// its attachments of the chosen categories created between FromDate and ToDate. Every change raises
    /// InfoChangedEvent (FilterModified), once for a batch between SuspendEvents and ResumeEvents; so do the manager's changes,
    /// with the manager's reason.
    /// </summary>
    public class DocumentFilter
    {
        private EFilterMode _mode = EFilterMode.Default;
        private EAttachmentEntityType _filterType;
        private IDocumentAttachmentEntity _defaultEntity;
        private string _beginNameRange;
        private string _endNameRange;
        private DateTime _fromDate = DateTime.MinValue;
        private DateTime _toDate = DateTime.MaxValue;
        private DCDocumentCategory[] _categories;
        private int _suspended;
        private bool _changedWhileSuspended;
        private List<IDocumentAttachmentEntity> _entities;

        public DocumentFilter(DocumentManager manager, EAttachmentEntityType filterType)
        {
            Manager = manager;
            _filterType = filterType;
            if (manager != null)
                manager.InfoChangedEvent += OnManagerChanged;
        }

        public event InfoChanged InfoChangedEvent;

        public DocumentManager Manager { get; }

        public EFilterMode Mode { get { return _mode; } set { _mode = value; Changed(); } }

        public EAttachmentEntityType FilterType { get { return _filterType; } set { _filterType = value; Changed(); } }

        /// <summary>The entity shown; the filter's type follows it (a provider chosen shows providers' documents).</summary>
        public IDocumentAttachmentEntity DefaultEntity
        {
            get { return _defaultEntity; }
            set
            {
                _defaultEntity = value;
                if (value != null)
                    _filterType = value.AttachmentKey.Type;
                Changed();
            }
        }

        public string BeginNameRange { get { return _beginNameRange; } set { _beginNameRange = value; Changed(); } }

        public string EndNameRange { get { return _endNameRange; } set { _endNameRange = value; Changed(); } }

        public DateTime FromDate { get { return _fromDate; } set { _fromDate = value; Changed(); } }

        public DateTime ToDate { get { return _toDate; } set { _toDate = value; Changed(); } }

        public EAdditionalPatientAttachmentTypes AdditionalAttachmentsTypes { get; set; }

        /// <summary>The categories shown; all of the practice's when none were chosen.</summary>
        public DCDocumentCategory[] Categories
        {
            get { return _categories ?? Manager.Categories; }
            set { _categories = value; Changed(); }
        }

        /// <summary>The title bar's text: the single entity's name, or the range shown.</summary>
        public string FilterDescription
        {
            get
            {
                switch (_mode)
                {
                    case EFilterMode.ByRange:
                    case EFilterMode.All:
                        if (string.IsNullOrEmpty(_beginNameRange) && string.IsNullOrEmpty(_endNameRange))
                            return "All";
                        return (_beginNameRange ?? "") + " to " + (_endNameRange ?? "");
                    case EFilterMode.ByFamily:
                        return _defaultEntity == null ? string.Empty : "Family of " + _defaultEntity.Name_TitleBar;
                    default:
                        return _defaultEntity == null ? string.Empty : _defaultEntity.Name_TitleBar;
                }
            }
        }

        /// <summary>The entities shown, in the order that the tree lists them.</summary>
        public IList<IDocumentAttachmentEntity> FilteredEntities
        {
            get
            {
                if (_entities == null)
                    _entities = LoadEntities();
                return _entities;
            }
        }

        private List<IDocumentAttachmentEntity> LoadEntities()
        {
            var entities = new List<IDocumentAttachmentEntity>();
            switch (_mode)
            {
                case EFilterMode.ByRange:
                case EFilterMode.All:
                    foreach (IDocumentAttachmentEntity entity in Manager.GetEntitiesWithAttachments(_filterType))
                    {
                        string name = entity.Name_AttachmentNode ?? string.Empty;
                        if (_mode == EFilterMode.ByRange && !InNameRange(name))
                            continue;
                        entities.Add(entity);
                    }
                    entities.Sort((a, b) => string.Compare(a.Name_AttachmentNode, b.Name_AttachmentNode, StringComparison.CurrentCultureIgnoreCase));
                    break;
                case EFilterMode.ByFamily:
                    Patient patient = _defaultEntity as Patient;
                    if (patient != null && patient.IsValid)
                        entities.AddRange(Manager.GetFamilyMembers(patient));
                    else if (_defaultEntity != null)
                        entities.Add(_defaultEntity);
                    break;
                default:
                    if (_defaultEntity != null)
                        entities.Add(_defaultEntity);
                    break;
            }
            return entities;
        }

        /// <summary>Names compare by their start: "B" to "C" takes every name from B to C..., case ignored.</summary>
        private bool InNameRange(string name)
        {
            if (!string.IsNullOrEmpty(_beginNameRange) && string.Compare(name, _beginNameRange, StringComparison.CurrentCultureIgnoreCase) < 0)
                return false;
            if (!string.IsNullOrEmpty(_endNameRange))
            {
                string start = name.Length > _endNameRange.Length ? name.Substring(0, _endNameRange.Length) : name;
                if (string.Compare(start, _endNameRange, StringComparison.CurrentCultureIgnoreCase) > 0)
                    return false;
            }
            return true;
        }

        /// <summary>The entity's attachments of the chosen categories whose document lies in the date range.</summary>
        public IList<DCDocumentAttachment> GetFilteredAttachments(IDocumentAttachmentEntity entity)
        {
            var categoryKeys = new HashSet<int>(Categories.Select(c => c.Key));
            return Manager.GetAttachments(entity)
                .Where(a => a.Document.Category == null || categoryKeys.Contains(a.Document.Category.Key))
                .Where(a => a.Document.ReferenceDate.Date >= _fromDate.Date && a.Document.ReferenceDate.Date <= _toDate.Date)
                .ToList();
        }

        /// <summary>The documents of other entities that the filter adds to this one (none unless types are chosen).</summary>
        public IList<DCDocumentAttachment> GetAdditionalAttachments(IDocumentAttachmentEntity entity)
        {
            return new List<DCDocumentAttachment>();
        }

        /// <summary>Reloads the entities and tells the listeners.</summary>
        public void Refresh()
        {
            Changed();
        }

        public void SuspendEvents()
        {
            _suspended++;
        }

        public void ResumeEvents()
        {
            if (_suspended > 0 && --_suspended == 0 && _changedWhileSuspended)
            {
                _changedWhileSuspended = false;
                Raise();
            }
        }

        private void Changed()
        {
            _entities = null;
            if (_suspended > 0)
                _changedWhileSuspended = true;
            else
                Raise();
        }

        /// <summary>The manager's changes (documents and attachments added, changed or removed) reach the listeners with their own reason.</summary>
        private void OnManagerChanged(object changedObject, POAEventArgs e)
        {
            _entities = null;
            if (_suspended > 0)
                _changedWhileSuspended = true;
            else
                InfoChangedEvent?.Invoke(changedObject, e);
        }

        private void Raise()
        {
            InfoChangedEvent?.Invoke(this, new POAEventArgs(EInfoChangedReason.FilterModified));
        }
    }
}

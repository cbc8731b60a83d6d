using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using CalnoVan.Model.Enum;
using Rallato.Common.Progress;
using Rallato.Persist;
using Rallato.PORep;
using Rallato.Shared.DswInfrastructure;

namespace CalnoVan.Model
{
    /// <summary>
    /// The providers and staff (or the operatories) of the practice, each with its pending change
    /// (a SpecialChangesEntity as its Extension). In trial mode the changes are kept in a table of
    /// the conversion file, by old id.
    /// </summary>
    public class ProvidersList<T> : ObservableCollection<T>, IConversionCollection
        where T : IExtentablePersistent
    {
        private readonly string _changesTable;
        private ChangesActionEnum _currentAction;
        private EResourceType _filter;
        // The records picked as the target (Merge To, Replacement) of another row, by action.
        private readonly Dictionary<ChangesActionEnum, List<T>> _newEntities = new Dictionary<ChangesActionEnum, List<T>>();

        public ProvidersList(string changesTable)
        {
            _changesTable = changesTable;
        }

        public ChangesActionEnum CurrentAction
        {
            get { return _currentAction; }
            set
            {
                _currentAction = value;
                OnPropertyChanged(new PropertyChangedEventArgs("CurrentAction"));
            }
        }

        public EResourceType Filter
        {
            get { return _filter; }
            set
            {
                _filter = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Filter"));
            }
        }

        /// <summary>
        /// Reloads the records from the practice database and, in trial mode, their saved changes.
        /// </summary>
        public void LoadData()
        {
            Clear();
            _newEntities.Clear();
            foreach (T record in EntityCollection<T>.LoadAll())
            {
                var extension = new SpecialChangesEntity(this);
                extension.OldId = SpecialChangesEntity.GetId(record);
                extension.Parent = record;
                record.Extension = extension;
                Add(record);
            }

            if (!SQLiteHelper.TrialMode)
            {
                return;
            }
            var changes = new SQLiteEntityList<SpecialChangesEntity>(_changesTable, true);
            changes.CreateTable();
            changes.LoadData();
            foreach (SpecialChangesEntity change in changes.Entities)
            {
                T record = this.FirstOrDefault(r => SpecialChangesEntity.GetId(r) == change.OldId);
                if (record != null)
                {
                    var extension = SpecialChangesEntity.GetExtention(record);
                    extension.Action = change.Action;
                    extension.NewId = change.NewId;
                    extension.LastMod = change.LastMod;
                }
            }
            foreach (T record in this)
            {
                SpecialChangesEntity.GetExtention(record).LoadNewEntity();
            }
        }

        /// <summary>
        /// Keeps the pending changes (rows with an action) in the conversion file, replacing the
        /// earlier ones.
        /// </summary>
        public void DoConversion()
        {
            var changes = new SQLiteEntityList<SpecialChangesEntity>(_changesTable, true);
            changes.CreateTable();
            foreach (T record in this)
            {
                var extension = SpecialChangesEntity.GetExtention(record);
                if (extension != null && extension.Action != ChangesActionEnum.None)
                {
                    changes.AddEntity(extension);
                }
            }
            changes.SaveData();
        }

        public void AddNewEntity(T entity, ChangesActionEnum action)
        {
            List<T> picked;
            if (!_newEntities.TryGetValue(action, out picked))
            {
                _newEntities[action] = picked = new List<T>();
            }
            picked.Add(entity);
        }

        public void RemoveNewEntity(T entity, ChangesActionEnum action)
        {
            List<T> picked;
            if (_newEntities.TryGetValue(action, out picked))
            {
                picked.Remove(entity);
            }
        }

        /// <summary>
        /// True when another row has picked the record as its target under the action.
        /// </summary>
        public bool IsRecordWithAction(T record, ChangesActionEnum action)
        {
            List<T> picked;
            return _newEntities.TryGetValue(action, out picked) && picked.Contains(record);
        }

        /// <summary>
        /// True when the record has a change of its own other than the action, or is the target of
        /// another row under another action.
        /// </summary>
        public bool IsRecordWithAnotherAction(T record, ChangesActionEnum action)
        {
            var extension = SpecialChangesEntity.GetExtention(record);
            if (extension != null && extension.Action != ChangesActionEnum.None && extension.Action != action)
            {
                return true;
            }
            return _newEntities.Any(p => p.Key != action && p.Value.Contains(record));
        }
    }
}

/*
 * Holds the pending change for one grid row and is attached to the row record as its Extension: an
 * action, a typed new ID, or a record chosen as replacement. All instances share the grid
 * collection passed to SetMainList, which must be set before most members run. Its Filter and
 * CurrentAction decide which rows show and which records can be picked. Setting Action clears the
 * row's ID and replacement and makes every row rebuild its Replacements list, while NewEntity
 * registers and unregisters records with the shared ProvidersList. Validation runs through
 * IDataErrorInfo, and Validate makes sibling rows recompute their duplicate-ID messages.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using Rallato.PORep;
using Rallato.Common.Progress;
using Rallato.Persist;
using Rallato.Shared.DswInfrastructure;
using CalnoVan.Model.Enum;


namespace CalnoVan.Model
{
  public class SpecialChangesEntity : INotifyPropertyChanged, IDataErrorInfo
  {
    /// <summary>
    /// One-shot flag set by UpdateNewId so that the next indexer read for NewId runs
    /// ValidateForSameIds, which does not refresh other rows, instead of Validate. That read clears
    /// the flag again.
    /// </summary>
    private bool isFromValidate;
    /// <summary>
    /// Holds the NewId value from before its latest assignment. Validate uses it to find other rows
    /// whose ID clashed with the previous value.
    /// </summary>
    private string _oldId;
    private string _newId;
    private object _parent;
    private ChangesActionEnum _action;
    /// <summary>
    /// Holds the action from before the latest Action change. The NewEntity setter needs it because
    /// Action's setter has already replaced _action when it clears NewEntity, so the old
    /// replacement must be removed under the action it was added with.
    /// </summary>
    private ChangesActionEnum _oldAction;
    private ProviderRecordDecorator _newEntity;
    /// <summary>
    /// Shared grid collection. It is null until SetMainList is called.
    /// </summary>
    private IConversionCollection _mainEntities;

    #region Constructors

    public SpecialChangesEntity()
    {

    }

    public SpecialChangesEntity(IConversionCollection gridData)
    {
      SetMainList(gridData);
    }

    #endregion

    #region Properties

    #region Entity's part

    [ColumnMapping("action")]
    public string ActionName
    {
      get { return Action.ToString(); }
      // Goes through Action, so it also clears NewId and NewEntity. When both are loaded, the
      // action has to be assigned before NewId, or the ID is wiped.
      set { Action = (ChangesActionEnum)System.Enum.Parse(typeof(ChangesActionEnum), value); }
    }

    [ColumnMapping("newid")]
    public string NewId
    {
      get { return _newId; }
      set
      {
        // Keeps the previous value in _oldId, which is separate from the mapped OldId column.
        _oldId = NewId;
        // Null and empty both store as empty, and IDs are kept uppercase, for example "ab12"
        // becomes "AB12".
        _newId = !string.IsNullOrEmpty(value) ? value.ToUpper() : string.Empty;
        LastMod = DateTime.Now.ToString();

        RaisePropertyChanged("NewId");
      }
    }

    [ColumnMapping("oldid")]
    public string OldId { get; set; }

    [ColumnMapping("lastmod")]
    public string LastMod { get; set; }


    public ProviderRecordDecorator NewEntity
    {
      get { return _newEntity; }
      set
      {
        ProviderRecordDecorator oldNewEntity = _newEntity;
        _newEntity = value;
        // A record without a ProviderId, such as the blank first entry of Replacements, counts as
        // clearing the choice.
        if (_newEntity != null && string.IsNullOrEmpty(_newEntity.ProviderId))
        {
          _newEntity = null;
        }
        
        if (oldNewEntity != null)
        {
          // If no earlier action was recorded, the old record is removed under the current action.
          if (_oldAction == ChangesActionEnum.None)
          {
            _oldAction = Action;
          }
          
          ((ProvidersList<ProviderRecordDecorator>)_mainEntities).RemoveNewEntity(oldNewEntity, _oldAction);
          SpecialChangesEntity.GetExtention(oldNewEntity).UpdateNewEntity();
        }
        
        if (_newEntity == null)
        {
          NewId = string.Empty;
        }
        else
        {
          // Assigning NewId also shifts the previous ID into _oldId before the record is
          // registered with the shared list.
          NewId = _newEntity.ProviderId;
          ((ProvidersList<ProviderRecordDecorator>)_mainEntities).AddNewEntity(NewEntity, Action);
          SpecialChangesEntity.GetExtention(NewEntity).UpdateNewEntity();
        }

        RaisePropertyChanged("NewEntity");
        RaisePropertyChanged("IsEnabled");
      }
    }

    /// <summary>
    /// Candidate records for the replacement combo box. The first entry is a blank record so the
    /// user can choose none. Under MergeProviders with a Dentist parent, Specialist records are
    /// left out; for example, a Dentist row merging can pick another Dentist but not a Specialist.
    /// </summary>
    public IEnumerable<ProviderRecordDecorator> Replacements
    {
      get
      {
        List<ProviderRecordDecorator> replacements = new List<ProviderRecordDecorator>();
        replacements.Add(new ProviderRecordDecorator());

        foreach (object item in _mainEntities)
        {
          ProviderRecordDecorator changeProvider = item as ProviderRecordDecorator;
          ProviderRecordDecorator parentRecord = (ProviderRecordDecorator)Parent;
          if (CheckFilteredListConditions(changeProvider))
          {
            if (Action != ChangesActionEnum.MergeProviders ||
              parentRecord == null ||
              (parentRecord.ProviderType != EProviderType.Dentist || changeProvider.ProviderType != EProviderType.Specialist))
            {
              replacements.Add(changeProvider);
            }
          }
        }

        return replacements;
      }
    }

    #endregion

    #region UI's part

    public ChangesActionEnum Action
    {
      get { return _action; }
      set
      {
        // The old action is kept before the overwrite, so clearing NewEntity below can remove the
        // old replacement under the action it was added with.
        _oldAction = _action;
        _action = value;

        LastMod = DateTime.Now.ToString();

        NewId = string.Empty;
        NewEntity = null;

        RaisePropertyChanged("Action");
        RaisePropertyChanged("IsTextBoxEnabled");
        RaisePropertyChanged("IsComboBoxEnabled");

        RaiseRowVisibilityEvents();
        // Every row rebuilds its Replacements, because whether a record can be picked depends on
        // its own Action (see CheckFilteredListConditions).
        UpdateFilteredListForAll();
      }
    }

    /// <summary>
    /// A provider row is hidden when its type differs from the grid Filter or it is inactive. Once
    /// a grid-wide action is set, a row is shown only when its own Action is that action or None.
    /// </summary>
    public Visibility Visible
    {
      get
      {
        ProviderRecordDecorator provider = _parent as ProviderRecordDecorator;
        if (provider != null)
        {
          if (_mainEntities.Filter != provider.Type)
          {
            return Visibility.Collapsed;
          }

          if (provider.Inactive)
          {
            return Visibility.Collapsed;
          }

          if (_mainEntities.CurrentAction == ChangesActionEnum.None)
          {
            return Visibility.Visible;
          }

          // Rows already held by another action are hidden unless the grid action is an ID change,
          // which keeps them on screen.
          if (_mainEntities.CurrentAction != ChangesActionEnum.ChangeProviderId && _mainEntities.CurrentAction != ChangesActionEnum.ChangeStaffId && IsRecordWithAnotherAction(provider, _mainEntities.CurrentAction))
          {
            return Visibility.Collapsed;
          }
        }


        // A parent that is not a ProviderRecordDecorator skips the type and inactive checks and is
        // judged by action alone.
        if (_mainEntities.CurrentAction == ChangesActionEnum.None)
        {
          return Visibility.Visible;
        }

        if (Action == _mainEntities.CurrentAction || Action == ChangesActionEnum.None)
        {
          return Visibility.Visible;
        }

        return Visibility.Collapsed;
      }
    }

    /// <summary>
    /// Outside trial mode this is always true. In trial mode, a provider row is disabled when the
    /// shared list reports it holds the grid's current action.
    /// </summary>
    public bool IsEnabled
    {
      get
      {
        if (!SQLiteHelper.TrialMode)
        {
          return true;
        }
        ProviderRecordDecorator provider = Parent as ProviderRecordDecorator;
        if (provider == null)
        {
          return true;
        }

        return !((ProvidersList<ProviderRecordDecorator>)_mainEntities).IsRecordWithAction(provider, _mainEntities.CurrentAction);
      }
    }

    public bool IsActionPresent
    {
      get { return Action == _mainEntities.CurrentAction; }
      // Checking the row assigns the grid's current action and unchecking resets it to None. Both
      // go through Action's setter, so the row's ID and replacement are cleared either way.
      set
      {
        if (value == true)
        {
          Action = _mainEntities.CurrentAction;
        }
        else
        {
          Action = ChangesActionEnum.None;
        }
      }
    }

    /// <summary>
    /// The free-text ID editor applies to rename actions only.
    /// </summary>
    public bool IsTextBoxEnabled
    {
      get
      {
        return _action == ChangesActionEnum.ChangeProviderId || _action == ChangesActionEnum.ChangeStaffId ||
          _action == ChangesActionEnum.ChangeOperatoryId;
      }
    }

    /// <summary>
    /// Conversion and merge actions need an existing record picked from Replacements instead of a
    /// typed ID.
    /// </summary>
    public bool IsComboBoxEnabled
    {
      get
      {
        return _action == ChangesActionEnum.ProviderToStaff || _action == ChangesActionEnum.StaffToProvider ||
          _action == ChangesActionEnum.MergeProviders || _action == ChangesActionEnum.MergeStaff;
      }
    }

    #endregion

    #region IDataErrorInfo Members

    public string this[string columnName]
    {
      get
      {
        // Only NewId and NewEntity are validated; every other column reports no error.
        if (columnName == "NewId" || columnName == "NewEntity")
        {
          if (!isFromValidate)
          {
            return Validate();
          }
          else
          {
            isFromValidate = false;
            return ValidateForSameIds();
          }
        }

        return string.Empty;
      }
    }     
    #endregion

    #region Parent

    public object Parent
    {
      get { return _parent; }
      set 
      {
        // The subscription moves from the old parent to the new one so that Inactive changes
        // re-evaluate Visible. A non-null parent must implement INotifyPropertyChanged.
        if (_parent != null)
          ((INotifyPropertyChanged)_parent).PropertyChanged -= oldEntity_PropertyChanged;

        _parent = value;
        if(_parent != null)
          ((INotifyPropertyChanged)_parent).PropertyChanged += oldEntity_PropertyChanged;

        RaiseRowVisibilityEvents();
      }
    }
    #endregion

    #region Not Inplemented Section

    public string Error
    {
      get { throw new NotSupportedException(); }
    }

    #endregion

    #endregion

    #region Methods

    /// <summary>
    /// A record can be picked as a replacement only when it is active, matches the grid Filter, and
    /// its own row has no action or only an ID change. For example, a row already set to MergeStaff
    /// is excluded.
    /// </summary>
    public bool CheckFilteredListConditions(ProviderRecordDecorator prov)
    {
      if (prov.Inactive) return false;
      if (prov.Type != _mainEntities.Filter) return false;
      SpecialChangesEntity ext = GetExtention(prov);
      if (ext != null && ext.Action != ChangesActionEnum.None
        && ext.Action != ChangesActionEnum.ChangeProviderId
        && ext.Action != ChangesActionEnum.ChangeStaffId)
      {
        return false;
      }

      return true;
    }

    #region Constructors Impl

    public void SetMainList(IConversionCollection gridData)
    {
      // The subscription lets a change of the grid's CurrentAction refresh this row's visibility,
      // checkbox and enabled state.
      _mainEntities = gridData;
      _mainEntities.PropertyChanged += mainEntities_PropertyChanged;
    }

    #endregion

    #region Validation

    public string Validate()
    {

      if (Action == ChangesActionEnum.None || Action == ChangesActionEnum.ChangeProviderId ||
        Action == ChangesActionEnum.ChangeStaffId || Action == ChangesActionEnum.ChangeOperatoryId)
      {
        // When the ID changed from a non-empty value, other rows whose NewId equals the old or the
        // new value are told to revalidate. For example, if row A moves from "AB12" to "CD34", a
        // row B also holding "AB12" drops its duplicate message.
        if (!string.IsNullOrEmpty(_oldId))
        {
          foreach (IExtentablePersistent item in _mainEntities)
          {
            if ((SpecialChangesEntity)item.Extension != this)
            {
              SpecialChangesEntity extension = (SpecialChangesEntity)item.Extension;

              if (extension.NewId == _oldId || extension.NewId == NewId)
              {
                // Only 4-character IDs are refreshed, since any other length fails the format
                // check anyway.
                if (extension.NewId.Length == 4)
                {
                  extension.UpdateNewId();
                }
              }
            }
          }
        }
      }

      if (Action == ChangesActionEnum.None)
      {
        return string.Empty;
      }

      // ID changes are checked in this order: format, blank, same as OldId, clash with an existing
      // record key, then clash with another row's pending NewId.
      if (Action == ChangesActionEnum.ChangeProviderId || Action == ChangesActionEnum.ChangeStaffId || Action == ChangesActionEnum.ChangeOperatoryId)
      {
        if (!string.IsNullOrEmpty(NewId))
        {
          if (NewId.Length != 4)
          {
            return "New ID must contain 4 alphanumeric characters";
          }
          // Operatory IDs may also contain a hyphen, so "OP-1" passes for an operatory but fails
          // for a provider or staff member.
          if (Action != ChangesActionEnum.ChangeOperatoryId && !Regex.IsMatch(NewId, "^[a-zA-Z0-9]+$"))
          {
            return "New ID must contain 4 alphanumeric characters";
          }
          if (Action == ChangesActionEnum.ChangeOperatoryId && !Regex.IsMatch(NewId, "^[a-zA-Z0-9-]+$"))
          {
            return "New ID must contain 4 alphanumeric characters";
          }
        }

        if (string.IsNullOrEmpty(NewId))
        {
          return "New ID cannot be blank";
        }
        else if (NewId == OldId)
        {
          return "New ID can't be the same as Old";
        }

        foreach (IExtentablePersistent item in _mainEntities)
        {
          if ((SpecialChangesEntity)item.Extension != this)
          {
            SpecialChangesEntity extension = (SpecialChangesEntity)item.Extension;

            // The comparison is case-sensitive against the stored key text, while NewId is already
            // uppercase.
            if (((IUniqueEntity)item).UniqueKey.ToString() == NewId)
            {
              if (Action == ChangesActionEnum.ChangeOperatoryId)
              {
                return "New ID cannot be the same as another Operatory ID";
              }
              else
              {
                return "New ID cannot be the same as another Provider/Staff ID";
              }
            }
            
            if (extension != null)
            {
              if (extension.NewId == NewId)
              {
                // Conversion rows are skipped, because their NewId names an existing record rather
                // than a new ID.
                if (extension.Action != ChangesActionEnum.StaffToProvider && extension.Action != ChangesActionEnum.ProviderToStaff)
                {
                  if (Action == ChangesActionEnum.ChangeOperatoryId)
                  {
                    return "New ID cannot be the same as another Operatory ID";
                  }
                  else
                  {
                    return "New ID cannot be the same as another Provider/Staff ID";
                  }
                }
              }
            }
            
          }
        }
      }
      else
      {
        // Conversion and merge actions require a chosen record, and an inactive choice is reported
        // by its type.
        if (NewId == string.Empty)
        {
          return "Change ID must be choosen";
        }
        else if (NewEntity != null && NewEntity.Inactive)
        {
          if (NewEntity.Type != EResourceType.Provider)
          {
            return "This staff is inactivated.";
          }
          else
          {
            return "This provider is inactivated.";
          }
        }
      }

      return string.Empty;
    }

    /// <summary>
    /// A lighter check used when another row triggers the refresh. It repeats the format and blank
    /// rules and compares only against other rows' pending NewIds. It never calls UpdateNewId, so
    /// the chain of refreshes stops here.
    /// </summary>
    public string ValidateForSameIds()
    {
      foreach (IExtentablePersistent item in _mainEntities)
      {
        if ((SpecialChangesEntity)item.Extension != this)
        {
          if (!string.IsNullOrEmpty(NewId))
          {
            if (NewId.Length != 4)
            {
              return "New ID must contain 4 alphanumeric characters";
            }
            if (Action != ChangesActionEnum.ChangeOperatoryId && !Regex.IsMatch(NewId, "^[a-zA-Z0-9]+$"))
            {
              return "New ID must contain 4 alphanumeric characters";
            }
            if (Action == ChangesActionEnum.ChangeOperatoryId && !Regex.IsMatch(NewId, "^[a-zA-Z0-9-]+$"))
            {
              return "New ID must contain 4 alphanumeric characters";
            }
          }

          if (string.IsNullOrEmpty(NewId))
          {
            return "New ID cannot be blank";
          }

          SpecialChangesEntity extension = (SpecialChangesEntity)item.Extension;

          if (extension != null)
          {
            if (extension.NewId == NewId)
            {
              if (extension.Action != ChangesActionEnum.StaffToProvider && extension.Action != ChangesActionEnum.ProviderToStaff)
              {
                if (Action == ChangesActionEnum.ChangeOperatoryId)
                {
                  return "New ID cannot be the same as another Operatory ID";
                }
                else
                {
                  return "New ID cannot be the same as another Provider/Staff ID";
                }
              }
            }
          }
        }
      }

      return string.Empty;
    }

    #endregion

    /// <summary>
    /// Called on the row whose record was just picked or released as a replacement, so that its
    /// IsEnabled is read again.
    /// </summary>
    public void UpdateNewEntity()
    {
      RaisePropertyChanged("IsEnabled");
    }

    public bool IsRecordWithAnotherAction(ProviderRecordDecorator record, ChangesActionEnum action = ChangesActionEnum.None)
    {
      return ((ProvidersList<ProviderRecordDecorator>)_mainEntities).IsRecordWithAnotherAction(record, action);
    }

    /// <summary>
    /// After a stored NewId is loaded for a conversion or merge, this finds the record with that
    /// ProviderId and assigns it. The assignment registers the record with the shared list. A
    /// record that was already set is left unchanged.
    /// </summary>
    public void LoadNewEntity()
    {
      if (Action == ChangesActionEnum.ProviderToStaff ||
        Action == ChangesActionEnum.MergeProviders ||
        Action == ChangesActionEnum.StaffToProvider ||
        Action == ChangesActionEnum.MergeStaff)
      {

        if (NewEntity == null && NewId != string.Empty && _mainEntities != null)
        {

          ProviderRecordDecorator newProvider = ((ProvidersList<ProviderRecordDecorator>)_mainEntities).
            Where(s => s.ProviderId == NewId).FirstOrDefault();

          if (newProvider != null)
          {
            NewEntity = newProvider;
          }

        }

      }
    }

    /// <summary>
    /// The direct casts throw if the item is not IExtentablePersistent or its Extension is not a
    /// SpecialChangesEntity.
    /// </summary>
    public static SpecialChangesEntity GetExtention(object item)
    {
      return (SpecialChangesEntity)((IExtentablePersistent)item).Extension;
    }

    public static string GetId(object item)
    {
      object key = ((IUniqueEntity)item).UniqueKey;
      if (key != null)
      {
        return key.ToString();
      }

      return string.Empty;
    }

    /// <summary>
    /// Does nothing until SetMainList has supplied the grid collection.
    /// </summary>
    public void UpdateFilteredListForAll()
    {
      if (_mainEntities != null)
      {
        foreach (object item in _mainEntities)
        {
          GetExtention(item).UpdateFilteredList();
        }
      }
    }

    public void UpdateFilteredList()
    {
      RaisePropertyChanged("Replacements");
    }

    public void UpdateNewId()
    {
      // The flag must be set before the event is raised, because the binding re-reads the indexer
      // in response and takes the ValidateForSameIds branch.
      isFromValidate = true;
      RaisePropertyChanged("NewId");
    }

    #region Change events

    private void mainEntities_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == "CurrentAction")
        RaiseRowVisibilityEvents();
    }

    private void oldEntity_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // A parent turning inactive or active flips this row's visibility.
      if (e.PropertyName == "Inactive")
        RaisePropertyChanged("Visible");
    }

    #region Raising events

    private void RaiseRowVisibilityEvents()
    {
      RaisePropertyChanged("Visible");
      RaisePropertyChanged("IsActionPresent");
      RaisePropertyChanged("IsEnabled");
    }

    protected virtual void RaisePropertyChanged(string propertyName)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    #endregion

    #endregion

    #endregion

    #region INotifyPropertyChanged Members

    public event PropertyChangedEventHandler PropertyChanged;

    #endregion
  }
}

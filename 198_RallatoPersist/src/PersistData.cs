using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

namespace Rallato.Persist
{
  /// <summary>
  /// Base for persisted records. It tracks unsaved changes (Dirty), key changes (KeyValueChanged)
  /// and an optional modified time with its own validity flag.
  /// </summary>
  public class PersistData :  IPersistData
  {
    bool _isDirty;
    bool _keyValueChanged;
    System.DateTime _automodifiedTime;
    bool _autoModifiedTimeIsValid;
  
    protected PersistData()
    {
      Dirty = false;
      _keyValueChanged = false;
      DataIsStale = false;
      // MinValue with the valid flag off means no modified time has been set yet.
      _automodifiedTime = System.DateTime.MinValue;
      _autoModifiedTimeIsValid = false;
    }


    public System.DateTime AutoModifiedTime
    {
      get 
      {
        return _automodifiedTime;
      }
    }

    /// <summary>
    /// Setting a time always marks it valid. Use SetAutoModifiedTimeIsValidFlag(false) to
    /// invalidate it again.
    /// </summary>
    public void SetAutoModifiedTime(System.DateTime newValue)
    {
      _automodifiedTime = newValue;
      SetAutoModifiedTimeIsValidFlag(true);
    }


    public bool AutoModifiedTimeIsValid
    {
      get 
      {
        return _autoModifiedTimeIsValid;
      }
    }

    public void SetAutoModifiedTimeIsValidFlag(bool value)
    {
      _autoModifiedTimeIsValid = value;
    }


    /// <summary>
    /// The state flags are XmlIgnore'd, so a record read back from XML starts with them all false.
    /// </summary>
    [XmlIgnore]
    public bool Dirty
    {
      get
      {
        return _isDirty;
      }
      set
      {
        _isDirty = value;
      }
    }

    [XmlIgnore]
    public bool KeyValueChanged
    {
      get
      {
        return _keyValueChanged;
      }
      set
      {
        _keyValueChanged = value;
      }
    }

    /// <summary>
    /// This is flag field that is set if you want to mark your data as stale. This is normally set in the derived
    /// class when you have a data change type message to tell your listening forms that your data is stale and
    /// they need to refresh.
    /// </summary>
    [XmlIgnore]
    public bool DataIsStale
    {
        get;
        internal set;
    }

    /// <summary>
    /// The default validators allow everything. Subclasses override them to veto an operation, and
    /// the DAO then returns false without touching the database.
    /// </summary>
    public virtual bool ValidateForUpdate(IConnection con)
    {
      return true;
    }

    /// <summary>
    /// The overloads without a connection pass null, so overrides must handle a null connection.
    /// </summary>
    public virtual bool ValidateForUpdate()
    {
      return ValidateForUpdate(null);
    }

    public virtual bool ValidateForInsert(IConnection con)
    {
      return true;
    }

    public virtual bool ValidateForInsert()
    {
      return ValidateForInsert(null);
    }

    public virtual bool ValidateForDelete(IConnection con)
    {
      return true;
    }

    public virtual bool ValidateForDelete()
    {
      return ValidateForDelete(null);
    }

    /// <summary>
    /// Returns the primary key values in the order EntityFactory lists the key columns, read
    /// through reflection, including non-public properties.
    /// </summary>
    internal System.Collections.Generic.List<object> GetKeys()
    {
      System.Collections.Generic.List<object> returnValue = new System.Collections.Generic.List<object>();
      foreach (Rallato.Persist.Core.ColumnTuple col in EntityFactory.GenerateInfoStruct(this.GetType())._primaryKeys)
      {
        returnValue.Add(ReflectiveProperityGet(this, col.MemberInfo.Name));
      }

      return returnValue;
    }

    protected System.Object ReflectiveProperityGet(System.Object setMe, string propertyName)
    {
      return setMe.GetType().InvokeMember(propertyName,
                              System.Reflection.BindingFlags.Public |
                              System.Reflection.BindingFlags.NonPublic |
                              System.Reflection.BindingFlags.Instance |
                              System.Reflection.BindingFlags.GetProperty, null, setMe, null);
    }

    protected void SetValue<T>(ref T field, T value)
    {
        SetValue<T>(ref field, value, false);
    }

    /// <summary>
    /// This is a very common method of setting variables in a data class, It uses the equals method to determine
    /// if there is even a change in value and if so sets the Dirty flag to true in your object....
    /// 
    /// Usage:
    ///      public string SampleValue
    ///      {
    ///            set {SetValue(ref _sampleValue, value);}
    ///            get {return _sampleValue;}
    ///      }
    /// </summary>
    protected void SetValue<T>(ref T field, T value, bool isKey)
    {
      // Equal values are ignored, so assigning the same value never makes the record dirty.
      // KeyValueChanged is only ever set here and cleared after an insert.
      if (!EqualityComparer<T>.Default.Equals(field, value))
      {
        Dirty = true;
        field = value;
        if (isKey)
        {
          KeyValueChanged = true;
        }
      }
    }
  }

  public class StaleDataException : System.Exception
  {
    public StaleDataException(string message) : base(message)
    {
    }
  }
}

using System;
using System.Xml.Serialization;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

namespace Rallato.Persist
{
  /// <summary>
  /// A record that saves itself. Every operation accepts an optional connection; with null, a
  /// connection is created and disposed for that call alone.
  /// </summary>
  public class Persistent : PersistData
  {
    #region Constructor

    protected Persistent() : base()
    {

    }
#endregion

    #region Loads
    public bool Load<T>(System.Object key) where T : PersistData, new()
    {
      return this.Load<T>(new object[] { key }, null);
    }

    public bool Load<T>(System.Object key, IConnection con) where T : PersistData, new()
    {
      return this.Load<T>(new object[] { key }, con);
    }

    public virtual bool Load<T>(params System.Object[] keyValues) where T : PersistData, new()
    {
      return this.Load<T>(keyValues, null);
    }

    public virtual bool Load<T>(System.Object[] keyValues, IConnection con) where T : PersistData, new()
    {
      bool success = false;

      try
      {
        // The DAO owns and disposes a connection only when con is null.
        using (BasicRallatoDao internalDao = new BasicRallatoDao(con, true))
        {
          T loadedObject;
          if (internalDao.Load<T>(keyValues, out loadedObject))
          {
            // The values are copied into this instance, because the loaded object is a separate T
            // instance.
            EntityFactory.CloneDataObject(loadedObject, this);
            success = true;
          }
        }
      }
      catch (Exception loadEx)
      {
        Console.WriteLine(String.Format("[E]Error loading record {0}  key[0] = {1}  : {2}", GetType(), keyValues[0], loadEx.Message));
      }
      return success;
    }

    /// <summary>
    /// Loads this record by its own type: the form that records without a type argument call.
    /// </summary>
    public bool Load(System.Object key, IConnection con = null)
    {
      return Load(new object[] { key }, con);
    }

    public bool Load(System.Object[] keyValues, IConnection con = null)
    {
      var load = Array.Find(typeof(Persistent).GetMethods(), m => m.Name == nameof(Load) && m.IsGenericMethodDefinition && m.GetParameters().Length == 2 && m.GetParameters()[0].ParameterType == typeof(System.Object[]));
      return (bool)load.MakeGenericMethod(GetType()).Invoke(this, new object[] { keyValues, con });
    }
    #endregion

    #region Extended API
    public virtual bool Exists<T>(System.Object key) where T : PersistData, new()
    {
      return this.Exists<T>(new System.Object[] { key }, null);
    }

    public virtual bool Exists<T>(System.Object key, IConnection con) where T : PersistData, new()
    {
      return this.Exists<T>(new System.Object[] { key }, con);
    }

    public virtual bool Exists<T>(System.Object[] keyValues) where T : PersistData, new()
    {
      return this.Exists<T>(keyValues, null);
    }

    public virtual bool Exists<T>(System.Object[] keyValues, IConnection con) where T : PersistData, new()
    {
      using (BasicRallatoDao internalDao = new BasicRallatoDao(con, true))
      {
        return internalDao.Exists<T>(keyValues);
      }
    }

    /// <summary>
    /// A clean record reports success without opening a connection.
    /// </summary>
    public virtual bool Update()
    {
      return Update(null);
    }

    public virtual bool Update(IConnection con)
    {
      bool success = false;

      if (ValidateForUpdate(con))
      {
        if (Dirty)
        {
          Type myType = GetType();

          IConnection workingConnection = con;

          // If the caller did not pass us a connection then use the default one supplied by the Manager object...
          if (null == workingConnection)
          {
            workingConnection = Manager.GetNewConnection();
          }

          try
          {
            // Unlike BasicRallatoDao.Update, any nonzero row count counts as success here.
            if (workingConnection.UpdateEntity(this) != 0)
            {
              success = true;
              Dirty = false;
            }
          }
          catch (Exception updateEx)
          {
            Console.WriteLine(String.Format("[E]Error updating record[{0}] : {1}", myType, updateEx.Message));
          }

          // Only close the manager object if we created it above, not the caller method that is implicitly doing a transaction....
          if (null == con)
          {
            workingConnection.Dispose();
          }
        }
        else
        {
          success = true; // Because if it not dirty then there is nothing to update....
        }

      }

      return success;
    }


    public virtual bool Delete<T>() where T : PersistData, new()
    {
      return this.Delete<T>(null);
    }

    public virtual bool Delete<T>(IConnection con) where T : PersistData, new()
    {
      using (BasicRallatoDao internalDao = new BasicRallatoDao(con, true))
      {
        // "this as T" is null when this object is not a T.
        return internalDao.Delete<T>(this as T);
      }
    }

    public bool Delete()
    {
      return Delete(null);
    }

    public virtual bool Delete(IConnection con)
    {
      bool success = false;
      // Deletes this object directly and does not go through the DAO. A failed validation returns
      // false before any connection is opened.
      if (ValidateForDelete(con))
      {
        {
          IConnection workingConnection = con;

          // If the caller did not pass us a connection then use the default one supplied by the Manager object...
          if (null == workingConnection)
          {
            workingConnection = Manager.GetNewConnection();
          }

          try
          {
            workingConnection.DeleteEntity(this);
            success = true;
          }
          catch (Exception deleteEx)
          {
            Console.WriteLine("[E] There was an error deleting a record : " + deleteEx.Message);

            success = false;
          }

          // Only close the manager object if we created it above, not the caller method that is implicitly doing a transaction....
          if (null == con)
          {
            workingConnection.Dispose();
          }
        }
      }
      return success;
    }

    public virtual bool Insert<T>() where T : PersistData, new()
    {
      return this.Insert<T>(null);
    }

    public virtual bool Insert<T>(IConnection con) where T : PersistData, new()
    {
      using (BasicRallatoDao internalDao = new BasicRallatoDao(con, true))
      {
        return internalDao.Insert<T>(this as T);
      }
    }

    public virtual bool Insert()
    {
      return Insert(null);
    }

    public virtual bool Insert(IConnection con)
    {
      bool successfulInsert = false;

      IConnection workingConnection = con;

      // If the caller did not pass us a connection then use the default one supplied by the Manager object...
      if (null == workingConnection)
      {
        // The connection is obtained before validation, because ValidateForInsert receives it and
        // may query through it. It is disposed even when validation fails.
        workingConnection = Manager.GetNewConnection();
      }

      if (ValidateForInsert(workingConnection))
      {
        {
          try
          {
            workingConnection.InsertEntity(this);

            successfulInsert = true;
            // The flags are cleared only on success, so a failed insert leaves them set for a
            // retry.
            Dirty = false;
            KeyValueChanged = false;
          }
          catch (Exception insertEx)
          {
            Console.WriteLine("[E] Insert failed : " + insertEx.Message);
          }
        }
      }

      // Only close the manager object if we created it above, not the caller method that is implicitly doing a transaction....
      if (null == con)
      {
        workingConnection.Dispose();
      }

      return successfulInsert;
    }
    #endregion

    #region Support methods
    public bool CloneFrom(Persistent fromValue)
    {
      return EntityFactory.CloneDataObject(fromValue, this);
    }

    #region XML methods
    public static string ToXML(Object o)
    {
      // The empty prefix/namespace pair stops the serializer from emitting the default xsi/xsd
      // declarations.
      var ns = new XmlSerializerNamespaces();
      ns.Add("", "");

      // Uses the runtime type, so derived members are written out. XmlIgnore'd state flags are not
      // written.
      var xmlSerializer = new System.Xml.Serialization.XmlSerializer(o.GetType());
      using (var textWriter = new System.IO.StringWriter())
      {
        xmlSerializer.Serialize(textWriter, o, ns);
        return textWriter.ToString();
      }
    }

    public static T FromXML<T>(String xml)
    {
      // The result is a new object whose Dirty and KeyValueChanged flags are false, because they
      // are never serialized.
      var xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(T));
      using (System.IO.StringReader textReader = new System.IO.StringReader(xml))
      {
        return (T)xmlSerializer.Deserialize(textReader);
      }
    }
    #endregion
    #endregion
  }
}

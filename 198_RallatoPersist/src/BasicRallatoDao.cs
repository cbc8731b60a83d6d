/*
 * BasicRallatoDao forwards loads, existence checks, updates, deletes, inserts, filter queries and
 * stored-procedure calls to one IConnection. Load, Update, Delete and Insert catch exceptions,
 * write a console line and return false. The internal constructor opens its own connection from
 * Manager when given null, and UsingInternalConnection records that the DAO owns it. An owned
 * connection is disposed when the Connection setter replaces it or when the DAO is disposed.
 */
using System;
using System.Collections.Generic;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

namespace Rallato.Persist
{
  public class BasicRallatoDao : IDisposable
  {
    IConnection _connection; 

    internal BasicRallatoDao(IConnection con, bool createConnectionIfNull)
    {
      Connection = con;
      
      // When con is null this opens a Manager connection and marks it owned. A passed-in
      // connection is left unowned, so disposing the DAO will not close it.
      EnsureConnectionExists();
    }

    public BasicRallatoDao(IConnection con)
    {
      if (null == con)
      {
        throw new System.InvalidOperationException("A null or invalid connection passed in to DAO");
      }

      Connection = con;
    }

    public IConnection Connection
    {
      get 
      {
        return _connection;
      }
      set
      {
        // Not been initalized, or the mew value is different then the previous.
        if (Connection != value)
        {
          // If we created out last one, clean it up before overwriting
          if (UsingInternalConnection)
          {
            // CleanUpInternalConnection assigns Connection = null, which re-enters this setter.
            // The owned flag is already false by then, so the inner call only nulls the field
            // before the outer assignment stores the new value.
            CleanUpInternalConnection();
          }

          _connection = value;
        }
      }
    }

    private void EnsureConnectionExists()
    {
        if (null == Connection)
        {
          _connection = Manager.GetNewConnection();
          // Without this flag CleanUpInternalConnection would skip disposing a connection the DAO
          // opened itself.
          UsingInternalConnection = true; 
        }         
    }

    private bool UsingInternalConnection { get; set; }
    
    public virtual bool Load<T>(System.Object key, out T loadMe) where T : IPersistData, new()
    {
      return this.Load<T>(new object[] {key}, out loadMe);
    }

    public virtual bool Load<T>(System.Object[] keyValues, out T loadMe) where T : IPersistData, new()
    {
      bool success = false;
      loadMe = default(T);

      try
      {
        // A null result from GetEntity counts as not found, so success stays false and loadMe
        // stays null.
        loadMe = Connection.GetEntity<T>(keyValues);
        if (null != loadMe)
        {
          success = true;
        }
      }
      catch (Exception loadEx)
      {
        System.Console.WriteLine("[E]Error loading record " + (typeof(T)).ToString() + " key[0] = " + Convert.ToString((null == keyValues) ? null : keyValues[0]) + " : " + loadEx.Message);
      }
      return success;
    }

    public virtual bool Exists<T>(System.Object key) where T : IPersistData
    {
      return this.Exists<T>(new System.Object[] {key});
    }

    public virtual bool Exists<T>(System.Object[] keyValues) where T : IPersistData
    {
      return Connection.EntityExists<T>(keyValues);
    }

    #region Updates

    public virtual bool Update<T>(T updateMe) where T : IPersistData
    {
      bool success = false;

      try
      {
          // UpdateEntity runs only when validation passes and the object is dirty. A clean object
          // returns true without touching the database.
          if (updateMe.ValidateForUpdate(Connection))
          {
            if (!updateMe.Dirty)
            {
              success = true; // nothing to do, so nothing done.
            }
            else
            {
              // Only a row count of exactly 1 counts as success. With 0 or 2, false is returned
              // and Dirty stays true.
              if (Connection.UpdateEntity(updateMe) == 1)
              {
                success = true;
                updateMe.Dirty = false;
              }
            }
        }
      }
      catch (Exception updateEx)
      {
        System.Console.WriteLine("[E]Unable to load persist data : " + updateEx.Message);
      }
      return success;
    }

    public virtual bool Update<T>(System.Object updateMe)
    {
      // The cast happens before the call, outside any try. An argument that is not IPersistData
      // throws InvalidCastException to the caller instead of returning false.
      return this.Update<IPersistData>((IPersistData)updateMe);
    }

    #endregion

    #region Deletes

    public virtual bool Delete<T>(T dataObject) where T : IPersistData
    {
      bool success = false;

      // Ask the objcet if it is OK to delete. 
      if (dataObject.ValidateForDelete(Connection))
      {
        try
        {
          Connection.DeleteEntity(dataObject);
          // Success means only that DeleteEntity did not throw; no row count is checked.
          success = true;
        }
        catch (Exception deleteEx)
        {
          System.Console.WriteLine("There was an error deleting a record : " + deleteEx.Message);
        }
      }

      return success;
    }

    #endregion

    #region Inserts

    public virtual bool Insert<T>(T dataObject) where T : IPersistData
    {
      bool successfulInsert = false;

      // We could be using an internal connection
      EnsureConnectionExists();

      // Ask the objcet if it is OK to Insert. 
      if (dataObject.ValidateForInsert(Connection))
      {
        try
        {
          Connection.InsertEntity(dataObject);
          
          successfulInsert = true;
          // Clearing both flags means a following Update is a no-op until a setter changes a value
          // again.
          dataObject.Dirty = false;
          dataObject.KeyValueChanged = false;
        }
        catch (Exception insertEx)
        {
          System.Console.WriteLine("[E]Insert failed : " + insertEx.Message);
        }
      }

      return successfulInsert;
    }

    #endregion

    #region Loaders

    public virtual System.Collections.Generic.List<T> LoadByFilter<T>(string filterName, System.Object filterParam)
    {
      return this.LoadByFilter<T>(filterName, new System.Object[] {filterParam});
    }

    public virtual System.Collections.Generic.List<T> LoadByFilter<T>(string filterName, System.Object[] filterParams)
    {
      System.Collections.Generic.List<T> loadAllList = Connection.GetEntities<T>(filterName, filterParams);

      return loadAllList;
    }

    public virtual System.Collections.Generic.List<T> LoadAll<T>()
    {
      System.Collections.Generic.List<T> loadAllList = Connection.GetEntities<T>();
      return loadAllList;
    }

    #endregion

    #region ExecuteSPROCS
    public virtual System.Collections.Generic.List<R> ExecuteStoredProcSelect<R, I>(I input)
    {
      return Connection.ExecuteStoredProcSelect<R, I>(input);
    }

    public virtual R ExecuteStoredProc<R, I>(I input)
    {
      return Connection.ExecuteStoredProc<R, I>(input);
    }
    #endregion

    protected virtual void Dispose(bool disposing)
    {
      // The disposedValue guard makes a second Dispose call do nothing.
      if (!disposedValue)
      {
        if (disposing)
        {
          CleanUpInternalConnection();
        }

        disposedValue = true;
      }
    }

    private void CleanUpInternalConnection()
    {
      // Only an owned connection is disposed, but the reference is cleared either way. After
      // Dispose the DAO holds no connection at all.
      if (UsingInternalConnection && null != Connection)
      {
        Connection.Dispose();
      }

      UsingInternalConnection = false;
      Connection = null;
    }

    public void Dispose()
    {
      Dispose(true);
    }

    #region IDisposable Support
    private bool disposedValue; // To detect redundant calls
    #endregion
  }
}

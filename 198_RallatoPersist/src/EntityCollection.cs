using System;
using System.Collections;
using System.Data;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using System.Collections.Generic;
using System.Linq;

namespace Rallato.Persist
{
  /// <summary>
  /// A list of entities built from readers, from lists or through the static loaders. The loaders
  /// never return null.
  /// </summary>
  public class EntityCollection<T> : System.Collections.Generic.List<T>
  {
    #region Constructors
    #region EntityCollection Constructor (private, used by all query methods internally) 
    /// <summary>
    /// This constructs a collection of entities from the provided data reader. This method is almost always called internally
    /// by the factory methods that load the collection. Each row read from the reader is built into an entity by the builder.
    /// </summary>
    /// <param name="builder">The dynamic builder used to build the entities from the reader rows.</param>
    /// <param name="reader">A data reader that is read from start to end. Passing a null in this parameter
    /// creates an empty collection; this is legitimate usage.
    /// </param>
    #endregion
    internal EntityCollection(Rallato.Persist.Core.DynamicBuilder<T> builder, IDataReader reader)
    {      
      // A null reader gives an empty collection. EmptyCollection and the other helpers rely on
      // this.
      if (null != reader)
      {
        {
          // The reader is read to its end but not closed here; the caller owns it.
          while (reader.Read())
          {
            this.Add(builder.Build(reader));
          }
        }
      }
    }

    internal EntityCollection(System.Collections.Generic.List<T> addItems)
    {
      // A null list here would throw in AddRange, so the loaders depend on GetEntities returning a
      // list.
      this.AddRange(addItems);
    }
    #endregion

    #region Static Properties and methods
    /// <summary>
    /// Returns an empty collection of the current type.
    /// </summary>
    /// <returns>And EntityCollection object</returns>
    public static EntityCollection<T> EmptyCollection()
    {
      return new EntityCollection<T>(null, null);
    }

    /// <summary>
    /// Returns a Collection of type T pupulated with the records passed in.
    /// </summary>
    /// <param name="initalValues">The records to add; null gives an empty collection.</param>
    /// <returns>The populated collection</returns>
    public static EntityCollection<T> PopulatedCollection(IEnumerable<T> initalValues)
    {
      EntityCollection <T> populatedCollection = new EntityCollection<T>(null, null);
      if (null != initalValues)
      {
        populatedCollection.AddRange(initalValues);
      }
      return populatedCollection;
    }
    #region Static methods for loading
    /// <summary>
    /// Loads the current table using the default connection created by PERSIST.DLL
    /// All records in the table will be returned.
    /// </summary>
    /// <returns>A collection of objects populated with all the records in the table</returns>
    public static EntityCollection<T> LoadAll()
    {
      return EntityCollection<T>.LoadAll(null);
    }

    /// <summary>
    /// Loads the current table using the connection supplied
    /// All records in the table will be returned.
    /// </summary>
    /// <returns>A collection of objects populated with all the records in the table</returns>
    public static EntityCollection<T> LoadAll(IConnection con)
    {
      // With no connection, a new one is opened and the using block disposes it after the list is
      // built.
      if (null == con)
      {
        using (Connection internalConnection = Manager.GetNewConnection())
        {
          return new EntityCollection<T>(internalConnection.GetEntities<T>());
        }
      }

      return new EntityCollection<T>(con.GetEntities<T>());
    }

    /// <summary>
    /// Loads a collection of entities based on an SQL statement
    /// please be careful in fomulating the SQL, the table member of this object is not
    /// touched by this statement.
    /// </summary>
    /// <param name="commandText">An sql statement selecting from the table being loaded</param>
    /// <returns>An entity collection object - that can be empty or populated; but never null</returns>
    public static EntityCollection<T> LoadBySqlStatement(IConnection con, string commandText)
    {
      // A connection is created only when none is passed in, and only that one is disposed. A
      // supplied connection is left open for the caller's transaction.
      IConnection workingConnection = con;
      if (null == con)
      {
        Manager staticManager = new Manager();
        workingConnection = staticManager.CreateConnection();
      }

      EntityCollection<T> reValue = new EntityCollection<T>(workingConnection.ExecuteSQLQuerySelect<T>(commandText));

      // This disposal is skipped if the query throws; the overload with parameters uses finally
      // instead.
      if (null == con)
      {
        workingConnection.Dispose();
      }

      return reValue;
    }

    /// <summary>
    /// Loads a collection of entities based on an SQL statement
    /// please be careful in fomulating the SQL, the table member of this object is not
    /// touched by this statement.
    /// </summary>
    /// <param name="commandText">An sql statement selecting from the table being loaded</param>
    /// <returns>An entity collection object - that can be empty or populated; but never null</returns>
    public static EntityCollection<T> LoadBySqlStatement(IConnection con, string commandText, object[] paramList)
    {
      IConnection workingConnection = con;
      if (null == con)
      {
        Manager staticManager = new Manager();
        workingConnection = staticManager.CreateConnection();
      }

      try
      {
        int paramCnt = 0;
        // Parameters are named by position as "0", "1", "2" and so on, in the order of paramList,
        // so the SQL must consume them in that order. A null paramList throws inside the try
        // block, and the created connection is still disposed.
        SPParamTuple[] theSQLParams = paramList.Select(p => new SPParamTuple((paramCnt++).ToString(), p)).ToArray();

        EntityCollection<T> reValue = new EntityCollection<T>(workingConnection.ExecuteSQLQuerySelect<T>(commandText, theSQLParams));
        return reValue;
      }
      finally
      {
        if (null == con)
        {
          workingConnection.Dispose();
        }
      }
    }
    /// <summary>
    /// Loads records using the SQL filter defined in the mex. The filter name is used to look up the select and where clause in the
    /// base table entity that is the data base.
    /// </summary>
    /// <param name="filterName">The MEX filter name</param>
    /// <param name="filterParam">The record filtering parameter [only one parameter can be passed in for this method]</param>
    /// <returns>A collection of objects populated with all the records in the filter. If none fulfill the filter return an empty list.</returns>
    public static EntityCollection<T> LoadByFilter(string filterName, object filterParam)
    {
      // Always uses a new connection from a Manager instance and disposes it afterwards.
      Manager staticManager = new Manager();
      Connection workingConnection = staticManager.CreateConnection();
      EntityCollection<T> reValue = new EntityCollection<T>(workingConnection.GetEntities<T>(filterName, filterParam));
      workingConnection.Dispose();
      return reValue;
    }

    public static EntityCollection<T> LoadByFilter(IConnection con, string filterName, object filterParam)
    {
      // A caller's connection is never disposed here; only the one taken from Manager is.
      IConnection workingConnection = con != null ? con : Manager.GetNewConnection();
      EntityCollection<T> reValue = new EntityCollection<T>(workingConnection.GetEntities<T>(filterName, filterParam));

      if (null == con)
      {
        workingConnection.Dispose();
      }
      return reValue;
    }

    /// <summary>
    /// Loads records using the SQL filter defined in the mex. The filter name is used to look up the select and where clause in the
    /// base table entity that is the data base.
    /// </summary>
    /// <param name="filterName">The MEX filter name</param>
    /// <param name="filterParams">One or more filter parameters set in an object array</param>
    /// <returns>A collection of objects populated with all the records in the filter. If none fulfill the filter return an empty list.</returns>
    public static EntityCollection<T> LoadByFilter(string filterName, params object[] filterParams)
    {
      Manager staticManager = new Manager();
      Connection workingConnection = staticManager.CreateConnection();
      EntityCollection<T> reValue = new EntityCollection<T>(workingConnection.GetEntities<T>(filterName, filterParams));
      workingConnection.Dispose();
      return reValue;
    }

    public static EntityCollection<T> LoadByFilter(IConnection con, string filterName, params object[] filterParams)
    {
      IConnection workingConnection = con != null ? con : Manager.GetNewConnection();
      EntityCollection<T> reValue = new EntityCollection<T>(workingConnection.GetEntities<T>(filterName, filterParams));

      if (null == con)
      {
        workingConnection.Dispose();
      }
      return reValue;
    }
    #endregion
    #endregion

    #region Public API
    /// <summary>
    /// Support Delegate for the Filter method below
    /// </summary>
    /// <param name="o">The entity to test</param>
    /// <returns>True if the entity passes the filter</returns>
    public delegate bool FilterEntity(T o);

    /// <summary>
    /// This method provides an independent way of processing an existing collection and providing a method to filter the
    /// collection; use generically rather one heck of a lot of sql statements vs MEX filters.
    /// </summary>
    /// <param name="filterDelegate">A method that compiles with FilterEntity interface that is called with each item in the current collection</param>
    /// <returns>An EntityCollection of the current type that has the objects removed from it that the delegate determined did not pass the filer.</returns>
    public EntityCollection<T> Filter(FilterEntity filterDelegate)
    {
      // Returns a new collection and leaves this one unchanged. The items themselves are shared,
      // not copied.
      EntityCollection<T> returnValue = new EntityCollection<T>(null, null);
      if (this.Count > 0)
      {
        foreach (T o in this)
        {
          if (filterDelegate(o))
          {
            returnValue.Add(o);
          }
        }
      }
      return returnValue;
    }
    #endregion
  }

  /// <summary>
  /// Carries a cancel request down to a loader and message text back up to the caller.
  /// </summary>
  public class ThreadLoadInfo
  {
    public bool CancelLoad { get; set; }
    
    /// <summary>
    /// This is set by the loader method to return info up to the caller.. useful for error messages.
    /// </summary>
    public string InfoText { get; set; }
  }

}

using System;
using System.Collections.Generic;

namespace Rallato.Persist.Common
{
    /// <summary>
    /// Disposable, so a using block releases the connection even when an operation throws.
    /// </summary>
    public interface IConnection : IDisposable
    {
        #region Methods

        void Open();

        /// <summary>
        /// Passing true opens the connection and starts a transaction in one call.
        /// </summary>
        void Open(bool readOnly);

        void Close();

        bool IsConnectionOpen();

        void BeginTransaction();

        void Commit();

        void Rollback();

        bool IsTransactionOpened();

        void UpdateEntityIdentity(object entity);

        void UpdateStalenessFlag(IPersistData dataObject);

        /// <summary>
        /// Generic constraint needs a parameterless constructor so results can be materialised into
        /// new instances.
        /// </summary>
        T GetEntity<T>(object key) where T : IPersistData, new();

        /// <summary>
        /// Key values go in the same order as the type's key columns.
        /// </summary>
        T GetEntity<T>(params object[] keyValues) where T : IPersistData, new();

		/// <summary>
		/// Executes a store procedure by name and parms and return int of rowcount or operation success code
		/// </summary>
		int ExecuteStoredProc(string storedProcName, params SPParamTuple[] paramaters);

        object ExecuteSQLScalarQuery(string sqlStatement, params SPParamTuple[] paramaters);
        object ExecuteSQLScalarQuery(string SQLStatement);

        List<T> GetEntities<T>();
        
        List<T> GetEntities<T>(string procedureName);

        List<T> GetEntities<T>(string procedureName, object argument);

        List<T> GetEntities<T>(string procedureName, params object[] arguments);

		/// <summary>
		/// Executes a store procedure by name and parms
		/// </summary>
		/// <typeparam name="T">Entity Type to translate Select results into</typeparam>
		/// <param name="storedProcName">the stored procedure name to execute</param>
		/// <param name="paramaters">the coresponding parameters required by the stored procedure</param>
		List<T> ExecuteStoredProcSelect<T>(string storedProcName, params SPParamTuple[] paramaters);

		/// <summary>
		/// Executes a SQL query - make sure to only use this for selects
		/// </summary>
		List<T> ExecuteSQLQuerySelect<T>(string SQLStatement);

		/// <summary>
		/// Executes a SQL query - make sure to only use this for selects
		/// </summary>
		List<T> ExecuteSQLQuerySelect<T>(string SQLStatement, params SPParamTuple[] paramaters);


		/// <summary>
		/// Executes a SQL query - make sure to only use this for selects, for instances where you dont know the TYpe 
		/// of the object you need returned.
		/// </summary>
		List<object> ExecuteSQLQuerySelect(string sqlStatement, params SPParamTuple[] parameters);

		/// <summary>
		/// Executes a stored procedure mapping input attributes and output to DTO objects
		/// </summary>
		List<R> ExecuteStoredProcSelect<R, I>(I input);

		/// <summary>
		/// Maps the input object's stored-procedure parameters and returns one result object of
		/// type R.
		/// </summary>
		R ExecuteStoredProc<R, I>(I input);

		void InsertEntity(object entity);

        int UpdateEntity(object entity);

        void DeleteEntity(object entity);

        /// <summary>
        /// Keys are passed in key-column order, as for GetEntity.
        /// </summary>
        bool EntityExists<T>(object[] keyValues) where T : IPersistData;

		int ExecuteSQLNonQuery(string SQLStatement, params SPParamTuple[] paramaters);

		DateTime GetServerTime();

		/// <summary>
		/// Returns whether the audit line was written.
		/// </summary>
		bool WriteAuditLog(int auditType, string line1, string line2, bool boldLine2);


		#endregion
	}
}

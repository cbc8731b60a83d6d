/*
 * Declares the command builders the persistence layer uses for each database operation: selects,
 * filters, existence checks and deletes work from a System.Type, while inserts and updates work
 * from an object instance, and most builders take an IDataManager. Other members build commands
 * from raw text, stored procedures or an ad hoc filter attribute, add SPParamTuple parameters to
 * an existing command, and write an identity back into an entity through a given connection.
 */
using System.Data;

namespace Rallato.Persist.Common
{
    // Classes with this interface generate the command object used for database access.
    public interface ICommandGenerator
    {
        #region Methods

        IDbCommand GenerateSelect(System.Type t, IDataManager manager);

        IDbCommand GenerateFilterSelect(System.Type t, string procedureName, IDataManager manager);

        IDbCommand GenerateKeySelect(System.Type t, IDataManager manager);

        IDbCommand GenerateExistStatement(System.Type t, IDataManager manager);

        IDbCommand GenerateTimeStampKeySelect(System.Type t, IDataManager manager);

        IDbCommand GenerateDelete(System.Type t, IDataManager manager);

        IDbCommand GenerateInsert(object o, IDataManager manager);

        IDbCommand GenerateUpdate(object o, IDataManager manager);

        bool UpdateEntityIdentity(object entity, IDbConnection con);

        IDbCommand CreateLiteralSQLCmd(CommandType commandType, string commandText,
            IDataManager manager, SPParamTuple[] paramaters);

        void PopulateCustomParamaters(IDbCommand returnCommand, SPParamTuple[] paramaters);

        IDbCommand GenerateAdHockFilterSelect(System.Type t, AdHocFilterAttribute adHocFilter, IDataManager manager);

        IDbCommand GenerateStoredProcedureCommand(System.Type t, IDataManager manager);

        #endregion
    }
}

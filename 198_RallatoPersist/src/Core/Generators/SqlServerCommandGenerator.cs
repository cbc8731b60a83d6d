/*
 * Adapts the shared command generator to SQL Server. It wraps table names in brackets and, after
 * an insert, copies the session's last identity value into the entity's auto-number key property.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using Rallato.Persist.Core.Generators.Base;
using Rallato.Persist.Common;

namespace  Rallato.Persist.Core.Generators
{
    /// <summary>
    /// SqlServerCommandGenerator generates SQL statements for a SQL Server Database
    /// </summary>
    public class SqlServerCommandGenerator : CommandGeneratorBase, ICommandGenerator
    {
        internal SqlServerCommandGenerator()
        {
        }
        protected override string GetTableName(Type t)
        {
            // The surrounding spaces let the result sit directly between SQL keywords, and the
            // brackets allow names that contain spaces or reserved words.
            return " [" + EntityFactory.GetTableName(t) + "] ";
        }

        public override bool UpdateEntityIdentity(object entity, IDbConnection con)
        {
            Type t = entity.GetType();

            // look through the primary table columns
            foreach (MemberInfo mi in EntityFactory.GetPrimaryTableColumns(t))
            {
                // is the column an auto number?
                if (mi.IsDefined(typeof(AutoNumberAttribute), true))
                {
                    // The query runs on the caller's connection because @@IDENTITY belongs to the
                    // session that performed the insert. Only the first auto-number column found
                    // is set.
                    IDbCommand cmd = con.CreateCommand();
                    cmd.CommandText = "SELECT @@IDENTITY";
                    object identity = cmd.ExecuteScalar();
                    // A null or DBNull result, for example when nothing has been inserted yet in
                    // this session, becomes -1. Any other value goes through Convert.ToInt32.
                    int i = (identity == null || identity is DBNull) ? -1 : Convert.ToInt32(identity);
                    t.GetProperty(mi.Name).SetValue(entity, i, null);
                    // Clearing the change-tracking flags keeps the newly keyed entity from being
                    // treated as modified.
                    if (entity is PersistData)
                    {
                        (entity as PersistData).Dirty = false;
                        (entity as PersistData).KeyValueChanged = false;
                    }

                    return true;
                }
            }
            // False means the type has no auto-number column, so no query was run.
            return false;
        }
    }
}

/*
 * Adapts the shared command generator to a database reached through the Veltalin client. It uses
 * positional ? markers instead of named parameters and reads a new identity through Last_ident().
 * It also builds a SELECT that left-joins the primary table, aliased p in column references, to
 * one foreign table aliased f. The join condition pairs each foreign column's key names with
 * entity members whose ForeignKeyAttribute names the same foreign column, and it emits each pair
 * only once.
 */
using System;
using System.Data;
using System.Collections;
using System.Reflection;
using Rallato.Persist.Core.Generators.Base;
using Rallato.Persist.Common;

namespace  Rallato.Persist.Core.Generators
{
    /// <summary>
    /// VeltaLinCommandGenerator generates SQL statements for a c-tree Database
    /// </summary>
    public class VeltaLinCommandGenerator : CommandGeneratorBase, ICommandGenerator
    {
        internal VeltaLinCommandGenerator()
        {
        }
        protected override string GetParameterName(MemberInfo memberInfo)
        {
            // Every parameter placeholder is the same positional marker, so values must be bound
            // in the same order as the columns in the generated SQL.
            return " ? ";
        }
        protected override string GetConstantParameterName(string ColumnName)
        {
            return " ? ";
        }
        public override bool UpdateEntityIdentity(object entity, IDbConnection con)
        {
            Type t = entity.GetType();

            foreach (MemberInfo mi in EntityFactory.GetPrimaryTableColumns(t))
            {
                if (mi.IsDefined(typeof(AutoNumberAttribute), true))
                {
                    IDbCommand cmd = con.CreateCommand();
                    cmd.CommandText = "SELECT Last_ident()";
                    object returnValue = cmd.ExecuteScalar();
                    // The identity may come back as a decimal. It is narrowed to Int64 and then
                    // cast to int, so in the default unchecked context a value above Int32 range
                    // wraps instead of throwing.
                    if (returnValue is decimal)
                    {
                        returnValue = (int)decimal.ToInt64((decimal)returnValue);
                    }
                    // Any other result type, including null or DBNull, leaves the entity
                    // untouched. The break then skips the remaining columns and the method returns
                    // false.
                    if (returnValue is int)
                    {
                        t.GetProperty(mi.Name).SetValue(entity, (int)returnValue, null);
                        if (entity is PersistData)
                        {
                            (entity as PersistData).Dirty = false;
                            (entity as PersistData).KeyValueChanged = false;
                        }
                        return true;
                    }
                    break;
                }
            }

            return false;
        }
        internal override string GenerateOuterJoinSelect(Type t, EntityInfoStruct eis)
        {
            ArrayList fKeysSet = new ArrayList();
            string SQL = "SELECT ";
            // Columns are listed in this order: primary-table columns, then primary keys, then
            // foreign columns. Each group is qualified by its alias, and a separator follows a
            // group only when that group is non-empty.
            string SQL2 = GetColumnNames(eis._primaryTableColumns, "p");
            if (eis._primaryTableColumns.Count > 0)
            {
                SQL2 += ", ";
            }
            SQL2 += GetColumnNames(eis._primaryKeys, "p");
            if (eis._primaryKeys.Count > 0)
            {
                SQL2 += ", ";
            }
            SQL2 += GetColumnNames(eis._foreignTableColumns, "f");
            SQL += SQL2;
            SQL += " FROM " +
                GetTableName(t) + " LEFT JOIN " +
                eis._foreignTableName + " f ON ";
            // fKeyCount decides when an AND is needed. fKeysSet records foreign key names already
            // joined, so two foreign columns sharing a key produce the condition only once.
            int fKeyCount = 0;
            foreach (ColumnTuple columnTuple in eis._foreignTableColumns)
            {
                // Each foreign column member must carry a ForeignColumnAttribute, and the first
                // one found supplies the key column names.
                ForeignColumnAttribute foreignColumnAttribute = ((ForeignColumnAttribute[])columnTuple.MemberInfo.GetCustomAttributes(typeof(ForeignColumnAttribute), true))[0];
                foreach (string fKeyName in foreignColumnAttribute.ForeignKeyColumnNames)
                {
                    foreach (ColumnTuple fCTuple in eis._foriegnKeys)
                    {
                        string propKeyName =
                            ((ForeignKeyAttribute[])fCTuple.MemberInfo.GetCustomAttributes(typeof(ForeignKeyAttribute), true))[0].ForeignColumnName;

                        // The comparison ignores case, so a key name custid matches a
                        // ForeignColumnName of CustID.
                        if (string.Compare(propKeyName, fKeyName, true) == 0)
                        {
                            // don't process a column name once we've already processed it
                            if (fKeysSet.Contains(propKeyName))
                            {
                                // This stops the search for the current key name and moves on to
                                // the next name.
                                break;
                            }
                            ColumnMappingAttribute colMapAttribute = ((ColumnMappingAttribute[])fCTuple.MemberInfo.GetCustomAttributes(typeof(ColumnMappingAttribute), true))[0];
                            if (fKeyCount++ > 0)
                            {
                                SQL += " AND ";
                            }
                            // For example, a member mapped to column CustomerId with key name
                            // CUST_ID adds ( p.CustomerId = f.CUST_ID ).
                            SQL += "( p." + colMapAttribute.Name + " = f." + fKeyName + " ) ";
                            fKeysSet.Add(propKeyName);
                            break;
                        }
                    }
                }
            }
            return SQL;
        }
    }
}

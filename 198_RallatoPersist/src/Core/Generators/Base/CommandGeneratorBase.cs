/*
 * Builds ADO.NET commands from entity metadata and class attributes: row selects (plain, named
 * filter, ad hoc filter, by primary key, timestamp keys only), an existence count, insert, update,
 * delete, a stored procedure call and pass-through literal SQL. Each public generator gets an
 * empty command from the manager's provider, composes SQL text from EntityFactory metadata and
 * adds one input parameter per referenced member. Every where clause except the update's goes
 * through GenerateWhereClause, which ANDs in class-level constant column conditions written as SQL
 * literals. The joined select and the identity update throw here, so a derived generator must
 * override them before entities with foreign columns or identity updates are used.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using Rallato.Persist.Common;

namespace Rallato.Persist.Core.Generators.Base
{
    /// <summary>
    /// The constructor is internal, so instances and subclasses can only be created inside this
    /// assembly.
    /// </summary>
    public class CommandGeneratorBase
    {
        internal CommandGeneratorBase()
        {
        }

        /// <summary>
        /// No parameters are added; passing an empty clause means the WHERE holds only constant
        /// column conditions, and disappears entirely when the type has none.
        /// </summary>
        public virtual IDbCommand GenerateSelect(Type t, IDataManager manager)
        {
            IDbCommand cmd = manager.Provider.CreateCommandObject();

            string commandText = GenerateSelectBaseStatement(t);

            // apply constant parameter where clause
            commandText += GenerateWhereClause(t, null, "");
            cmd.CommandText = commandText;
            cmd.CommandType = CommandType.Text;
            return cmd;
        }

        /// <summary>
        /// Uses the first DefineFilterAttribute on t whose Name equals procedureName; attributes
        /// are read without inheritance, so filters declared on base classes are not found. If none
        /// matches, the result equals GenerateSelect.
        /// </summary>
        public virtual IDbCommand GenerateFilterSelect(Type t, string procedureName, IDataManager manager)
        {
            IDbCommand cmd = manager.Provider.CreateCommandObject();

            string commandText = GenerateSelectBaseStatement(t);
            string whereClause = string.Empty;

            // Loop Through all Custom Filter defined for the class 
            foreach (DefineFilterAttribute filter in t.GetCustomAttributes(typeof(DefineFilterAttribute), false))
            {
                // Look for one that matches our filter name 
                if (filter.Name == procedureName)
                {
                    // save the where clause
                    whereClause = filter.Filter;

                    // Create our parameters 
                    foreach (string paramName in filter.ParameterNames)
                    {
                        // Filter parameters are typed as strings and get no value here, so the
                        // caller must fill them; their names must match the placeholders in the
                        // filter text exactly.
                        IDataParameter parm = cmd.CreateParameter();
                        parm.DbType = DbType.String;
                        parm.ParameterName = paramName;

                        cmd.Parameters.Add(parm);
                    }
                    // Stops at the first match, so a later filter with the same name is ignored.
                    break;
                }
            }

            // apply custom filter
            commandText += GenerateWhereClause(t, null, whereClause);
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = commandText;

            return cmd;
        }

        /// <summary>
        /// Same as GenerateFilterSelect except that the filter text and parameter names come from
        /// the passed attribute instead of a lookup by name.
        /// </summary>
        public virtual IDbCommand GenerateAdHockFilterSelect(Type t, AdHocFilterAttribute adHocFilter, IDataManager manager)
        {
            IDbCommand cmd = manager.Provider.CreateCommandObject();

            string commandText = GenerateSelectBaseStatement(t);

            // save the where clause
            string whereClause = adHocFilter.Filter;

            // Create our parameters 
            foreach (string paramName in adHocFilter.ParameterNames)
            {
                IDataParameter parm = cmd.CreateParameter();
                parm.DbType = DbType.String;
                parm.ParameterName = paramName;

                cmd.Parameters.Add(parm);
            }
            // apply custom filter
            commandText += GenerateWhereClause(t, null, whereClause);
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = commandText;

            return cmd;
        }

        /// <summary>
        /// Selects only the row's timestamp key columns, for the row addressed by its primary keys.
        /// Example: timestamp keys RowVer and Stamp give "SELECT RowVer, Stamp FROM table "
        /// followed by the key where clause.
        /// </summary>
        public virtual IDbCommand GenerateTimeStampKeySelect(Type t, IDataManager manager)
        {
            IDbCommand cmd = manager.Provider.CreateCommandObject();
            String timeStampKeysCols = String.Empty;

            EntityInfoStruct eis = EntityFactory.GenerateInfoStruct(t);

            // Joins the column names with ", "; an empty string doubles as the "first column"
            // test.
            foreach (ColumnTuple ct in eis._timestampKeys)
            {
                if (timeStampKeysCols == String.Empty)
                {
                    timeStampKeysCols = timeStampKeysCols + ct.ColumnName;
                }
                else
                {
                    timeStampKeysCols = timeStampKeysCols + ", " + ct.ColumnName;
                }
            }

            // if no timestamp keys defined, default to the builtin sql timestamp key.
            if (timeStampKeysCols == String.Empty)
            {
                // With no declared timestamp keys, this fixed column name is selected instead.
                timeStampKeysCols = "AutoModifiedTimeStamp";
            }

            string commandText = String.Format("SELECT {0} FROM {1} ", timeStampKeysCols, GetTableName(t));

            // The helper also adds one parameter per primary key to cmd, so cmd must be passed in
            // before its text is set.
            commandText += GenerateKeySelectWhereClause(t, cmd, eis);

            cmd.CommandText = commandText;
            cmd.CommandType = CommandType.Text;
            return cmd;
        }

        public virtual IDbCommand GenerateKeySelect(Type t, IDataManager manager)
        {
            IDbCommand cmd = manager.Provider.CreateCommandObject();

            String commandText = GenerateSelectBaseStatement(t);

            EntityInfoStruct eis = EntityFactory.GenerateInfoStruct(t);

            // Key parameters are added to cmd as a side effect of building this clause.
            string whereClause = GenerateKeySelectWhereClause(t, cmd, eis);
            commandText += whereClause;

            cmd.CommandText = commandText;
            cmd.CommandType = CommandType.Text;
            return cmd;
        }

        private string GenerateKeySelectWhereClause(Type t, IDbCommand returnCommand, EntityInfoStruct eis)
        {
            int whereClauseCounter = 0;
            string whereClause = string.Empty;

            foreach (ColumnTuple ct in eis._primaryKeys)
            {
                // Post-increment: the first key sees 0, so " AND " goes only between keys.
                if (whereClauseCounter++ > 0) whereClause += " AND ";
                if (eis._foreignTableColumns.Count == 0)
                {
                    whereClause += "(" + ct.ColumnName + " = " + GetParameterName(ct.MemberInfo) + " ) ";
                }
                else
                {
                    whereClause += "( p." + ct.ColumnName + " = " + GetParameterName(ct.MemberInfo) + " ) ";
                }

                returnCommand.Parameters.Add(CreateParameter(returnCommand, ct.MemberInfo));
            }

            if (eis._foreignTableColumns.Count == 0)
            {
                whereClause = GenerateWhereClause(t, null, whereClause);
            }
            else
            {
                whereClause = GenerateWhereClause(t, "p", whereClause);
            }
            return whereClause;
        }

        /// <summary>
        /// Deletes by primary key from eis._primaryTableName with unqualified column names. With
        /// neither keys nor constant columns, GenerateWhereClause returns an empty string and the
        /// text is just "DELETE FROM" plus the table name.
        /// </summary>
        public virtual IDbCommand GenerateDelete(Type t, IDataManager manager)
        {
            IDbCommand cmd = manager.Provider.CreateCommandObject();

            EntityInfoStruct eis = EntityFactory.GenerateInfoStruct(t);
            String primaryKeys = String.Empty;

            foreach (ColumnTuple ct in eis._primaryKeys)
            {
                if (primaryKeys != "")
                {
                    primaryKeys += " AND ";
                }

                primaryKeys += ct.ColumnName + " = " + GetParameterName(ct.MemberInfo) + " ";

                cmd.Parameters.Add(CreateParameter(cmd, ct.MemberInfo));
            }
            string commandText = "DELETE FROM " + eis._primaryTableName + GenerateWhereClause(t, null, primaryKeys);
            cmd.CommandText = commandText;
            cmd.CommandType = CommandType.Text;
            return cmd;
        }

        /// <summary>
        /// The command type and text are used unchanged; only the parameters are built, from the
        /// tuple array.
        /// </summary>
        public virtual IDbCommand CreateLiteralSQLCmd(CommandType commandType, String commandText, IDataManager manager,
            SPParamTuple[] paramaters)
        {
            IDbCommand cmd = manager.Provider.CreateCommandObject();

            cmd.CommandType = commandType;
            cmd.CommandText = commandText;

            PopulateCustomParamaters(cmd, paramaters);
            return cmd;
        }

        /// <summary>
        /// A null array adds nothing. Each tuple's name and direction are copied, and its value
        /// goes through EntityFactory.ByteAsShort before it is assigned.
        /// </summary>
        public virtual void PopulateCustomParamaters(IDbCommand returnCommand, SPParamTuple[] paramaters)
        {
            if (paramaters != null)
            {
                foreach (SPParamTuple parm in paramaters)
                {
                    IDataParameter param = returnCommand.CreateParameter();
                    param.ParameterName = parm.Name;
                    param.Direction = parm.Direction;
                    // When parm.Value is non-null, its runtime type picks the DbType.
                    if (parm.Value != null)
                        param.DbType = ConvertSystemTypeToDbType(parm.Value.GetType()); ;
                    param.Value = EntityFactory.ByteAsShort(parm.Value);
                    returnCommand.Parameters.Add(param);
                }
            }
        }

        /// <summary>
        /// Inserts the object's primary-table columns. Types with foreign table columns are
        /// rejected before any SQL is built, and parameters are added in the same order as their
        /// placeholders in the VALUES list.
        /// </summary>
        public virtual IDbCommand GenerateInsert(object o, IDataManager manager)
        {
            var t = o.GetType();
            IDbCommand cmd = manager.Provider.CreateCommandObject();

            String columns = String.Empty;
            String values = String.Empty;

            EntityInfoStruct eis = EntityFactory.GenerateInfoStruct(t);

            if (eis._foreignTableColumns.Count != 0)
            {
                throw new NotSupportedException("Inserts on joined tables is not supported in the persist framework");
            }

            // insert into all columns defined in the object
            foreach (MemberInfo fi in EntityFactory.GetPrimaryTableColumns(t))
            {
                // auto set insert timestamp
                if (fi.Name == "SetAutoModifiedTime")
                {
                    continue;
                }

                // bypass timestamp key, as it is auto sql generated
                Boolean TSKey = false;
                // Timestamp keys are matched to the member by name with a linear scan.
                foreach (ColumnTuple ct in eis._timestampKeys)
                {
                    if (fi.Name == ct.MemberInfo.Name)
                    {
                        TSKey = true;
                        break;
                    }
                }
                if (TSKey == true)
                {
                    continue;
                }

                // check to see if this field contains a null value
                // if it does, we skip the insert for sql server to insert its default value
                if (IsFieldDbNull(o, (PropertyInfo)fi))
                {
                    // Only a DateTime property equal to DateTime.MinValue counts as null here (see
                    // IsFieldDbNull); every other value keeps its column.
                    continue;
                }

                // auto numbers dont get inserted 
                if (fi.IsDefined(typeof(AutoNumberAttribute), true))
                {
                    continue;
                }

                // fields to convert 
                if (fi.IsDefined(typeof(CovertColumnToTypeAttribute), true))
                {
                    continue;
                }

                // values get added to the command
                if (values != "") values += ", ";
                // GetParameterName pads the name with spaces, e.g. " @Name ".
                values += GetParameterName(fi);

                // columns get added to the columns to insert into
                if (columns != "") columns += ", ";
                columns += EntityFactory.GetColumnName(fi, false);

                // CreateParameter sets name, direction and type but no value.
                cmd.Parameters.Add(CreateParameter(cmd, fi));
            }

            // see if there are any constants to auto insert 
            AddConstantColumnsToInsert(t, ref values, ref columns);

            // Example: members Name and Code plus a constant column Kind give "INSERT INTO T
            // (Name, Code, Kind) VALUES ( @Name , @Code , @Kind )", spacing aside.
            string commandText = "INSERT INTO " + EntityFactory.GetTableName(t) + " (" + columns + ") VALUES (" + values + ")";
            cmd.CommandText = commandText;
            cmd.CommandType = CommandType.Text;

            return cmd;
        }

        protected virtual string GenerateWhereClause(Type t, string tableAlias, string alreadlyGeneratedClause)
        {
            string constantClause = string.Empty;
            string whereClause = string.Empty;

            // where clause generation from constant columns 
            if (t.IsDefined(typeof(ConstantColumnParameterAttribute), true))
            {
                var constantColAttributes = (ConstantColumnParameterAttribute[])(t.GetCustomAttributes(typeof(ConstantColumnParameterAttribute), true));
                foreach (ConstantColumnParameterAttribute constantColuMnAtt in constantColAttributes)
                {
                    if (constantClause.Length != 0)
                    {
                        constantClause += " AND ";
                    }

                    // The alias prefix is used only when it is non-empty; constants marked
                    // ConstantFromForiegnJoin are never prefixed.
                    if (tableAlias != null && tableAlias.Length > 0 && !constantColuMnAtt.ConstantFromForiegnJoin)
                    {
                        constantClause += string.Format(" {0}.{1} = {2} ", tableAlias, constantColuMnAtt.ConstantColumnName, GetSqlLiteralValue(constantColuMnAtt.ConstantColumnValue));
                    }
                    else
                    {
                        constantClause += string.Format(" {0} = {1} ", constantColuMnAtt.ConstantColumnName, GetSqlLiteralValue(constantColuMnAtt.ConstantColumnValue));
                    }
                }
            }

            if ((alreadlyGeneratedClause.Trim().Length != 0) || (constantClause.Length != 0))
            {
                whereClause = " WHERE ";
                if (constantClause.Length > 0)
                {
                    whereClause += string.Format(" ({0}) ", constantClause);
                }
                if (alreadlyGeneratedClause.Trim().Length > 0)
                {
                    if (constantClause.Length > 0)
                    {
                        whereClause += " AND ";
                    }
                    whereClause += alreadlyGeneratedClause;
                }
            }
            return whereClause;
        }


        /// <summary>
        /// Strings are quoted with embedded single quotes doubled, so O'Neil becomes 'O''Neil'.
        /// Int, short, uint, ushort and byte go through ToString, and an enum is first converted to
        /// its underlying type. Any other type, including long, decimal, bool, DateTime and null,
        /// throws NotSupportedException.
        /// </summary>
        protected virtual string GetSqlLiteralValue(object objectValue)
        {
            if (objectValue is string)
            {
                return string.Format("'{0}'", ((string)objectValue).Replace("'", "''"));
            }
            if (objectValue is int || objectValue is short || objectValue is uint || objectValue is ushort || objectValue is byte)
            {
                return objectValue.ToString();
            }
            // An enum constant (the record classes' definition types) is written as its number.
            if (objectValue is Enum)
            {
                return Convert.ChangeType(objectValue, Enum.GetUnderlyingType(objectValue.GetType())).ToString();
            }
            throw new NotSupportedException("Unsupported object type encountered in function GetSqlLiteralValue.");
        }

        /// <summary>
        /// Appends a column and a placeholder for each class-level constant that is neither from a
        /// foreign join nor already mapped (checked with EntityFactory.IsMappedColumn), so a
        /// constant never repeats a mapped column. Only the text is extended; no parameter object
        /// is added to the command here.
        /// </summary>
        private void AddConstantColumnsToInsert(Type t, ref string values, ref string columns)
        {
            if (t.IsDefined(typeof(ConstantColumnParameterAttribute), true))
            {
                var constantColAttributes = (ConstantColumnParameterAttribute[])(t.GetCustomAttributes(typeof(ConstantColumnParameterAttribute), true));
                foreach (ConstantColumnParameterAttribute ccpa in constantColAttributes)
                {
                    // dont insert constant parameters defined from foriegn joins 
                    if (ccpa.ConstantFromForiegnJoin || EntityFactory.IsMappedColumn(t, ccpa.ConstantColumnName))
                        continue;

                    if (values != "")
                        values += ", ";

                    values += GetConstantParameterName(ccpa.ConstantColumnName);

                    if (columns != "")
                        columns += ", ";

                    columns += ccpa.ConstantColumnName;
                }
            }
        }

        /// <summary>
        /// Generates the update statement for a type
        /// </summary>
        /// <param name="o"></param>
        /// <param name="manager"></param>
        /// <returns></returns>
        public virtual IDbCommand GenerateUpdate(object o, IDataManager manager)
        {
            // Key and auto-number columns go to WHERE and all other written columns go to SET. SET
            // parameters are added as they are met, and key parameters only after the loop, so the
            // parameter collection follows the order in which placeholders appear in the text.
            var t = o.GetType();
            // Holds the WHERE (key and auto-number) members, whose parameters are deferred.
            var setMemberInfos = new ArrayList();

            IDbCommand cmd = manager.Provider.CreateCommandObject();

            string setClause = string.Empty;
            string whereClause = string.Empty;

            EntityInfoStruct eis = EntityFactory.GenerateInfoStruct(t);

            foreach (ColumnTuple ct in eis._allColumns)
            {

                // skip the timestamp 
                if (ct.MemberInfo.Name == "SetAutoModifiedTime")
                {
                    continue;
                }

                // skip readonly columns 
                if (ct.ExcludeFromWrites)
                {
                    continue;
                }

                // bypass timestamp key, as it is auto sql generated
                if (eis._timestampKeys.Contains(ct))
                {
                    continue;
                }

                // bypass NULL values, as sql expects to generate the smalldatetime default for this 
                if (IsFieldDbNull(o, (PropertyInfo)ct.MemberInfo))
                {
                    // Only a DateTime equal to DateTime.MinValue is skipped, as in GenerateInsert.
                    continue;
                }
                var skipParameterAdd = false;

                // bypass foreign keys 
                if (ct.MemberInfo.IsDefined(typeof(ForeignColumnAttribute), true))
                {
                    // This check comes before the key test, so a foreign column is neither in SET
                    // nor in WHERE and gets no parameter.
                    continue;
                }

                // where conditions 
                if (ct.MemberInfo.IsDefined(typeof(KeyColumnAttribute), true) || ct.MemberInfo.IsDefined(typeof(AutoNumberAttribute), true))
                {
                    if (whereClause != "")
                        whereClause += " AND ";

                    whereClause += ct.ColumnName + " = " + GetParameterName(ct.MemberInfo);

                    // store dont add the ordinary parameter add,
                    // we have to add it after the column update parameters 
                    setMemberInfos.Add(ct.MemberInfo);
                    skipParameterAdd = true;
                }

                // update columns ("set columns")
                if (!ct.MemberInfo.IsDefined(typeof(KeyColumnAttribute), true) && !ct.MemberInfo.IsDefined(typeof(AutoNumberAttribute), true))
                {
                    if (setClause != "")
                        setClause += ", ";

                    setClause += ct.ColumnName + " = " + GetParameterName(ct.MemberInfo);
                }
                if (!skipParameterAdd)
                {
                    cmd.Parameters.Add(CreateParameter(cmd, ct.MemberInfo));
                }
            }

            // where clause generation from constant columns 
            if (t.IsDefined(typeof(ConstantColumnParameterAttribute), true))
            {
                var constantColAttributes = (ConstantColumnParameterAttribute[])(t.GetCustomAttributes(typeof(ConstantColumnParameterAttribute), true));
                foreach (ConstantColumnParameterAttribute constantColuMnAtt in constantColAttributes)
                {
                    // not included in update where conditions 
                    if (constantColuMnAtt.ConstantFromForiegnJoin)
                        continue;

                    if (whereClause.Length != 0)
                    {
                        whereClause += " AND ";
                    }
                    // Unlike GenerateWhereClause, constants here are appended without alias or
                    // parentheses, and those from foreign joins are left out.
                    whereClause += string.Format(" {0} = {1} ", constantColuMnAtt.ConstantColumnName, GetSqlLiteralValue(constantColuMnAtt.ConstantColumnValue));
                }
            }

            // Added last, so WHERE parameters follow the SET parameters.
            foreach (MemberInfo setMi in setMemberInfos)
            {
                cmd.Parameters.Add(CreateParameter(cmd, setMi));
            }

            // Example: Id as key with Name and Qty gives "UPDATE T SET Name = @Name , Qty = @Qty
            // WHERE Id = @Id", with parameters @Name, @Qty and @Id in that order.
            string commandText = "UPDATE " + EntityFactory.GetTableName(t) + " SET " + setClause + " WHERE " + whereClause;
            cmd.CommandText = commandText;
            cmd.CommandType = CommandType.Text;

            return cmd;
        }

        /// <summary>
        /// GenerateSelectBaseStatement calls this whenever the entity has foreign table columns, so
        /// every select-based generator throws for such types until a subclass overrides it.
        /// </summary>
        internal virtual string GenerateOuterJoinSelect(Type t, EntityInfoStruct eis)
        {
            throw new NotSupportedException("OuterJoin Generation must be implemented in a base class");
        }

        /// <summary>
        /// A named SQL statement from metadata wins; otherwise a plain select of all columns is
        /// built when there are no foreign table columns, and the overridable join select is used
        /// when there are.
        /// </summary>
        String GenerateSelectBaseStatement(Type t)
        {
            string selectStatement = null;

            EntityInfoStruct eis = EntityFactory.GenerateInfoStruct(t);

            if (eis._nameSQLStatement != null)
            {
                selectStatement = eis._nameSQLStatement;
            }
            else
                if (eis._foreignTableColumns.Count == 0)
            {
                // Column alias names take precedence over column names, and no table alias is
                // applied.
                selectStatement = "SELECT " + GetColumnNames(eis._allColumns, null) + " FROM " + GetTableName(t);
            }
            else
            {
                selectStatement = GenerateOuterJoinSelect(t, eis);
            }
            return selectStatement;
        }

        /// <summary>
        /// Throws here, so any caller that needs the identity needs a derived generator.
        /// </summary>
        public virtual bool UpdateEntityIdentity(object entity, IDbConnection con)
        {
            throw new NotImplementedException("Derived classes must override UpdateEntityIdentity");
        }

        /// <summary>
        /// Builds the same key where clause as GenerateKeySelectWhereClause, inline, then wraps the
        /// whole keyed select in "SELECT COUNT(*) FROM table WHERE EXISTS( ... )". The inner select
        /// does not refer to the outer table, so the count is zero exactly when no row matches the
        /// keys.
        /// </summary>
        public virtual IDbCommand GenerateExistStatement(Type t, IDataManager manager)
        {
            IDbCommand cmd = manager.Provider.CreateCommandObject();

            String commandText = GenerateSelectBaseStatement(t);

            EntityInfoStruct eis = EntityFactory.GenerateInfoStruct(t);

            int whereCounter = 0;
            String whereClause = string.Empty;

            foreach (ColumnTuple ct in eis._primaryKeys)
            {
                if (whereCounter++ > 0) whereClause += " AND ";
                if (eis._foreignTableColumns.Count == 0)
                {
                    whereClause += "(" + ct.ColumnName + " = " + GetParameterName(ct.MemberInfo) + " ) ";
                }
                else
                {
                    whereClause += "( p." + ct.ColumnName + " = " + GetParameterName(ct.MemberInfo) + " ) ";
                }

                cmd.Parameters.Add(CreateParameter(cmd, ct.MemberInfo));
            }

            if (eis._foreignTableColumns.Count == 0)
            {
                commandText += GenerateWhereClause(t, null, whereClause);
            }
            else
            {
                commandText += GenerateWhereClause(t, "p", whereClause);
            }

            string countCommandText = "SELECT COUNT(*) FROM " + GetTableName(t) + " WHERE EXISTS( " + commandText + ")";

            cmd.CommandText = countCommandText;
            cmd.CommandType = CommandType.Text;

            return cmd;
        }

        public virtual IDbCommand GenerateStoredProcedureCommand(Type t, IDataManager manager)
        {
            IDbCommand cmd = manager.Provider.CreateCommandObject();

            EntityInfoStruct eis = EntityFactory.GenerateInfoStruct(t);

            var parameterStrings = new List<String>();

            foreach (ColumnTuple ct in (eis._allColumns.Where(x => x.OrdinalIndex != -1)
                .OrderBy(x => x.OrdinalIndex).ToList()))
            {
                parameterStrings.Add("?");
                cmd.Parameters.Add(CreateParameter(cmd, ct.MemberInfo));
            }

            string commandText = "call " +eis._primaryTableName + "(" + string.Join(",", parameterStrings.ToArray()) + ")";

            cmd.CommandText = commandText;
            cmd.CommandType = CommandType.StoredProcedure;

            return cmd;
        }

        /// <summary>
        /// Returns a comma-separated list, prefixing each entry with "alias." when an alias is
        /// given and using a non-blank ColumnAliasName instead of the column name. Example: alias p
        /// with Id and Name aliased FullName gives "p.Id, p.FullName".
        /// </summary>
        internal string GetColumnNames(List<ColumnTuple> memberInfoArray, string tableAlias)
        {
            string columns = string.Empty;

            int columnCounter = 0;
            foreach (ColumnTuple ct in memberInfoArray)
            {
                // set column 
                if (columnCounter++ > 0) columns += ", ";
                if (tableAlias != null)
                {
                    columns += tableAlias + ".";
                }

                if (!String.IsNullOrWhiteSpace(ct.ColumnAliasName))
                    columns += ct.ColumnAliasName;
                else
                    columns += ct.ColumnName;
            }

            return columns;
        }

        protected virtual String GetTableName(Type t)
        {
            return EntityFactory.GetTableName(t);
        }

        /// <summary>
        /// The text placeholder is padded with spaces, while CreateParameter names the parameter
        /// object "@" plus the member name with no spaces; overriding this does not change the
        /// parameter object's name.
        /// </summary>
        protected virtual String GetParameterName(MemberInfo memberInfo)
        {
            return " @" + memberInfo.Name + " ";
        }

        protected virtual String GetConstantParameterName(string columnName)
        {
            return " @" + columnName + " ";
        }

        /// <summary>
        /// Creates a paramater from the member info
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="memberInfo"></param>
        /// <returns></returns>
        private IDataParameter CreateParameter(IDbCommand cmd, MemberInfo memberInfo)
        {
            // The parameter gets no value here; only name, direction and DbType are set.
            IDataParameter param = cmd.CreateParameter();

            param.ParameterName = "@" + memberInfo.Name;
            param.Direction = ParameterDirection.Input;

            // Members other than properties throw NotImplementedException.
            if (memberInfo.MemberType == MemberTypes.Property)
            {
                // The property is looked up again on its declaring type, public or not, to read
                // its declared type for DbType selection.
                PropertyInfo pi = memberInfo.DeclaringType.GetProperty(memberInfo.Name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                param.DbType = ConvertSystemTypeToDbType(pi.PropertyType);
            }
            else
            {
                throw new NotImplementedException("Can only select keys on field members");
            }

            return param;
        }

        /// <summary>
        /// Matches on the text of Type.ToString(), with enums mapped through their underlying type,
        /// so an int-based enum maps to Int32. Nullable&lt;decimal&gt; is the only nullable type
        /// listed, so int?, DateTime? and nullable enums fall through to String, as do long,
        /// double, Guid and string.
        /// </summary>
        public static DbType ConvertSystemTypeToDbType(Type t)
        {
            DbType dbt;

            Type systype = t;
            if (t.IsEnum)
            {
                systype = Enum.GetUnderlyingType(t);
            }

            switch (systype.ToString())
            {
                case "System.Nullable`1[System.Decimal]":
                case "System.Decimal":
                    dbt = DbType.Decimal;
                    break;

                case "System.TimeSpan":
                    dbt = DbType.Time;
                    break;

                case "System.SByte":
                case "System.Byte":
                    // Mono's ODBC client has no signed byte type and sends a byte as one (a value above
                    // 127 fails); either goes as a short.
                    dbt = DbType.Int16;
                    break;

                case "System.Char":
                    // A char is sent as DbType.Byte.
                    dbt = DbType.Byte;
                    break;

                case "System.Int16":
                    dbt = DbType.Int16;
                    break;

                case "System.Int32":
                    dbt = DbType.Int32;
                    break;

                case "System.DateTime":
                    dbt = DbType.DateTime;
                    break;

                case "System.Boolean":
                    dbt = DbType.Boolean;
                    break;

                case "System.Byte[]":
                case "System.SByte[]":
                    dbt = DbType.Binary;
                    break;

                default:
                    // Every unlisted type is sent as a string.
                    dbt = DbType.String;
                    break;
            }

            return dbt;
        }

        /// <summary>
        /// Returns true only for a non-nullable DateTime property whose current value, read through
        /// its getter, is DateTime.MinValue.
        /// </summary>
        private bool IsFieldDbNull(object o, PropertyInfo field)
        {
            bool isNull = false;

            // not sure if this is even necessary ... but cant hurt
            if ((field.PropertyType == typeof(DateTime)) &&
               ((DateTime)field.GetValue(o, null) == DateTime.MinValue))
            {
                isNull = true;
            }

            return isNull;
        }
    }
}

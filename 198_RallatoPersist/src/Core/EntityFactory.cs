/*
 * Maps database rows onto entity objects, and entity values onto command parameters, using column
 * metadata read from each type's mapping attributes. GenerateInfoStruct reflects over a type once,
 * sorts its mapped properties into key, foreign, timestamp and plain column lists, and caches the
 * result in _cachedStructures under a lock. DynamicBuilder<T> combines that metadata with one
 * record's column layout into a compiled delegate that creates a T and sets its properties.
 * CreateFromReader does the same job through reflection on every call. Both paths trim and format
 * strings, turn signed bytes into bytes and, for persistable types, finish by clearing the Dirty
 * and KeyValueChanged flags. The FillParameterValues overloads and SetParameterValue work in the
 * other direction: they strip formatting and send enums and bytes as integral values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using Rallato.Common.Patient;
using Rallato.Persist.Common;
using Rallato.Persist.Core.Generators.Base;

namespace Rallato.Persist.Core
{
    /// <summary>
    /// Creator Class by DataReader using IL style code generation
    /// </summary>
    internal class DynamicBuilder<T>
    {
        /// <summary>
        /// Signature shared by a bound Populate method and the emitted loader: it takes a record
        /// positioned on a row and returns a filled instance.
        /// </summary>
        private delegate T Load(IDataRecord dataRecord);
        /// <summary>
        /// Only CreateBuilder assigns this, and CreateBuilder is the only way to get an instance
        /// because the constructor is private.
        /// </summary>
        private Load handler;

        /// <summary>
        /// The IDataRecord[int] indexer getter, emitted to read a column by ordinal as a boxed
        /// object.
        /// </summary>
        private static readonly MethodInfo getValueMethod = typeof(IDataRecord).GetMethod("get_Item", new Type[] { typeof(int) });
        /// <summary>
        /// Emitted before each read so that a DBNull column is skipped and the property keeps the
        /// value the constructor gave it.
        /// </summary>
        private static readonly MethodInfo isDBNullMethod = typeof(IDataRecord).GetMethod("IsDBNull", new Type[] { typeof(int) });
        /// <summary>
        /// Resolved on EntityFactory, where SafeByteConverter is internal; the NonPublic flag is
        /// what lets GetMethod find an internal member.
        /// </summary>
        private static MethodInfo ConvertToByte = typeof(EntityFactory).GetMethod("SafeByteConverter",
                                                                             BindingFlags.Static | BindingFlags.NonPublic);

        private DynamicBuilder() { }

        /// <summary>
        /// The reader must expose the same columns, in the same order, as the record the builder
        /// was created from, because the emitted code has the column ordinals fixed in it.
        /// </summary>
        internal T Build(IDataRecord dataRecord)
        {
            return handler(dataRecord);
        }

        /// <summary>
        /// Called from emitted IL after TrimString. It trims both ends before the shared SSN
        /// formatter runs; null passes through untrimmed.
        /// </summary>
        public static string FormatSSN(string formatMe)
        {
            if (formatMe != null)
                formatMe = formatMe.Trim();

            return PatientEnumExtensionHelper.FormatSSN(formatMe);
        }

        public static string FormatPhone(string formatMe)
        {
            if (formatMe != null)
                formatMe = formatMe.Trim();

            return PatientEnumExtensionHelper.FormatPhone(formatMe);
        }

        public static string FormatZip(string formatMe)
        {
            if (formatMe != null)
                formatMe = formatMe.Trim();

            return PatientEnumExtensionHelper.FormatZip(formatMe);
        }

        /// <summary>
        /// Removes embedded NUL characters, so "AB\0\0" becomes "AB". The emitted loader uses it
        /// for strings that carry no format attribute.
        /// </summary>
        public static string ClearBadNull(string clearMe)
        {
            if (clearMe != null)
                clearMe = clearMe.Replace("\0", string.Empty);

            return clearMe;
        }

        /// <summary>
        /// Null becomes an empty string and trailing whitespace is dropped, so "Smith   " gives
        /// "Smith"; leading spaces stay.
        /// </summary>
        public static string TrimString(string trimMe)
        {
            return (trimMe == null ? string.Empty : trimMe.TrimEnd(null));
        }

        /// <summary>
        /// Builds a loader for T that is bound to dataRecord's column layout. A public static
        /// Populate method on T takes priority and is bound directly. Otherwise the method emits IL
        /// that constructs T, then walks the reader columns in ordinal order. For each column it
        /// finds the first ColumnTuple whose ColumnName matches and emits a null check plus a
        /// setter call. Reader columns with no matching tuple are ignored, and mapped properties
        /// with no reader column keep their constructor values.
        /// </summary>
        internal static DynamicBuilder<T> CreateBuilder(IDataRecord dataRecord, EntityInfoStruct eis)
        {
            DynamicBuilder<T> dynamicBuilder = new DynamicBuilder<T>();
            MethodInfo method;

            if ((method = typeof(T).GetMethod("Populate", BindingFlags.Static | BindingFlags.Public)) != null)
            {
                // Populate must have the exact shape T Populate(IDataRecord), or CreateDelegate
                // throws here.
                dynamicBuilder.handler = (Load)Delegate.CreateDelegate(typeof(Load), method);
            }
            else
            {
                // Owner typeof(T) with skipVisibility set to true lets the emitted code call
                // non-public members of T, such as the SetAutoModifiedTime method.
                DynamicMethod method2Use = new DynamicMethod("DynamicCreate", typeof(T), new Type[] { typeof(IDataRecord) }, typeof(T), true);
                var generator = method2Use.GetILGenerator();
                var result = generator.DeclareLocal(typeof(T));

                // T needs a public parameterless constructor; otherwise GetConstructor returns
                // null and this emit throws.
                generator.Emit(OpCodes.Newobj, typeof(T).GetConstructor(Type.EmptyTypes));
                generator.Emit(OpCodes.Stloc, result);

                for (int i = 0; i < dataRecord.FieldCount; i++)
                {
                    var name = dataRecord.GetName(i);

                    foreach (ColumnTuple ct in eis._allColumns)
                    {
                        // The match ignores case, so a reader column "firstname" binds to the
                        // ColumnName "FirstName".
                        if (string.Compare(name, ct.ColumnName, true) == 0)
                        {
                            var next = generator.DefineLabel();

                            // The synthetic timestamp tuple added by GenerateInfoStruct holds a
                            // MethodInfo rather than a PropertyInfo, so it is handled here, before
                            // the PropertyInfo cast below.
                            if (string.Compare(ct.MemberInfo.Name, "SetAutoModifiedTime", true) == 0)
                            {
                                // continue moves on to the next tuple for the same reader column
                                // instead of ending the search.
                                if (!typeof(IPersistData).IsAssignableFrom(typeof(T)))
                                    continue;
                                generator.Emit(OpCodes.Nop);
                                generator.Emit(OpCodes.Ldarg_0);
                                generator.Emit(OpCodes.Ldc_I4, i);
                                generator.Emit(OpCodes.Callvirt, isDBNullMethod);
                                generator.Emit(OpCodes.Brtrue, next);
                                generator.Emit(OpCodes.Nop);
                                generator.Emit(OpCodes.Ldloc, result);
                                generator.Emit(OpCodes.Ldarg_0);
                                generator.Emit(OpCodes.Ldc_I4, i);
                                generator.Emit(OpCodes.Callvirt, getValueMethod);
                                // The column value must be a boxed DateTime; any other type fails
                                // this unbox when the delegate runs.
                                generator.Emit(OpCodes.Unbox_Any, typeof(DateTime));
                                // Selects the overload that takes a single DateTime, whether it is
                                // public or not.
                                generator.Emit(OpCodes.Callvirt, typeof(T).GetMethod("SetAutoModifiedTime", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, CallingConventions.Any, new Type[] { typeof(DateTime) }, null));
                                generator.Emit(OpCodes.Nop);
                                generator.MarkLabel(next);
                                // break ends the tuple search, so each reader column drives at
                                // most one assignment.
                                break;
                            }

                            var prop = (PropertyInfo)ct.MemberInfo;

                            var propType = ((PropertyInfo)ct.MemberInfo).PropertyType;

                            // Properties without a public setter are passed over before any IL is
                            // emitted for them.
                            if (prop == null || prop.GetSetMethod() == null)
                                break;

                            generator.Emit(OpCodes.Ldarg_0);
                            generator.Emit(OpCodes.Ldc_I4, i);
                            generator.Emit(OpCodes.Callvirt, isDBNullMethod);
                            // A DBNull column jumps to the label at the end of this column's code
                            // and leaves the property untouched.
                            generator.Emit(OpCodes.Brtrue, next);
                            // The instance is pushed before the value, the stack order the
                            // instance setter call below expects.
                            generator.Emit(OpCodes.Ldloc, result);
                            generator.Emit(OpCodes.Ldarg_0);
                            generator.Emit(OpCodes.Ldc_I4, i);
                            generator.Emit(OpCodes.Callvirt, getValueMethod);

                            // The reader's field type, not the property type, decides which
                            // conversion is emitted, so the choice is fixed when the builder is
                            // created.
                            Type sourceType = dataRecord.GetFieldType(i);

                            // Signed bytes from the provider are reinterpreted as unsigned before
                            // the byte setter runs, so -1 becomes 255.
                            if (sourceType == typeof(SByte) && prop.PropertyType == typeof(byte))
                            {
                                generator.Emit(OpCodes.Call, ConvertToByte);
                                generator.Emit(OpCodes.Callvirt, prop.GetSetMethod());
                            }
                            else
                            {
                                // A string column going into a string property passes through
                                // TrimString first, then through exactly one of FormatPhone,
                                // FormatSSN or FormatZip, tested in that order. If none of those
                                // attributes is present it goes through ClearBadNull instead.
                                if (sourceType == typeof(string) && prop.PropertyType == typeof(string))
                                {
                                    MethodInfo TrimStringMethodInfo = typeof(DynamicBuilder<T>).GetMethod("TrimString");
                                    generator.Emit(OpCodes.Call, TrimStringMethodInfo);
                                    generator.Emit(OpCodes.Nop);

                                    if (ct.MemberInfo.IsDefined(typeof(FormatAsPhoneAttribute), true))
                                    {
                                        MethodInfo FormatPhoneMethodInfo = typeof(DynamicBuilder<T>).GetMethod("FormatPhone");
                                        generator.Emit(OpCodes.Nop);
                                        generator.Emit(OpCodes.Call, FormatPhoneMethodInfo);
                                    }
                                    else if (ct.MemberInfo.IsDefined(typeof(FormatAsSsnAttribute), true))
                                    {
                                        generator.Emit(OpCodes.Nop);
                                        generator.Emit(OpCodes.Call, typeof(DynamicBuilder<T>).GetMethod("FormatSSN"));
                                    }
                                    else if (ct.MemberInfo.IsDefined(typeof(FormatAsZipAttribute), true))
                                    {
                                        generator.Emit(OpCodes.Nop);
                                        generator.Emit(OpCodes.Call, typeof(DynamicBuilder<T>).GetMethod("FormatZip"));
                                    }
                                    else
                                    {
                                        MethodInfo ClearBadNullMethodInfo = typeof(DynamicBuilder<T>).GetMethod("ClearBadNull");
                                        generator.Emit(OpCodes.Call, ClearBadNullMethodInfo);
                                        generator.Emit(OpCodes.Nop);
                                    }
                                }

                                // For a value-type column this unboxes; for a string it acts as a
                                // cast. The property must have the same type as the column's field
                                // type, because no other conversion is emitted here.
                                generator.Emit(OpCodes.Unbox_Any, sourceType);
                                generator.Emit(OpCodes.Callvirt, prop.GetSetMethod());
                            }

                            // Each assigned column marks its own label, so every DBNull branch
                            // lands just past that column's assignment.
                            generator.MarkLabel(next);
                            break;
                        }
                    }
                }

                //Basically, reset data to "Cleaness"

                if (typeof(IPersistData).IsAssignableFrom(typeof(T)))
                {
                    // Emitted after all assignments, so both flags end up false whatever the
                    // setters did to them. T must expose public set_Dirty and set_KeyValueChanged
                    // methods that take a bool.
                    generator.Emit(OpCodes.Ldloc, result);
                    generator.Emit(OpCodes.Ldc_I4_0);
                    generator.Emit(OpCodes.Callvirt, typeof(T).GetMethod("set_Dirty"));

                    generator.Emit(OpCodes.Ldloc, result);
                    generator.Emit(OpCodes.Ldc_I4_0);
                    generator.Emit(OpCodes.Callvirt, typeof(T).GetMethod("set_KeyValueChanged"));
                }

                // Returns the filled local. CreateDelegate then compiles the method once, so later
                // Build calls skip all reflection.
                generator.Emit(OpCodes.Ldloc, result);
                generator.Emit(OpCodes.Ret);
                dynamicBuilder.handler = (Load)method2Use.CreateDelegate(typeof(Load));
            }

            return dynamicBuilder;
        }
    }

    /// <summary>
    /// Factory methods for entity class creation based using Reflection
    /// </summary>
    internal class EntityFactory
    {
        /// <summary>
        /// Collects the properties, public and non-public, that carry ForeignColumn or
        /// ColumnMapping. PopulatedAllColumns takes only public ones, so the two sets can differ;
        /// CloneDataObject copies this wider set.
        /// </summary>
        private static System.Collections.ArrayList GetAllColumns(System.Type t)
        {
            System.Collections.ArrayList all = new System.Collections.ArrayList();

            foreach (System.Reflection.MemberInfo member in t.FindMembers(
                                                                          System.Reflection.MemberTypes.Property,
                                                                          System.Reflection.BindingFlags.Public |
                                                                          System.Reflection.BindingFlags.NonPublic |
                                                                          System.Reflection.BindingFlags.Instance,
                                                                          new System.Reflection.MemberFilter(
                                                                              DelegateToSearchAnyColumn), null))
            {
                all.Add(member);
            }

            return all;
        }

        /// <summary>
        /// Only ColumnMapping properties count here, so foreign columns are left out.
        /// </summary>
        internal static System.Collections.ArrayList GetPrimaryTableColumns(System.Type t)
        {
            System.Collections.ArrayList colList = new System.Collections.ArrayList();

            foreach (System.Reflection.MemberInfo member in t.FindMembers(
                                                                          System.Reflection.MemberTypes.Property,
                                                                          System.Reflection.BindingFlags.Public |
                                                                          System.Reflection.BindingFlags.NonPublic |
                                                                          System.Reflection.BindingFlags.Instance,
                                                                          new System.Reflection.MemberFilter(
                                                                              DelegateToSearchPrimaryColumnCriteria),
                                                                          null))
            {
                colList.Add(member);
            }

            return colList;
        }

        // This is a threadsafe version
        internal static EntityInfoStruct GenerateInfoStruct(System.Type t)
        {
            EntityInfoStruct returnStruct;

            // The whole lookup and build runs inside the lock, so each type's metadata is built
            // once. The returned object is the cached one shared by every caller, so a change to
            // any of its lists is seen by all later users.
            lock (_cachedStructures)
            {
                if (_cachedStructures.TryGetValue(t, out returnStruct) == false)
                {
                    returnStruct = new EntityInfoStruct();
                    returnStruct._primaryTableName = GetTableName(t);
                    returnStruct._nameSQLStatement = GetNamedSqlStatement(t);
                    returnStruct._allColumns = new List<ColumnTuple>();
                    returnStruct._primaryTableColumns = new List<ColumnTuple>();
                    returnStruct._foreignTableColumns = new List<ColumnTuple>();
                    returnStruct._primaryKeys = new List<ColumnTuple>();
                    returnStruct._foriegnKeys = new List<ColumnTuple>();
                    returnStruct._timestampKeys = new List<ColumnTuple>();
                    returnStruct._isReadOnlyClass = IsClassReadOnly(t);
                    // Fills _allColumns in reflection order; the loop below then copies each tuple
                    // into the lists for its role.
                    PopulatedAllColumns(t, returnStruct);

                    foreach (ColumnTuple ct in returnStruct._allColumns)
                    {
                        // The checks run in order: key, then foreign column, then timestamp, then
                        // plain. Key and auto-number columns go only to _primaryKeys, plus
                        // _foriegnKeys when they also carry ForeignKey. They never enter
                        // _primaryTableColumns, so IsMappedColumn does not see them.
                        if (ct.MemberInfo.IsDefined(typeof(KeyColumnAttribute), true) ||
                            ct.MemberInfo.IsDefined(typeof(AutoNumberAttribute), true))
                        {
                            returnStruct._primaryKeys.Add(ct);
                            if (ct.MemberInfo.IsDefined(typeof(ForeignKeyAttribute), true))
                            {
                                returnStruct._foriegnKeys.Add(ct);
                            }
                        }
                        else if (ct.MemberInfo.IsDefined(typeof(ForeignColumnAttribute), true))
                        {
                            returnStruct._foreignTableColumns.Add(ct);
                            // this gets set more times than needed, but if we don't do it this way then there is no
                            // guarantee that it will get set before used.
                            returnStruct._foreignTableName = ((ForeignColumnAttribute[])ct.MemberInfo.GetCustomAttributes(
                                                                                                                           typeof(ForeignColumnAttribute),
                                                                                                                           true))[0].TableName;
                        }
                        else if (ct.MemberInfo.IsDefined(typeof(AutoTimestampAttribute), true))
                        {
                            // Auto-timestamp properties are written with the primary table and are
                            // also listed as timestamps.
                            returnStruct._primaryTableColumns.Add(ct);
                            returnStruct._timestampKeys.Add(ct);
                        }
                        else
                        {
                            returnStruct._primaryTableColumns.Add(ct);
                            if (ct.MemberInfo.IsDefined(typeof(ForeignKeyAttribute), true))
                            {
                                returnStruct._foriegnKeys.Add(ct);
                            }
                        }
                    }

                    // This IS a hack, but without it I have no accurate way of tracking changes since the 
                    // db does not track the timestamp for these classes
                    if (typeof(PersistData).IsAssignableFrom(t) && !t.IsDefined(typeof(IgnoreAutoTimestampAttribute), true) && returnStruct._timestampKeys.Count == 0)
                    {
                        // The synthetic tuple is named AutoModifiedTimeStamp and holds the
                        // SetAutoModifiedTime method as its member. It keeps the default
                        // OrdinalIndex of 0 and ExcludeFromWrites of false, and both loaders
                        // recognise it by that member's name.
                        var ct = new ColumnTuple();
                        ct.MemberInfo = t.GetMethod("SetAutoModifiedTime",
                                                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, CallingConventions.Any, new Type[] { typeof(DateTime) }, null);
                        ct.ColumnAliasName = "AutoModifiedTimeStamp";
                        ct.ColumnName = "AutoModifiedTimeStamp";
                        returnStruct._timestampKeys.Add(ct);
                        returnStruct._allColumns.Add(ct);
                        returnStruct._primaryTableColumns.Add(ct);
                    }

                    // The sort runs after classification, so only _allColumns is ordered by
                    // ColumnName, using the default string comparer; the other lists keep their
                    // fill order.
                    returnStruct._allColumns = returnStruct._allColumns.OrderBy(x => x.ColumnName).ToList();

                    // Add happens only after TryGetValue missed, inside the same lock, so it never
                    // meets a duplicate key.
                    _cachedStructures.Add(t, returnStruct);
                }
            }

            return returnStruct;
        }

        /// <summary>
        /// Only public properties are taken here, so non-public mapped properties never reach
        /// either loader.
        /// </summary>
        private static void PopulatedAllColumns(System.Type t, EntityInfoStruct returnStruct)
        {
            foreach (System.Reflection.MemberInfo member in t.FindMembers(System.Reflection.MemberTypes.Property,
                                                                          System.Reflection.BindingFlags.Public |
                                                                          System.Reflection.BindingFlags.Instance,
                                                                          new System.Reflection.MemberFilter(
                                                                              DelegateToSearchAnyColumn), null))
            {
                var ct = new ColumnTuple();
                ct.MemberInfo = member;
                // Columns with a type conversion are read through a SQL alias expression and are
                // flagged so they are excluded from writes.
                ct.ExcludeFromWrites = member.IsDefined(typeof(CovertColumnToTypeAttribute), true);
                GetColumnNames(member, out ct.ColumnName, out ct.ColumnAliasName);

                if (member.IsDefined(typeof(StoredProcedureInputAttribute), true))
                {
                    // Uses the first attribute's ordinal; members without the attribute get -1.
                    ct.OrdinalIndex = ((StoredProcedureInputAttribute[])member.GetCustomAttributes(
                                                                                                   typeof(StoredProcedureInputAttribute),
                                                                                                   true))[0].OrdinalIndex;
                }
                else
                    ct.OrdinalIndex = -1;

                returnStruct._allColumns.Add(ct);
            }
        }

        private static bool IsClassReadOnly(System.Type t)
        {
            // Views and named queries count as read-only. The non-short-circuit | evaluates both
            // checks and gives the same result as ||.
            return (t.IsDefined(typeof(ViewMappingAttribute), true) | t.IsDefined(typeof(NamedQueryStatementAttribute), true));
        }

        private static bool DelegateToSearchPrimaryColumnCriteria(MemberInfo objMemberInfo, object objSearch)
        {
            if (objMemberInfo.IsDefined(typeof(ColumnMappingAttribute), true))
            {
                return true;
            }

            return false;
        }

        private static bool DelegateToSearchAnyColumn(MemberInfo objMemberInfo, object objSearch)
        {
            if (objMemberInfo.IsDefined(typeof(ForeignColumnAttribute), true) || objMemberInfo.IsDefined(typeof(ColumnMappingAttribute), true))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// ColumnMapping takes precedence over ForeignColumn, and with neither the member name is
        /// used. The alias equals the column name unless a conversion applies.
        /// </summary>
        private static void GetColumnNames(MemberInfo memberInfo, out string columnName, out string columnAliasName)
        {
            columnName = memberInfo.Name;
            columnAliasName = null;

            if (memberInfo.IsDefined(typeof(ColumnMappingAttribute), true))
            {
                columnName = ((ColumnMappingAttribute[])memberInfo.GetCustomAttributes(
                                                                                       typeof(ColumnMappingAttribute),
                                                                                       true))[0].Name;

                if (memberInfo.IsDefined(typeof(CovertColumnToTypeAttribute), true))
                {
                    DbType dbtype = ((CovertColumnToTypeAttribute[])memberInfo.GetCustomAttributes(
                                                                                                   typeof(CovertColumnToTypeAttribute),
                                                                                                   true))[0].EDbType;
                    ushort length = ((CovertColumnToTypeAttribute[])memberInfo.GetCustomAttributes(
                                                                                                   typeof(CovertColumnToTypeAttribute),
                                                                                                   true))[0].Length;

                    // Binary is the only conversion handled. Any other DbType throws while the
                    // metadata is built, so GenerateInfoStruct fails for that type.
                    if (dbtype != DbType.Binary)
                        throw new Exception("Haven't implemented support for type yet!");

                    // For example, length 16 and column Token give "CONVERT( BINARY(16), Token) as
                    // Token".
                    columnAliasName = string.Format("CONVERT( BINARY({0}), {1}) as {2}", length, columnName, columnName);
                }
            }
            else if (memberInfo.IsDefined(typeof(ForeignColumnAttribute), true))
            {
                columnName = ((ForeignColumnAttribute[])memberInfo.GetCustomAttributes(
                                                                                       typeof(ForeignColumnAttribute),
                                                                                       true))[0].Name;
            }

            if (columnAliasName == null)
                columnAliasName = columnName;
        }

        /// <summary>
        /// ColumnMapping always takes precedence. A ForeignColumn member keeps its property name
        /// when forReader is true; otherwise its foreign column name is returned.
        /// </summary>
        internal static string GetColumnName(MemberInfo memberInfo, bool forReader)
        {
            string returnStr = memberInfo.Name;

            if (memberInfo.IsDefined(typeof(ColumnMappingAttribute), true))
            {
                returnStr = ((ColumnMappingAttribute[])memberInfo.GetCustomAttributes(
                                                                                      typeof(ColumnMappingAttribute), true))[
                                                                                                                             0]
                    .Name;
            }
            else
            {
                if (memberInfo.IsDefined(typeof(ForeignColumnAttribute), true) && !forReader)
                {
                    returnStr =
                        ((ForeignColumnAttribute[])memberInfo.GetCustomAttributes(typeof(ForeignColumnAttribute), true))[
                                                                                                                         0]
                            .Name;
                }
            }

            return returnStr;
        }

        internal static string GetTableName(System.Type t)
        {
            string returnStr = t.Name;

            // TableMapping takes precedence over NamedQueryStatement, and with neither the class
            // name is used.
            if (t.IsDefined(typeof(TableMappingAttribute), true))
            {
                returnStr = ((TableMappingAttribute[])t.GetCustomAttributes(typeof(TableMappingAttribute), true))[0].Name;
            }
            else if (t.IsDefined(typeof(NamedQueryStatementAttribute), true))
            {
                returnStr =
                    ((NamedQueryStatementAttribute[])t.GetCustomAttributes(typeof(NamedQueryStatementAttribute), true))[0]
                        .Name;
            }

            // Any public member carrying ForeignColumn appends the alias " p", so "Orders" becomes
            // "Orders p".
            if (t.GetMembers().Any(mem => mem.IsDefined(typeof(ForeignColumnAttribute), true)))
            {
                returnStr = returnStr + " p";
            }

            return returnStr;
        }

        /// <summary>
        /// Returns null when the class has neither a named nor a dynamic statement.
        /// </summary>
        internal static string GetNamedSqlStatement(System.Type t)
        {
            string returnStr = null;

            if (t.IsDefined(typeof(NamedQueryStatementAttribute), true))
            {
                returnStr =
                    ((NamedQueryStatementAttribute[])t.GetCustomAttributes(typeof(NamedQueryStatementAttribute), true))[
                                                                                                                        0]
                        .Statement;
            }
            else if (t.IsDefined(typeof(Rallato.Persist.Attributes.TableLevelAttributes.DynamicQueryStatementAttribute), true))
            {
                // The statement comes from the class's public static method of that name.
                var builderName = ((Rallato.Persist.Attributes.TableLevelAttributes.DynamicQueryStatementAttribute[])t.GetCustomAttributes(typeof(Rallato.Persist.Attributes.TableLevelAttributes.DynamicQueryStatementAttribute), true))[0].QueryBuilderName;
                // The builder method must be public, static, parameterless and return a string.
                // FlattenHierarchy lets an inherited static count; if no method matches, GetMethod
                // returns null and Invoke throws.
                returnStr = (string)t.GetMethod(builderName, BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).Invoke(null, null);
            }

            return returnStr;
        }

        /// <summary>
        /// Copies every mapped property, public or not, by reflection using the source's runtime
        /// type, so destination must have the same properties. The auto-modified-time state and the
        /// two change flags are copied last, so the destination ends with the source's flags
        /// whatever the setters did. The method always returns true.
        /// </summary>
        internal static bool CloneDataObject(PersistData source, PersistData destination)
        {
            Type t = source.GetType();
            // The result is discarded; the call only makes sure the type's metadata is in the
            // cache.
            GenerateInfoStruct(t);
            System.Collections.ArrayList allColumns = GetAllColumns(t);

            foreach (System.Reflection.MemberInfo memInfo in allColumns)
            {
                // The member name is used for both the get and the set, so each copied property
                // needs a getter and a setter, public or not.
                object val = t.InvokeMember(
                                            memInfo.Name, BindingFlags.Public | BindingFlags.NonPublic |
                                                          BindingFlags.Instance | BindingFlags.GetProperty,
                                            null, source, new object[] { });

                t.InvokeMember(
                               memInfo.Name, BindingFlags.Public | BindingFlags.NonPublic |
                                             BindingFlags.Instance | BindingFlags.SetProperty,
                               null, destination, new object[] { val });
            }

            destination.SetAutoModifiedTimeIsValidFlag(source.AutoModifiedTimeIsValid);
            destination.SetAutoModifiedTime(source.AutoModifiedTime);

            destination.Dirty = source.Dirty;
            destination.KeyValueChanged = source.KeyValueChanged;

            return true;
        }

        internal static object CreateFromReader(System.Type t, System.Data.IDataReader reader)
        {
            EntityInfoStruct eis = GenerateInfoStruct(t);
            return CreateFromReader(t, reader, eis);
        }

        /// <summary>
        /// value must be a boxed sbyte. The sbyte widens to int before masking: -1 is 0xFFFFFFFF,
        /// which masks to 0xFF and gives 255. -128 gives 128, and 5 stays 5.
        /// </summary>
        internal static byte SafeByteConverter(object value)
        {
            return ((byte)((sbyte)value & 0xFF));
        }

        internal static object CreateFromReader(System.Type t, System.Data.IDataReader reader,
                                                EntityInfoStruct eis)
        {
            // Unlike the emitted loader, this path replaces a DBNull column with a default value
            // instead of skipping it. Every tuple is looked up in the reader by name.
            object retObj = System.Activator.CreateInstance(t);

            foreach (ColumnTuple ct in eis._allColumns)
            {
                // The synthetic timestamp is read through its alias, and DBNull becomes
                // DateTime.MinValue. For types that are not PersistData the tuple is ignored.
                if (ct.MemberInfo.Name == "SetAutoModifiedTime")
                {
                    if (typeof(PersistData).IsAssignableFrom(t))
                    {
                        object val = reader[ct.ColumnAliasName];

                        if (val == DBNull.Value)
                            val = DateTime.MinValue;

                        ((PersistData)retObj).SetAutoModifiedTime((DateTime)val);
                    }
                }
                else
                {
                    // Properties are read by ColumnName, not by ColumnAliasName.
                    object val = reader[ct.ColumnName];
                    Type destType = ((PropertyInfo)ct.MemberInfo).PropertyType;

                    // MemberType.GetType() is always the enum MemberTypes, a value type, so this
                    // branch runs for every DBNull value; other value types receive their default
                    // and other reference types an empty string.
                    if (ct.MemberInfo.MemberType.GetType().IsValueType && val == DBNull.Value)
                    {
                        // DBNull into an int gives 0, into a DateTime gives MinValue, into a
                        // byte[] gives an empty array and into a string gives "".
                        if (destType == typeof(DateTime))
                            val = DateTime.MinValue;
                        else if (destType == typeof(Int16))
                            val = (Int16)0;
                        else if (destType == typeof(byte[]))
                            val = new byte[] { };
                        else if (destType.IsValueType)
                            val = Activator.CreateInstance(destType);
                        else
                            val = string.Empty;
                    }
                    else if (destType == typeof(string))
                    {
                        // Only trailing whitespace is trimmed. After that at most one formatter
                        // runs, tested in the order phone, SSN, zip.
                        val = ((string)val).TrimEnd(null);

                        if (ct.MemberInfo.IsDefined(typeof(FormatAsPhoneAttribute), true))
                        {
                            val = PatientEnumExtensionHelper.FormatPhone((string)val);
                        }
                        else if (ct.MemberInfo.IsDefined(typeof(FormatAsSsnAttribute), true))
                        {
                            val = PatientEnumExtensionHelper.FormatSSN((string)val);
                        }
                        else if (ct.MemberInfo.IsDefined(typeof(FormatAsZipAttribute), true))
                        {
                            val = PatientEnumExtensionHelper.FormatZip((string)val);
                        }
                    }

                    if (destType.IsEnum)
                    {
                        // Parsing the text form accepts both names and numbers, ignoring case: a
                        // stored 2 becomes "2" and parses to the member with value 2.
                        val = Enum.Parse(destType, val.ToString(), true);
                    }

                    // fix for SQL Server, sql server appears to return signed byte which is incompatible with return msg types
                    if (val is sbyte && destType == typeof(byte))
                    {
                        val = SafeByteConverter(val);
                    }

                    // The binding flags allow non-public setters.
                    t.InvokeMember(
                                   ct.MemberInfo.Name,
                                   BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                                   BindingFlags.SetProperty,
                                   null, retObj,
                                   new object[] { val });
                }
            }

            // Cleared after all assignments, so the new object starts out unchanged.
            if (typeof(PersistData).IsAssignableFrom(t))
            {
                ((PersistData)retObj).Dirty = false;
                ((PersistData)retObj).KeyValueChanged = false;
            }

            return retObj;
        }

        internal static void FillParameterValues(object entity, IDataParameterCollection paramList)
        {
            Type t = entity.GetType();

            foreach (IDataParameter param in paramList)
            {
                string paramname = param.ParameterName.Substring(1);
                MemberInfo[] members = t.GetMember(paramname,
                                                   MemberTypes.Property,
                                                   BindingFlags.Public |
                                                   BindingFlags.NonPublic |
                                                   BindingFlags.Instance);

                object val = ((PropertyInfo)members[0]).GetValue(entity, null);

                if (val is string)
                {
                    if (members[0].IsDefined(typeof(FormatAsPhoneAttribute), true))
                    {
                        val = PatientEnumExtensionHelper.StripPhone((string)val);
                    }
                    else if (members[0].IsDefined(typeof(FormatAsSsnAttribute), true))
                    {
                        val = PatientEnumExtensionHelper.StripSSN((string)val);
                    }
                    else if (members[0].IsDefined(typeof(FormatAsZipAttribute), true))
                    {
                        val = PatientEnumExtensionHelper.StripZip((string)val);
                    }
                }

                SetParameterValue(param, val);
            }
        }

        internal static void SetParameterValue(IDataParameter param, object theValue)
        {
            // A null value goes as string.Empty when DbType is String or 0 (AnsiString), and as
            // DBNull otherwise.
            if (theValue == null)
            {
                if (param.DbType == DbType.String || param.DbType == 0)
                    theValue = string.Empty;
                else
                    theValue = DBNull.Value;
            }
            else
            {
                var t = theValue.GetType();

                if (t.IsEnum)
                {
                    // For example, a byte-based enum with value 3 becomes byte 3, and ByteAsShort
                    // then turns that into short 3.
                    theValue = Convert.ChangeType(theValue, Enum.GetUnderlyingType(t));
                }

                // fix for Veltalin, veltalin driver does not like unsigned bytes
                theValue = ByteAsShort(theValue);
            }

            param.Value = theValue;
        }

        /// <summary>
        /// The one rule for a byte (or a byte enum's value), whichever path sends it: the ODBC drivers take
        /// no unsigned byte, so it goes as a short of its unsigned value and a byte column keeps 128-255.
        /// </summary>
        internal static object ByteAsShort(object value)
        {
            // Byte 200 is sent as short 200; any other type, including sbyte and null, is returned
            // unchanged.
            return value is byte b ? (object)(short)b : value;
        }

        internal static bool IsMappedColumn(Type t, string columnName)
        {
            // The name comparison ignores case and covers only _primaryTableColumns, so key and
            // foreign columns do not count as mapped.
            return GenerateInfoStruct(t)._primaryTableColumns.Any(c => string.Equals(c.ColumnName, columnName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Adds one parameter for each ConstantColumnParameter attribute on the class, named "@"
        /// plus the column name, with the DbType chosen from the constant's runtime type. The
        /// constant must not be null, because its type is read.
        /// </summary>
        internal static void AddConstantColumnParameters(Type t, IDbCommand cmd)
        {
            if (t.IsDefined(typeof(ConstantColumnParameterAttribute), true))
            {
                ConstantColumnParameterAttribute[] params2add =
                    (ConstantColumnParameterAttribute[])t.GetCustomAttributes(
                                                                              typeof(ConstantColumnParameterAttribute), true);

                foreach (ConstantColumnParameterAttribute attr in params2add)
                {
                    // A column that the class also maps is written from its member, once.
                    if (IsMappedColumn(t, attr.ConstantColumnName))
                        continue;
                    IDbDataParameter p = cmd.CreateParameter();
                    p.ParameterName = "@" + attr.ConstantColumnName;
                    p.SourceColumn = attr.ConstantColumnName;
                    p.DbType =
                        CommandGeneratorBase.ConvertSystemTypeToDbType(attr.ConstantColumnValue.GetType());
                    SetParameterValue(p, attr.ConstantColumnValue);
                    cmd.Parameters.Add(p);
                }
            }
        }

        /// <summary>
        /// Values are matched to parameters by position, so keyvalues must follow the same order as
        /// paramList and be at least as long. A null value is assigned as null, not DBNull.
        /// </summary>
        internal static void FillParameterValues(object[] keyvalues, IDataParameterCollection paramList)
        {
            int index = 0;

            foreach (System.Data.IDataParameter param in paramList)
            {
                var value = keyvalues[index++];
                // Enums go by their underlying integral value, as the entity overload sends them.
                value = value is Enum ? Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType())) : value;
                param.Value = ByteAsShort(value);
            }
        }

        /// <summary>
        /// Keyed by entity type and only ever added to, so each type's metadata lives for the life
        /// of the process. All access goes through the lock in GenerateInfoStruct.
        /// </summary>
        private static Dictionary<Type, EntityInfoStruct> _cachedStructures = new Dictionary<Type, EntityInfoStruct>();
    }
}

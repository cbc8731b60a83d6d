/*
 * Maps a property to a column of another table, reached through one or more foreign key columns.
 */
using System;

namespace Rallato.Persist
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class ForeignColumnAttribute : Attribute
    {
        private readonly string _tableName;
        public ForeignColumnAttribute(string foreignTableName,string columnName, string[] foreignKeyColumnNames)
        {
            _tableName = foreignTableName;
            Name = columnName;
            ForeignKeyColumnNames = foreignKeyColumnNames;
        }

        /// <summary>
        /// The single-key form wraps the one column name in a one-element array.
        /// </summary>
        public ForeignColumnAttribute(string foreignTableName, string columnName, string foreignKeyColumnName)
        {
            _tableName = foreignTableName;
            Name = columnName;
            ForeignKeyColumnNames = new[] {foreignKeyColumnName};
        }

        /// <summary>
        /// Adds "admin." in front of the stored name on each read, so pass the bare name: "Orders"
        /// becomes "admin.Orders".
        /// </summary>
        public string TableName => "admin." + _tableName;

        public string[] ForeignKeyColumnNames { get; }

        public string Name { get; }
    }
}

/*
 * Marks a property as referring to a column of another table, whose name is returned with an
 * "admin." prefix, so "Orders" reads back as "admin.Orders".
 */
using System;

namespace Rallato.Persist
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class ForeignKeyAttribute : Attribute
    {
        private readonly string _tableName;
        public ForeignKeyAttribute(string foreignTableName, string foreignColumName)
        {
            _tableName = foreignTableName;
            ForeignColumnName = foreignColumName;
        }

        public string ForeignTableName => "admin." + _tableName;

        public string ForeignColumnName { get; }
    }
}

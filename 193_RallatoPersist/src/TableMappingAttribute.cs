/*
 * Maps a class to a table name; Name adds an "admin." prefix on each read, so "Users" yields
 * "admin.Users".
 */
using System;

namespace Rallato.Persist
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class TableMappingAttribute : Attribute
    {
        private readonly string _name;

        public TableMappingAttribute(string name)
        {
            _name = name;
        }

        public string Name => "admin." + _name;
    }
}

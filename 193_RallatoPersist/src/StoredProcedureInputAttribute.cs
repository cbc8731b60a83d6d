/*
 * Maps a property to a named stored procedure input and records its ordinal position, leaving the
 * ad hoc range Unset.
 */
using System;
namespace Rallato.Persist
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class StoredProcedureInputAttribute : ColumnMappingAttribute
    {
        public StoredProcedureInputAttribute(string name, int ordinalIndex) : base(name)
        {
            OrdinalIndex = ordinalIndex;
        }

        public int OrdinalIndex { get; }
    }
}

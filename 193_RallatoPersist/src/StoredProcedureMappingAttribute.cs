/*
 * Maps a class to a stored procedure name, which inherits the "admin." prefix from table mapping.
 */
using System;

namespace Rallato.Persist
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class StoredProcedureMappingAttribute : TableMappingAttribute
    {
        public StoredProcedureMappingAttribute(string name) : base(name)
        {
        }
    }
}

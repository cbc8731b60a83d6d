/*
 * Extends column mapping with a target DbType and a length; the constructor is marked Obsolete, so
 * each use is flagged at build time, and the ad hoc range stays Unset.
 */
using System;
using System.Data;

namespace Rallato.Persist
{
    public class CovertColumnToTypeAttribute : ColumnMappingAttribute
    {
        [Obsolete("I haven't really implemented full support for this yet, you can use it just be aware you will probably have to flesh it out a bit.")]
        public CovertColumnToTypeAttribute(string columnName, DbType eDbType, ushort length) : base(columnName)
        {
            EDbType = eDbType;
            Length = length;
        }

        public DbType EDbType { get;  }

        public ushort Length { get; }
    }
}

/*
 * Adds a definition row through the admin.add_definition stored procedure and reads the generated
 * byte id back from its output parameter. A caller may lend an open connection, which is used as
 * is and not closed here. Otherwise a connection is opened here and closed and disposed in the
 * finally block.
 */
using Rallato.Common;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using System;
using System.Linq;

namespace Rallato.PORep.Misc
{
    internal static class DefSaver
    {
        internal static bool Insert(EDefTypes eDefType, string description, ref byte newDefId, IConnection existingConnection = null)
        {
            // Zeroed first, so through the ref argument the caller's variable already reads 0 if
            // the procedure throws.
            newDefId = 0;
            IConnection conn = existingConnection != null ? existingConnection : Manager.GetNewConnection();
            try
            {
                var parms = new[]
                {
                    new SPParamTuple("def_type", (sbyte)eDefType),
                    new SPParamTuple("descript", description),
                    new SPParamTuple("newId", 0, System.Data.ParameterDirection.Output)
                };
                conn.ExecuteStoredProc("admin.add_definition", parms);
                var parm = parms.FirstOrDefault(p => p.Name.Equals("newId", StringComparison.OrdinalIgnoreCase));
                newDefId = parm != null ? Convert.ToByte(parm.Value) : (byte)0;
            }
            finally
            {
                if (existingConnection == null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
            // Success means a nonzero id came back; a missing newId parameter and a returned 0
            // both give false.
            return newDefId != (byte)0;
        }
    }
}

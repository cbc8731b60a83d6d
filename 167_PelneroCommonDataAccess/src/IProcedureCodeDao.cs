/*
 * Declares loading the full list of procedure codes.
 */
using System.Collections.Generic;
using Pelnero.Common.Entities;

namespace Pelnero.Common.DataAccess
{
	public interface IProcedureCodeDao
	{
        List<ProcedureCode> GetProcedureCodes();
    }
}

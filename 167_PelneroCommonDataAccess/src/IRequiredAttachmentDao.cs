/*
 * Declares listing attachment requirements and procedure codes, saving one requirement on a
 * caller-supplied connection, and deleting requirements by a list of ids.
 */
using Pelnero.Common.Entities;
using Rallato.Persist.Common;
using System.Collections.Generic;

namespace Pelnero.Common.DataAccess
{
	public interface IRequiredAttachmentDao
	{
		List<RequiredAttachment> GetAllRequirements();

        List<ProcedureCode> GetProcedureCodes();

        bool Save(IConnection conn, RequiredAttachment requiredAttachment);

		void Delete(List<int> idList);
	}
}

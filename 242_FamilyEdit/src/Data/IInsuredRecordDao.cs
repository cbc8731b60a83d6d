using System.Collections.Generic;
using Rallato.Persist.Common;

namespace FamilyEdit.Data
{

	/// <summary>
	/// Checks whether a patient appears as the insured for any of the given patients.
	/// </summary>
	public interface IInsuredRecordDao
	{
		/// <summary>
		/// Determines if a Patient Id passed in exsits as an insured the InsuredRecord
		/// </summary>
		/// <param name="insuredId">A pt id of type int</param>
		/// <param name="patIdList">is the list of group plan ptids need to find out if they are mentioned as *SI*</param>
		/// <param name="con">An open connection to the database</param>
		/// <returns>false or true</returns>
		bool IsPatientFound(int insuredId, List<int> patIdList, IConnection con);
	    }
	}

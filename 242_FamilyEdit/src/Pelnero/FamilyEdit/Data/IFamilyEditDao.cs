using FamilyEdit.Data;
using Rallato.Common;
using Rallato.FilterInterface.PhoneNumber;
using Rallato.Persist.Common;
using Rallato.Common.Enums;
using Rallato.Common.Financial;
using Rallato.Common.Patient;

namespace Pelnero.FamilyEdit.Data
{
	/// <summary>
	/// New Unit of Work pattern shall implement this interface with nothing else. 
	/// It must know nothing of Models, ViewModels, Services. Look out for Dependency Injection. 
	/// Also, if it's all Database calls, it's a DAO.
	/// </summary>
	public interface IFamilyEditDao
	{

		/// <summary>
		/// The warning checks used by family edit.
		/// </summary>
		IFamilyEditWarningDao FamilyEditWarningDao { get; }
		/// <summary>
		/// Patient data holder.
		/// </summary>
		IPatientInfoDao PatientInfoDao { get; }

	}
}

using Rallato.Persist.Common;

namespace FamilyEdit.Data
{

	/// <summary>
	/// Moves credit card token rows between guarantor ids. The destination id comes first, unlike
	/// IAccountSubmissionsDao.
	/// </summary>
	public interface ICreditCardTokenDao
	{
		
		/// <summary>
		/// Updates the CreditCardToken table with the new GuarId
		/// </summary>
		/// <param name="destinationGuarantorId"></param>
		/// <param name="guarId"></param>
		/// <param name="con">This should be a transaction</param>
		/// <returns></returns>
		bool UpdateCreditCardTokenGuarId(int destinationGuarantorId, int guarId, IConnection con);
		}
	}

/*
 * Exposes a read-only sequence of family member patients.
 */
using System.Collections.Generic;
using Rallato.POAssist.Account;

namespace Rallato.AccountAPI.Payments
{
	public interface IFamilyMembersProvider
	{
		IEnumerable<ITransactionPatient> FamilyMembers { get; }
	}
}

using System.Collections.Generic;
using FamilyEdit.DTO;

namespace FamilyEdit.Business
{
	/// <summary>
	/// Per-provider sums of a patient's adjustment amounts, gathered from the ledger while a
	/// family is edited; OffsettingAdjustments books one offsetting pair per provider balance.
	/// </summary>
	public class AdjustmentEditor
	{
		private readonly List<ProviderBalanceDto> _providerBalances = new List<ProviderBalanceDto>();

		public IEnumerable<ProviderBalanceDto> ProviderBalances => _providerBalances;

		public void Clear()
		{
			_providerBalances.Clear();
		}

		public void AddAdjustment(string providerId, decimal amount)
		{
			ProviderBalanceDto balance = _providerBalances.Find(b => b.ProviderId == providerId);
			if (balance == null)
			{
				balance = new ProviderBalanceDto(providerId);
				_providerBalances.Add(balance);
			}
			balance.Balance += amount;
		}
	}
}

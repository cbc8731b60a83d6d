/*
 * Returns a new StatusView as the IStatusView on every call to Make, with no container involved.
 */
namespace Pelnero.Common.Main.Factories.BillingStatements
{
	using Pelnero.BillingStatements.Entities;
	using Pelnero.BillingStatements.UI;
	using Brivino.Core;

	/// <summary>
	/// StatusPresenterFactory.
	/// </summary>
	public class StatusPresenterFactory : IFactory<IStatusView>
	{
		/// <inheritdoc />
		public IStatusView Make()
		{
			return new StatusView();
		}
	}
}

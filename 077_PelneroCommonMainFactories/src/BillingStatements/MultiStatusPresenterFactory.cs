/*
 * Makes an IMultiStatusView by constructing MultiStatusView directly, without Ninject, so each
 * Make call returns a new view.
 */
using Pelnero.BillingStatements;
using Pelnero.BillingStatements.UI;
using Brivino.Core;

namespace Pelnero.Common.Main.Factories.BillingStatements
{
	public class MultiStatusPresenterFactory : IFactory<IMultiStatusView>
	{
		public IMultiStatusView Make()
		{
			return new MultiStatusView();
		}
	}
}

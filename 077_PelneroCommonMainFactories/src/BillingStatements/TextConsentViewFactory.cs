/*
 * Returns a new TextConsentView as the ITextConsentView on every call to Make, without any
 * dependency container.
 */
namespace Pelnero.Common.Main.Factories.BillingStatements
{
	using Pelnero.BillingStatements.UI;
	using Pelnero.BillingStatements.VerifyStatements.ViewModels;
	using Brivino.Core;

	/// <summary>
	/// TextConsentViewFactory.
	/// </summary>
	public class TextConsentViewFactory : IFactory<ITextConsentView>
	{
		/// <inheritdoc />
		public ITextConsentView Make()
		{
			return new TextConsentView();
		}
	}
}

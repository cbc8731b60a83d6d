/*
 * Reuses the save-settings bindings, but routes messages to the console and swaps Express and
 * QuickBill calls for the local conversion services.
 */
namespace Pelnero.Common.Main.Factories.BillingStatements
{
	using Pelnero.BillingStatements.Submission;
	using Brivino.Core;
	using Brivino.Pos.Core.Message;
	using Brivino.TriPos.Api.Express;

	/// <summary>
	/// Creation factory for SaveQuickBillSettingsController that reports messages to the console and uses conversion services.
	/// </summary>
	public class SaveQuickBillSettingsControllerWithConsoleMessagePresenterViewFactory : SaveQuickBillSettingsControllerFactory
	{
		/// <inheritdoc />
		protected override void Configure()
		{
			// The base bindings must exist before they can be removed. Each Unbind then drops
			// them, so the following Bind leaves a single binding instead of an ambiguous pair.
			base.Configure();
			this.Kernel.Unbind<IMessageView>();
			this.Kernel.Bind<IMessageView>().To<ConsoleMessagePresenterView>();
			this.Kernel.Unbind<IMessagePresenter>();
			this.Kernel.Bind<IMessagePresenter>().To<ConsoleMessagePresenter>();
			this.Kernel.Unbind<IExpressService>();
			this.Kernel.Bind<IExpressService>().To<ConversionExpressService>();
			this.Kernel.Unbind<IQuickBillService>();
			this.Kernel.Bind<IQuickBillService>().To<ConversionQuickBillService>();
		}
	}
}

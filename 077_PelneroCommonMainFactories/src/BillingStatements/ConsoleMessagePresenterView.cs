/*
 * Shows each message view model as a console line plus an Info log entry, and marks the shown
 * message as acknowledged.
 */
namespace Pelnero.Common.Main.Factories.BillingStatements
{
	using Brivino.Logging;
	using Brivino.Pos.Core.Message;
	using System;

	/// <summary>
	/// Console Message Presenter View.
	/// </summary>
	public class ConsoleMessagePresenterView : IMessageView
	{
		private readonly ILog Log = Logging.MakeLogger(typeof(ConsoleMessagePresenterView));

		/// <inheritdoc />
		public void View(MessageViewModel vm)
		{
			System.Console.WriteLine(vm.DisplayMessage);
			this.Log.Info(vm.DisplayMessage);
			// The result is set to OK at once, since nothing waits for a user to close a dialog.
			vm.Result = Brivino.Core.UI.BrivinoDialogResult.OK;
		}

		/// <inheritdoc />
		public void ViewModeless(MessageViewModel vm)
		{
		}

		/// <inheritdoc />
		public void CloseView()
		{
		}

		/// <inheritdoc />
		public void ExecuteOrInvoke(Action method)
		{
		}
	}
}

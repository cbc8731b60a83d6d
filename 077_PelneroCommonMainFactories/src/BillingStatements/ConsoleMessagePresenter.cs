/*
 * Reports messages without any dialog. Each method writes the message text to the console and to
 * this class's logger, at a level matching the method. Methods that must return a dialog result
 * give a fixed one, so callers never wait on a user.
 */
namespace Pelnero.Common.Main.Factories.BillingStatements
{
	using Brivino.Core;
	using Brivino.Core.Entities;
	using Brivino.Core.UI;
	using Brivino.Logging;

	/// <summary>
	/// Presents which message requests are going to be sent/viewed.
	/// </summary>
	public class ConsoleMessagePresenter : IMessagePresenter
	{
		private readonly ILog Log = Logging.MakeLogger(typeof(ConsoleMessagePresenter));

		/// <inheritdoc />
		public void DisplayErrorMessage(MessageDetails errorDetails)
		{
			System.Console.WriteLine(errorDetails.Message);
			this.Log.Error(errorDetails.Message);
		}

		/// <inheritdoc />
		public BrivinoDialogResult DisplayWarnMessage(MessageDetails messageDetails)
		{
			System.Console.WriteLine(messageDetails.Message);
			this.Log.Warn(messageDetails.Message);
			// No user is asked, so the warning is always reported as acknowledged.
			return BrivinoDialogResult.OK;
		}

		/// <inheritdoc />
		public BrivinoDialogResult WarnUserWithQuestion(MessageDetails messageDetails)
		{
			System.Console.WriteLine(messageDetails.Message);
			this.Log.Warn(messageDetails.Message);
			// The question is always answered Yes, so a caller's confirmation path always goes
			// ahead.
			return BrivinoDialogResult.Yes;
		}

		/// <inheritdoc />
		public void DisplayInfoMessage(MessageDetails messageDetails)
		{
			System.Console.WriteLine(messageDetails.Message);
			this.Log.Info(messageDetails.Message);
		}
	}
}

/*
 * Hands the notification flow to the use case on a background task, so Execute returns at once and
 * the caller never waits for the dialog.
 */
using Brivino.Core;
using System.Threading.Tasks;

namespace Pelnero.DorroRix.Education
{
	public interface INotificationController
	{
		void Execute(bool alwaysShow);
	}

	public class NotificationController : INotificationController
	{
		private readonly INotificationUseCase notificationUseCase;

		/// <summary>
		/// Nothing in this class assigns this factory; it is set from outside.
		/// </summary>
		public static IFactory<INotificationController> Factory { get; set; }

		public NotificationController(INotificationUseCase notificationUseCase)
		{
			this.notificationUseCase = notificationUseCase;
		}

		public void Execute(bool alwaysShow)
		{
			Task.Factory.StartNew(() => notificationUseCase.Execute(alwaysShow));
		}
	}
}

/*
 * Decides whether to show the notification dialog, then runs it. Execute loads pages and
 * indicators and logs an error if either list is empty. Otherwise it shows the dialog when
 * alwaysShow is set, or when the stored flag is on and the EMV lite DLL is found. After a dialog
 * that was not forced, the model's show flag, which the checkbox may have changed, is written back
 * so later runs follow it.
 */
using Pelnero.DorroRix.Education.Properties;
using Brivino.Gui.Mvvm;
using Brivino.Logging;
using Brivino.Pos.Core.Settings;
using System.Collections.Generic;
using System.Drawing;

namespace Pelnero.DorroRix.Education
{
	public interface INotificationUseCase
	{
		void TurnOffNotification();
		void Execute(bool alwaysShow);
	}

	public class NotificationUseCase : INotificationUseCase
	{
		private readonly INotificationDao notificationDao;
		private readonly INotificationView notificationView;
		private readonly IOptionsDao optionsDao;
		private readonly IFeatureInstalledDao featureInstalledDao;
		private readonly ILog log = Logging.MakeLogger(typeof(NotificationUseCase));

		public NotificationUseCase(INotificationDao notificationDao, INotificationView notificationView, IOptionsDao optionsDao, IFeatureInstalledDao featureInstalledDao)
		{
			this.notificationDao = notificationDao;
			this.notificationView = notificationView;
			this.optionsDao = optionsDao;
			this.featureInstalledDao = featureInstalledDao;
		}

		public void TurnOffNotification()
		{
			notificationDao.SetShowNotification(false);
		}

		public void Execute(bool alwaysShow)
		{
			var pages = notificationDao.LoadPages();
			var pageIndicators = notificationDao.LoadPageIndicators();

			if (ArePagesAndIndicatorsPresent(pages, pageIndicators))
			{
				if (ShowNotificationDialog(alwaysShow))
					LaunchNotificationDialog(pages, pageIndicators, alwaysShow);
			}
			else
			{
				log.Error("Missing Pages or Indicators");
			}
		}

		private void LaunchNotificationDialog(List<Image> pages, List<Image> pageIndicators, bool alwaysShow)
		{
			var model = new NotificationModel {Pages = pages, PageIndicators = pageIndicators, ShowCheckBoxOverride = !alwaysShow};
			var viewModel = CreateViewModel(model);

			((IViewable<NotificationViewModel>)notificationView).View(viewModel);

			// A forced show never touches the stored flag; its checkbox is also hidden through
			// ShowCheckBoxOverride.
			if (!alwaysShow)
				notificationDao.SetShowNotification(model.ShowNotification);
		}

		private bool ShowNotificationDialog(bool alwaysShow)
		{
			// Short-circuits: when alwaysShow is true, neither the setting nor the DLL is checked.
			return alwaysShow ||
			       (notificationDao.GetShowNotification() && featureInstalledDao.IsPowerPayLeEmvInstalled());
		}

		private static bool ArePagesAndIndicatorsPresent(List<Image> pages, List<Image> pageIndicators)
		{
			// Only counts are checked, so the lengths of the two lists are not compared with each
			// other.
			return pages.Count > 0 && pageIndicators.Count > 0;
		}

		private NotificationViewModel CreateViewModel(NotificationModel model)
		{
			return new NotificationViewModel(notificationView, model);
		}
	}
}

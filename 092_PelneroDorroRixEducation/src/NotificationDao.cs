/*
 * Keeps the show-notification flag in app settings under the DorroRix\Notifications section, and
 * loads the three tutorial page images and their three matching indicator images from embedded
 * resources.
 */
using Rallato.Shared.Nondb;
using System.Collections.Generic;
using System.Drawing;

namespace Pelnero.DorroRix.Education
{
	public interface INotificationDao
	{
		bool GetShowNotification();

		void SetShowNotification(bool show);
		List<Image> LoadPages();
		List<Image> LoadPageIndicators();
	}

	public class NotificationDao : INotificationDao
	{
		private const string DorroRix_Notifications_Section = @"DorroRix\Notifications";
		private const string Show_Notification = "Show";

		public bool GetShowNotification()
		{
			return ReadShowNotification();
		}

		public void SetShowNotification(bool show)
		{
			WriteShowNotification(show);
		}

		private void WriteShowNotification(bool show)
		{
			RegFuncs.WriteAppSettings(DorroRix_Notifications_Section, Show_Notification, show);
		}

		private bool ReadShowNotification()
		{
			// When no value is stored yet, the default of true lets the dialog show.
			return RegFuncs.GetAppSettingsBool(DorroRix_Notifications_Section, Show_Notification, true);
		}

		public List<Image> LoadPages()
		{
			// Order matters: entry i here pairs with entry i of LoadPageIndicators, because the
			// view model reads both lists with one page index. A resource that is not found
			// becomes a null entry, so the list still has three items.
			return new List<Image>
			{
				Properties.Resources.ResourceManager.GetObject("Page1") as Image, 
				Properties.Resources.ResourceManager.GetObject("Page2") as Image, 
				Properties.Resources.ResourceManager.GetObject("Page3") as Image,
			};
		}

		public List<Image> LoadPageIndicators()
		{
			return new List<Image>
			{
				Properties.Resources.ResourceManager.GetObject("PageNotify1") as Image, 
				Properties.Resources.ResourceManager.GetObject("PageNotify2") as Image, 
				Properties.Resources.ResourceManager.GetObject("PageNotify3") as Image,
			};
		}
	}
}

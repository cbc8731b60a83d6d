/*
 * Tracks the current page of the notification dialog and exposes the values the view binds to. All
 * of them derive from one index into the model's lists, so a change to CurrentPageIndex raises
 * notifications for every dependent property. Next moves forward until the last page, where it
 * closes the view instead. The settings command opens DorroRix settings and then closes the view.
 * The checkbox command stores the inverse of do-not-show in the model, which the use case reads
 * after the dialog.
 */
using Pelnero.DorroRix.Education.Properties;
using Rallato.Common;
using Brivino.Core.Entities;
using Brivino.Gui.Mvvm;
using Brivino.Pos.Core.Settings;
using System.Drawing;
using System.Windows.Input;

namespace Pelnero.DorroRix.Education
{
	public class NotificationViewModel : BaseViewModel
	{
		private readonly NotificationModel model;
		private int currentPageIndex;
		private ICommand nextCommand;
		private ICommand previousCommand;
		private ICommand launchSettingsCommand;
		private ICommand setDoNotShowCommand;

		public NotificationViewModel(IInvoker invoker, NotificationModel model) : base(invoker)
		{
			this.model = model;
		}

		public int CurrentPageIndex
		{
			get { return currentPageIndex; }
			set
			{
				// Returning early on an equal value skips redundant change notifications.
				if (currentPageIndex == value) return;
				currentPageIndex = value;
				NotifyPropertyChanged(nameof(CurrentPageIndex));
				NotifyPropertyChanged(nameof(CurrentPageIndicatorImage));
				NotifyPropertyChanged(nameof(CurrentPageImage));
				NotifyPropertyChanged(nameof(NextButtonText));
				NotifyPropertyChanged(nameof(PreviousButtonEnabled));
				NotifyPropertyChanged(nameof(ShowCheckBox));
				NotifyPropertyChanged(nameof(ShowSettingsButton));
			}
		}

		/// <summary>
		/// Each command is built on first access and cached in its field.
		/// </summary>
		public ICommand NextCommand =>
			nextCommand ?? (nextCommand = CommandFactory.Make<IClosable>(AdvanceToNextPage));

		public ICommand PreviousCommand =>
			previousCommand ?? (previousCommand = CommandFactory.Make(AdvanceToPreviousPage));

		public bool PreviousButtonEnabled
		{
			get { return currentPageIndex > 0; }
		}

		public string NextButtonText
		{
			get
			{
				// Checked before OnLastPage: with a single page, index 0 is both first and last,
				// so the text is "See what's changed!", never "Close".
				if (OnFirstPage()) return "See what's changed!";
				if (OnLastPage()) return "Close";
				return "Next";
			}
		}

		public Image CurrentPageImage
		{
			// The index runs from 0 to Pages.Count - 1, so PageIndicators must be at least as long
			// as Pages.
			get { return model.Pages[currentPageIndex]; }
		}

		public Image CurrentPageIndicatorImage
		{
			get { return model.PageIndicators[currentPageIndex]; }
		}

		public bool ShowCheckBox
		{
			get
			{
				// With three pages and a show that was not forced, this is true only at index 2.
				return ShowCheckBoxOverride() && OnLastPage();
			}
		}

		public bool ShowCheckBoxOverride()
		{
			return model.ShowCheckBoxOverride;
		}

		public bool ShowSettingsButton
		{
			get
			{
				return OnLastPage();
			}
		}
	
		public ICommand LaunchSettingsCommand =>
			launchSettingsCommand ?? (launchSettingsCommand = CommandFactory.Make<IClosable>(LaunchSettings));

		private void LaunchSettings(IClosable view)
		{
			SettingsController.Factory.Make().Execute(new DorroRixDataId(true));
			view.CloseView();
		}

		private void AdvanceToNextPage(IClosable view)
		{
			if (OnLastPage())
			{
				view.CloseView();
				return;
			}
			CurrentPageIndex++;
		}

		private void AdvanceToPreviousPage()
		{
			// There is no lower bound here; the Previous button is hidden at index 0.
			CurrentPageIndex--;
		}

		public ICommand SetDoNotShowCommand =>
			setDoNotShowCommand ?? (setDoNotShowCommand = CommandFactory.Make<bool>(SetDoNotShow));

		private void SetDoNotShow(bool show)
		{
			// The argument is the checkbox's Checked value, so ticking it sets ShowNotification to
			// false.
			model.ShowNotification = !show;
		}

		private bool OnLastPage()
		{
			// Only Pages.Count is used; with three pages the last index is 2.
			return CurrentPageIndex == model.Pages.Count - 1;
		}

		private bool OnFirstPage()
		{
			return currentPageIndex == 0;
		}
	}
}

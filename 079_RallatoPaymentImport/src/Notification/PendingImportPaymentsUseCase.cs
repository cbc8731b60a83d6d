/*
 * Decides whether to show the pending online payment notification and, if so, counts queued
 * payments on a BackgroundWorker first. Execute must run before the worker completes: it supplies
 * a WPF command factory when none was injected and builds the presenter that the completion
 * handler uses. Nothing runs when the service says the notification was dismissed for today or the
 * workstation override suppresses it. The worker counts and then sleeps InitializeWaitTime
 * milliseconds. Completion stores ResultCount, shows the presenter only for a positive count, and
 * sets IsBackgroundThreadComplete even when counting failed.
 */
using Rallato.Common.Mvvm;
using Rallato.PaymentImport.Entities;
using Brivino.Gui.Mvvm;
using System;
using System.ComponentModel;
using System.Threading;
namespace Rallato.PaymentImport.Notification
{
	public class PendingImportPaymentsUseCase
	{
		private readonly IShowPendingImportPaymentsNotificationService notificationService;
		private readonly IPendingImportPaymentsView view;
		private ICommandFactory commandFactory;
		private IPendingImportPaymentsPresenter pendingImportPaymentsPresenter;
		public bool IsBackgroundThreadComplete { get; private set; }
		/// <summary>
		/// Milliseconds the worker sleeps after counting; the default 2000 delays any notification
		/// by at least two seconds.
		/// </summary>
		public int InitializeWaitTime { get; set; } = 2000;

		public PendingImportPaymentsUseCase(IShowPendingImportPaymentsNotificationService notificationService, IPendingImportPaymentsView view, ICommandFactory commandFactory)
		{
			this.notificationService = notificationService;
			this.view = view;
			this.commandFactory = commandFactory;
		}

		public void Execute()
		{
			if (commandFactory == null)
			{
				commandFactory = new CommandFactoryWpf();
			}
			pendingImportPaymentsPresenter = new PendingImportPaymentsPresenter(view, notificationService, commandFactory);

			if (notificationService.ShowNotificationToday && !notificationService.IsThereAnOverrideToSuppressNotificationsOnThisWorkstation)
			{
				RunNotificationInBackground();
			}
		}

		/// <summary>
		/// Virtual, so a subclass can replace the background run.
		/// </summary>
		public virtual void RunNotificationInBackground()
		{
			BackgroundWorker worker = new BackgroundWorker();
			worker.DoWork += BackgroundWorker_DoWork;
			worker.RunWorkerCompleted += BackgroundWorker_RunWorkerCompleted;
			worker.RunWorkerAsync();
		}

		private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			int queuedImportPayments = notificationService.Count();
			e.Result = queuedImportPayments;

			WaitToGiveInitializeItemsTimeToLoadBeforeWeShowNotification();
		}

		private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Reading e.Result when Error is set would throw, so the error path only marks
			// completion.
			if (e.Error != null)
			{
				IsBackgroundThreadComplete = true;
				return;
			}
			ResultCount = ((int)e.Result);
			if (ResultCount > 0)
			{
				pendingImportPaymentsPresenter.Show(ResultCount);
			}
			IsBackgroundThreadComplete = true;
		}

		private void WaitToGiveInitializeItemsTimeToLoadBeforeWeShowNotification()
		{
			Thread.Sleep(InitializeWaitTime);
		}

		public int ResultCount { get; set; }
	}
}

/*
 * Loads the stored QuickBill settings, picks the default account and has
 * QuickBillSettingsPresenter show them beside the Worldpay settings. Execute collects the account
 * list, statement colors and default delivery method into one model for the presenter. Save and
 * HasUnsavedChanges work from the view model the view returns, which Execute supplies through the
 * presenter. Save checks both the QuickBill and Worldpay parts, runs the view model's save command
 * and briefly waits for its task.
 */
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.Daos;
using System.Collections.Generic;
using Brivino.Gui.Mvvm;
using Pelnero.BillingStatements.Submission;
using Rallato.Common.Security;
using Rallato.WorldpaySettings;
using Rallato.Common.Mvvm;
using Rallato.Common.QuickBill;
using Rallato.Common;
using System.Windows;
using Brivino.Core;
using Brivino.Core.Entities;
using static Pelnero.BillingStatements.Settings.QuickBillSettingsController;

namespace Pelnero.BillingStatements.Settings
{
	public class QuickBillSettingsUseCase
	{
		private readonly IQuickBillSettingsUserControl quickBillSettingsView;
		private readonly IWorldpaySettingsUserControl worldpaySettingsUserControl;
		private readonly IQuickBillStatementColorsDao quickBillStatementColorsDao;
		private readonly IQuickBillSettingsService quickBillSettingsService;
		private readonly IPermissionsUseCase permissionsUseCase;
		private readonly Rallato.Common.QuickBill.IQuickBillSettingsService settingsService;
		private readonly IMessagePresenter messagePresenter;
		/// <summary>
		/// Not readonly because Execute puts a WPF command factory here when none was passed in.
		/// </summary>
		private ICommandFactory commandFactory;

		public QuickBillSettingsUseCase(IQuickBillSettingsUserControl quickBillSettingsView, IWorldpaySettingsUserControl worldpaySettingsUserControl, IQuickBillStatementColorsDao quickBillStatementColorsDao, IQuickBillSettingsService quickBillSettingsService, IPermissionsUseCase permissionsUseCase, Rallato.Common.QuickBill.IQuickBillSettingsService settingsService, 
			IMessagePresenter messagePresenter, ICommandFactory commandFactory)
		{
			this.quickBillSettingsView = quickBillSettingsView;
			this.worldpaySettingsUserControl = worldpaySettingsUserControl;
			this.quickBillStatementColorsDao = quickBillStatementColorsDao;
			this.quickBillSettingsService = quickBillSettingsService;
			this.permissionsUseCase = permissionsUseCase;
			this.settingsService = settingsService;
			this.commandFactory = commandFactory;
			this.messagePresenter = messagePresenter;
		}

		public void Execute()
		{
			if (commandFactory == null)
			{
				commandFactory = new CommandFactoryWpf();
			}

			QuickBillSettings quickBillSettings = quickBillSettingsService.Load();
			QuickBillAccount quickBillAccount = GetCurrentAccount(quickBillSettings.QuickBillAccounts);

			// The id and password of the chosen account go into this data id, which the presenter
			// then copies onto the Worldpay view model.
			QuickBillDataId dataId = new QuickBillDataId();
			if (quickBillAccount != null)
			{
				dataId.AccountId = quickBillAccount.AccountId;
				dataId.Password = quickBillAccount.Password;
			}

			QuickBillSettingsPresenter presenter = new QuickBillSettingsPresenter(quickBillSettingsView, permissionsUseCase, commandFactory);
			presenter.Presents(worldpaySettingsUserControl.GetViewModel(), BuildModel(quickBillSettings, quickBillAccount, dataId));
		}

		/// <summary>
		/// The delivery method comes from the settings service's default, not from the account, and
		/// the colors are read fresh from the DAO on each call.
		/// </summary>
		private QuickBillSettingsModel BuildModel(QuickBillSettings quickBillSettings, QuickBillAccount currentAccount, QuickBillDataId dataId)
		{
			return new QuickBillSettingsModel
			{
				QuickBillSettings = quickBillSettings,
				CurrentAccount = currentAccount,
				DataId = dataId,
				StatementColors = quickBillStatementColorsDao.GetColors(),
				DeliveryMethod = settingsService.DefaultDeliveryMethod
			};
		}

		/// <summary>
		/// Find returns the first account with Default set. When none has it, including an empty
		/// list, a new account marked Default is returned without being added to the list, so the
		/// result is never null.
		/// </summary>
		private static QuickBillAccount GetCurrentAccount(List<QuickBillAccount> quickBillAccounts)
		{
			var account = quickBillAccounts.Find(a => a.Default);
			if (account == null)
			{
				account = new QuickBillAccount { Default = true };
			}

			return account;
		}

		public bool Save()
		{
			QuickBillSettingsViewModel viewModel = quickBillSettingsView.GetViewModel();
			// Either part invalid stops the save before anything runs: the user sees one message
			// and the method returns false.
			if (!viewModel.QuickBillSettingsAreValid || !viewModel.WorldpaySettingsViewModel.AreWorldpaySettingsValid)
			{
				messagePresenter.DisplayErrorMessage(new MessageDetails
				{
					Message = "You have invalid settings, please ensure you have filled out required fields."
				});
				return false;
			}

			viewModel.SaveCommand.Execute(new SaveWorldpayParameters
			{
				WorldpaySettingsUserControl = worldpaySettingsUserControl,
				ParentUserControl = quickBillSettingsView
			});

			// Waits at most 10000 ms (10 s) for the save task. After a timeout it returns whatever
			// SavedSuccessfully holds at that moment, and a faulted task makes Wait throw
			// AggregateException.
			viewModel.savingTask?.Wait(10000);

			return viewModel.SavedSuccessfully;
		}

		public bool HasUnsavedChanges()
		{
			return quickBillSettingsView.GetViewModel().HasUnsavedChanges();
		}
	}
}

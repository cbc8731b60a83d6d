/*
 * Entry point for showing the payment settings view. It makes sure a command factory exists, works
 * out whether the import settings tab needs a warning icon, and delegates to a new
 * PaymentSettingsPresenter on each call.
 */
using Pelnero.BillingStatements.Settings;
using Pelnero.Common.DataAccess;
using Rallato.Common.Mvvm;
using Rallato.PaymentSettings.Entities;
using Brivino.Gui.Mvvm;

namespace Rallato.PaymentSettings
{
	public class PaymentSettingsUseCase : IPaymentSettingsUseCase
	{
		private readonly IPaymentSettingsView paymentSettingsView;
		private ICommandFactory commandFactory;
		private readonly IUserInfoDao userInfoDao;
        private readonly IPracticePayFlipperDao practicePayFlipperDoa;

        public PaymentSettingsUseCase(IPaymentSettingsView paymentSettingsView, ICommandFactory commandFactory, IUserInfoDao userInfoDao, IPracticePayFlipperDao practicePayFlipperDoa)
		{
			this.paymentSettingsView = paymentSettingsView;
			this.commandFactory = commandFactory;
			this.userInfoDao = userInfoDao;
            this.practicePayFlipperDoa = practicePayFlipperDoa;
        }

        public void ShowSettingsTab(int paymentSettingsTab)
        {
            // A null factory is replaced once with a WPF one, and that factory is kept in the
            // field for later calls.
            if (commandFactory == null)
            {
                commandFactory = new CommandFactoryWpf();
            }
            // The warning shows when Load(1) returns an empty collection; for example, Count 0
            // gives true.
            var showWarningImportSettingsTab = userInfoDao.Load(1).Count <= 0;
            var p = new PaymentSettingsPresenter(paymentSettingsView, commandFactory, practicePayFlipperDoa);
            p.Present(paymentSettingsTab, showWarningImportSettingsTab);
        }
	}
}

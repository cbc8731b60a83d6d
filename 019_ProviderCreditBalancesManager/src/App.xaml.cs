/*
 * Starts the application. After base startup and Windows Forms visual style setup, it may attach
 * to the parent console, then asks the splash launcher for the main view under a module and
 * permission pair. When a view comes back, it creates four services, passes them to the main view
 * model and shows the view in a new window; otherwise the process exits.
 */
using Rallato.Common;
using Rallato.Common.Helpers;
using Rallato.Common.Security;
using Rallato.Common.WinInvoke;
using Rallato.Persist.Core;
using Rallato.Splash;
using ProviderCreditBalancesManager.Data;
using ProviderCreditBalancesManager.Helpers;
using ProviderCreditBalancesManager.ViewModels;
using ProviderCreditBalancesManager.Views;
using System;
using System.Linq;
using System.Windows;

namespace ProviderCreditBalancesManager
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        // Fields
        private object _isConsoleAttached;

        // Properties
        public IMainUnitOfWork UnitOfWork { get; private set; }
        /// <summary>
        /// These services are assigned in OnStartup only after the launcher returns a view, so they
        /// are null before that point.
        /// </summary>
        public IDialogLauncher DialogLauncher { get; private set; }
        public IOptionsProviderService OptionsProvider { get; private set; }
        public IDispatcherHelper DispatcherHelper { get; private set; }


        // Methods
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);

            // The /L switch, matched case-insensitively, attaches to the parent process's console
            // (-1, as in the Win32 AttachConsole call), so Console output reaches the launching
            // command window.
            if (e.Args.Any((a) => a.Equals("/L", StringComparison.OrdinalIgnoreCase)))
            {
                _isConsoleAttached = Kernel32.AttachConsole(-1);
                Console.WriteLine();
            }

            // ********** Open MainView Form using Splash screen **********
            ProviderCreditBalancesManager.Views.MainView View = Rallato.Splash.Startup.LaunchForm<ProviderCreditBalancesManager.Views.MainView>(EPelneroModule.ProviderCreditBalanceUtility, EPermission.AllocateCreditBalances, null, false);
            if (View != null)
            {
                // Retrieving Services
                OptionsProvider = Rallato.Common.OptionsProvider.Default;
                UnitOfWork = new MainUnitOfWork(Rallato.Persist.Core.Manager.GetNewConnection());

                // Creating Services
                DialogLauncher = new DialogLauncher();
                DispatcherHelper = new WPFDispatcherHelper();

                // Setting the DataContext for the Main View
                View.DataContext = new MainViewModel(UnitOfWork, OptionsProvider, DialogLauncher, DispatcherHelper);

                // Loading the Main View
                this.MainWindow = new Window() { Content = View, Title = "Provider Credit Balances Manager", Width = 900, Height = 600, MinWidth = 400, MinHeight = 250, WindowStartupLocation = WindowStartupLocation.CenterScreen };
                MainWindow.Show();
            }
            else
            {
                // No view came back from the launcher, so the process ends with exit code 0 and
                // opens no window.
                Environment.Exit(0);
            }
        }
    }
}

/*
 * Starts the chat app only when launched with the expected first argument, lets only one instance
 * run at a time through a named mutex, and requires a feature flag before it builds anything. Once
 * those checks pass, it builds the main window, creates its view model with the launch arguments
 * and the services that gather chat context, and shows the window. A failed check shows a message
 * and ends the process. A duplicate launch ends without a message. The mutex taken during startup
 * is kept in a field until exit.
 */
using System.Windows;
using Brivino.Logging;
using CXOneChatBot.Services;
using FeatuerFlipperHelper;
using Pelnero.Main.Logging;
using Pelnero.Tracing.EventTracking.Pelnero.SerialNumber;
using Rallato.Shared.Legacy;
using System.Linq;
using System.Threading;
using System.Windows.Threading;

namespace CXOneChatBot
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        private readonly ILog _log = Logging.MakeLogger(typeof(App));
        /// <summary>
        /// Holds the named mutex taken at startup so that ownership lasts until OnExit disposes it.
        /// It stays null until IsAnotherInstanceRunning runs.
        /// </summary>
        private Mutex _mutex;

        protected override void OnStartup(StartupEventArgs e)
        {
            const string authenticationToken = "LAUNCH_TOKEN_PLACEHOLDER";
            var launchContext = string.Empty;
            var clientModuleId = string.Empty;

            base.OnStartup(e);
            // The factory is assigned before ConfigureLogging runs.
            Logging.Factory = new LogFactory();
            Logging.ConfigureLogging();

            // With no arguments, or a first argument that is not exactly the token, the app shows
            // a message and stops.
            if (!e.Args.Any() || e.Args[0] != authenticationToken)
            {
                MessageBox.Show("Cannot run Pelnero Chat outside of Pelnero", "Pelnero Chat");
                ShutDownChat();
                return;
            }

            // The second and third arguments are optional. When either is absent, its value stays
            // an empty string.
            if (e.Args.Length >= 2)
            {
                launchContext= e.Args[1];
            }

            if (e.Args.Length >= 3)
            {
                clientModuleId = e.Args[2];
            }

            // This runs before the legacy initialization, so a duplicate launch exits without
            // initializing anything.
            if (IsAnotherInstanceRunning())
            {
                ShutDownChat();
                return;
            }

            LegacyFuncs.InitRallato32WithoutUIStartup();
            if (!FeatureFlipperHelper.IsFeatureEnabled("PelneroChatAvailable"))
            {
                MessageBox.Show("Pelnero Chat is not available.", "Pelnero Chat");
                ShutDownChat();
                return;
            }

            
            var mainWindow = new MainWindow();
            
            // The view model receives the launch arguments and a context service built with
            // concrete implementations of each dependency.
            var viewModel  = new MainWindowViewModel()
            {
                LaunchContext = launchContext,
                ClientModuleId = clientModuleId,
                ChatContextService = new ChatContextService
                {
                    PermissionsUseCase = new PermissionsUseCase(),
                    SerialNumberService = new SerialNumberService(),
                    ProviderService = new ProviderService(),
                    CustomerSupportPlanService = new CustomerSupportPlanService()
                }
            };
            
            mainWindow.DataContext = viewModel;

            mainWindow.Show();
        }
        
        protected override void OnExit(ExitEventArgs e)
        {
            DisposeMutex();
        }

        private void App_OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // Marking the exception handled stops the default crash. The error is logged, a
            // message is shown, and the process ends.
            e.Handled = true;
            _log.Error(e.Exception.Message, e.Exception);
            MessageBox.Show("Pelnero Chat has to close due to internal error: ");
            ShutDownChat();
        }
        private static void ShutDownChat()
        {
            // Shutdown asks the application to stop, and Environment.Exit then ends the process at
            // once with code 0. Because of this, the return statements after each call in
            // OnStartup are never reached.
            Application.Current.Shutdown();
            System.Environment.Exit(0);
        }

        private void DisposeMutex()
        {
            _mutex?.Dispose();
            _mutex = null;
        }

        private bool IsAnotherInstanceRunning()
        {
            // This requests initial ownership of the named mutex. createdNew is false when the
            // mutex already exists, which means another instance holds it.
            _mutex = new Mutex(true, "CxOneChatBotMutex", out var createdNew);
            return !createdNew;
        }
    }
}

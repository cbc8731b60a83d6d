/*
 * Runs the application as a single instance. A named mutex is created at startup, and a second
 * launch that finds it already present shuts down at once. The first instance sets up logging and
 * a Ninject kernel from AppModule. It then builds a borderless, topmost, draggable window hosting
 * MainView and attaches the kernel-backed view model locator before showing it. The mutex stays
 * alive until OnExit disposes it.
 */
using Pelnero.Common.DataAccess;
using Pelnero.Main.Logging;
using Rallato.Common;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.ReportManager.Core;
using Rallato.Splash;
using Brivino.Logging;
using Ninject;
using Ninject.Modules;
using ReportManager.PAImportUtility.Services;
using System;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace ReportManager.PAImportUtility {
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App : Application {
		private Mutex _instanceMutex;

		protected override void OnStartup(StartupEventArgs e) {
			// createdNew is false when a mutex with this name already exists; initial ownership is
			// granted only to the instance that created it.
			_instanceMutex = new Mutex(true, "Pelnero.Report.PA.Import", out bool createdNew);
			if (!createdNew) {
				_instanceMutex?.Dispose();
				Application.Current.Shutdown();
				return;
			}

			base.OnStartup(e);

			// The using declaration disposes the session when OnStartup returns, which is after
			// the window has been shown.
			using var session = new OpenDummySession();
			Logging.Factory = new LogFactory();
			Logging.ConfigureLogging();
			var diContainer = new StandardKernel(new AppModule());

			var window = new Window {
				Title = global::ReportManager.PAImportUtility.Properties.Resources.Title,
				SizeToContent = SizeToContent.WidthAndHeight,
				WindowStyle = WindowStyle.None,
				AllowsTransparency = true,
				Icon = GetAppIcon(),
				Topmost = true,
				WindowStartupLocation = WindowStartupLocation.CenterScreen,
				ResizeMode = ResizeMode.NoResize,
				Content = new Views.MainView()
			};
			MainWindow = window;
			ViewModelLocator.Init(window, diContainer);
			// With WindowStyle.None there is no title bar, so a left-button press anywhere on the
			// window starts a drag.
			window.MouseLeftButtonDown += (s, args) => window.DragMove();
			window.Show();
			window.Activate();
		}

		protected override void OnExit(ExitEventArgs e) {
			_instanceMutex?.Dispose();
			base.OnExit(e);
		}

		private ImageSource GetAppIcon() {
			var bmp = new BitmapImage();
			bmp.BeginInit();
			bmp.UriSource = new Uri(@"pack://application:,,,/;component/Resources/icon.ico");
			bmp.EndInit();
			return bmp;
		}
	}
}

using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Entities;
using Microsoft.CSharp;
using Microsoft.Win32;
using Rallato.Common;
using Rallato.Shared.Nondb;
using Xunit;

namespace Pelnero.DorroRix.Education.Tests
{
    /// <summary>
    /// The DorroRix what's-new notice (needs a display: Xvfb). It shows by itself only where the
    /// PowerPay LE EMV EasyPay32.dll is installed in the suite's folder (General\ExePath); the choice
    /// is kept in the registry (Mono's file registry here).
    /// </summary>
    public class NotificationTests : IFactory<ISettingsController>, ISettingsController
    {
        private const string Section = @"Software\Pelnero Dental Systems, Inc.\Pelnero\DorroRix\Notifications";
        private readonly List<IDataId> settingsOpened = new List<IDataId>();

        public ISettingsController Make() => this;
        public SaveSettingsResult Execute(IDataId dataId)
        {
            settingsOpened.Add(dataId);
            return SaveSettingsResult.Saved;
        }

        private class Commands : Brivino.Gui.Mvvm.ICommandFactory
        {
            private class Command : System.Windows.Input.ICommand
            {
                private readonly Action<object> execute;
                public Command(Action<object> execute) => this.execute = execute;
                public event EventHandler CanExecuteChanged { add { } remove { } }
                public bool CanExecute(object parameter) => true;
                public void Execute(object parameter) => execute(parameter);
            }
            public System.Windows.Input.ICommand Make(Action execute) => new Command(p => execute());
            public System.Windows.Input.ICommand Make(Action execute, Func<bool> canExecute) => new Command(p => execute());
            public System.Windows.Input.ICommand Make<T>(Action<T> execute) => new Command(p => execute((T)p));
            public System.Windows.Input.ICommand Make<T>(Action<T> execute, Func<T, bool> canExecute) => new Command(p => execute((T)p));
        }

        /// <summary>
        /// Shows the notice and clicks Next until it closes, ticking "do not show again" on the last
        /// page or opening the settings there when asked; gives the clicks, 0 when it was not shown.
        /// Under Mono the controls' bound texts and visibility don't follow the view model (Mono's
        /// Binding ignores INotifyPropertyChanged), so clicks are counted rather than texts read.
        /// </summary>
        private int Walk(bool alwaysShow, bool tickDoNotShow, bool openSettings = false)
        {
            int clicks = 0;
            var view = new NotificationView();
            var useCase = new NotificationUseCase(new NotificationDao(), view, null, new FeatureInstalledDao());
            view.Shown += delegate
            {
                var next = (Button)view.Controls.Find("buttonNext", true)[0];
                while (view.Visible && clicks < 10)
                {
                    if (clicks == 2 && tickDoNotShow) ((CheckBox)view.Controls.Find("checkBoxDoNotShow", true)[0]).Checked = true;
                    if (clicks == 2 && openSettings)
                    {
                        // Shown on the last page on .NET through its binding (see above).
                        var settings = (Button)view.Controls.Find("buttonOpenSettingsNow", true)[0];
                        settings.Visible = true;
                        settings.PerformClick();
                    }
                    else next.PerformClick();
                    clicks++;
                    Application.DoEvents();
                }
            };
            useCase.Execute(alwaysShow);
            return clicks;
        }

        [Fact]
        public void NoticeShowsWhereTheEmvPluginIsInstalledUntilTurnedOff()
        {
            Brivino.Gui.Mvvm.BaseViewModel.CommandFactory = new Commands();
            SettingsController.Factory = this;
            Registry.CurrentUser.DeleteSubKeyTree(Section, false);
            string folder = Path.Combine(Path.GetTempPath(), "dorrorix-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                RegFuncs.WriteAppSettings("General", "ExePath", folder + Path.DirectorySeparatorChar);
                // Without the EMV EasyPay32.dll it stays hidden.
                Assert.Equal(0, Walk(false, false));

                var built = new CSharpCodeProvider().CompileAssemblyFromSource(
                    new CompilerParameters { OutputAssembly = Path.Combine(folder, "EasyPay32.dll") },
                    "[assembly: System.Reflection.AssemblyProduct(\"DorroRix.EmvLite\")] class EasyPay {}");
                Assert.False(built.Errors.HasErrors);
                Assert.Equal(3, Walk(false, false));
                Assert.True(new NotificationDao().GetShowNotification());

                // Open settings on the last page: the DorroRix settings open and the notice closes.
                Assert.Equal(3, Walk(false, false, openSettings: true));
                Assert.Single(settingsOpened);
                Assert.True(((DorroRixDataId)settingsOpened[0]).IsNew);

                Assert.Equal(3, Walk(false, true));
                Assert.False(new NotificationDao().GetShowNotification());
                Assert.Equal(0, Walk(false, false));
                // From the menu it always opens.
                Assert.Equal(3, Walk(true, false));
            }
            finally
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Pelnero Dental Systems, Inc.\Pelnero\General", true))
                    key?.DeleteValue("ExePath", false);
                Directory.Delete(folder, true);
            }
        }
    }
}

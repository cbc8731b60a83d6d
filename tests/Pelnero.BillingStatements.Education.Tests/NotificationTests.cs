using System;
using System.Windows.Forms;
using Brivino.Core;
using Microsoft.Win32;
using Xunit;

namespace Pelnero.BillingStatements.Education.Tests
{
    /// <summary>
    /// The electronic statements notice as 026 starts it (needs a display: Xvfb). The choice is kept
    /// in the registry (Mono's file registry here).
    /// </summary>
    public class NotificationTests : IFactory<INotificationController>
    {
        private NotificationUseCase useCase;
        public INotificationController Make() => new NotificationController(useCase);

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
        /// Shows the notice and clicks Next until it closes (ticking "do not show again" on the last
        /// page when asked); gives the number of clicks, 0 when it was not shown. Under Mono the
        /// buttons' texts and the box's visibility don't follow the view model (Mono's Binding
        /// ignores INotifyPropertyChanged), so the clicks are counted rather than the texts read.
        /// </summary>
        private int Walk(bool alwaysShow, bool tickDoNotShow)
        {
            int clicks = 0;
            var view = new NotificationView();
            useCase = new NotificationUseCase(new NotificationDao(), view, null);
            view.Shown += delegate
            {
                var next = (Button)view.Controls.Find("buttonNext", true)[0];
                var box = (CheckBox)view.Controls.Find("checkBoxDoNotShow", true)[0];
                while (view.Visible && clicks < 10)
                {
                    if (clicks == 6 && tickDoNotShow) box.Checked = true;
                    next.PerformClick();
                    clicks++;
                    Application.DoEvents();
                }
            };
            useCase.Execute(alwaysShow);
            return clicks;
        }

        [Fact]
        public void PagesAreShownUntilTheUserAsksNotToSeeThemAgain()
        {
            Brivino.Gui.Mvvm.BaseViewModel.CommandFactory = new Commands();
            NotificationController.Factory = this;
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\Pelnero Dental Systems, Inc.\Pelnero\eStatements\Notifications", false);

            // Seven pages: the seventh Next is Close.
            Assert.Equal(7, Walk(false, false));
            Assert.True(new NotificationDao().GetShowNotification());

            Assert.Equal(7, Walk(false, true));
            Assert.False(new NotificationDao().GetShowNotification());
            Assert.Equal(0, Walk(false, false));

            // Shown from the menu it always opens, and a tick there is not stored.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\Pelnero Dental Systems, Inc.\Pelnero\eStatements\Notifications", false);
            Assert.Equal(7, Walk(true, true));
            Assert.True(new NotificationDao().GetShowNotification());
        }
    }
}

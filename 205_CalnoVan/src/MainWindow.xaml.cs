/*
 * Hosts the main window. Outside the learning edition, the constructor initializes the IoC
 * container, sets a CalnoVanViewModel as DataContext and runs the startup progress dialog. In the
 * learning edition it shows a notice and shuts down instead. Any exception during setup shows its
 * message and also shuts down. A preview key handler maps Ctrl shortcuts to commands on the main
 * view model or on the view model behind the current page. Loading the window enables Windows
 * Forms visual styles.
 */
using System;
using System.Windows;
using System.Windows.Input;
using CalnoVan.View;
using Pelnero.Common.Main;
using Rallato.Shared.Legacy;

namespace CalnoVan
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // This is read for every key, so it needs the DataContext set by the constructor. The
            // shortcuts below use it to reach the current page's view model.
            object currentPageDataContext = ((ViewModel.CalnoVanViewModel)DataContext).CurrentPage.DataContext;
            // Modifiers must equal Control exactly, so Ctrl+Shift+N falls through. e.Handled is
            // never set, so the key still reaches the focused control.
            if (e.Key == Key.N && e.KeyboardDevice.Modifiers == ModifierKeys.Control)
            {
                ((ViewModel.CalnoVanViewModel)DataContext).MoveNextCommand.Execute(null);
            }
            else if (e.Key == Key.B && e.KeyboardDevice.Modifiers == ModifierKeys.Control)
            {
                ((ViewModel.CalnoVanViewModel)DataContext).MovePreviousCommand.Execute(null);
            }
            else if (e.Key == Key.U && e.KeyboardDevice.Modifiers == ModifierKeys.Control)
            {
                if (currentPageDataContext is ViewModel.BasicModels.IUndoPageViewModel)
                {
                    ((ViewModel.BasicModels.IUndoPageViewModel)currentPageDataContext).UndoSetupCommand.Execute(null);
                }
            }
            else if (e.Key == Key.C && e.KeyboardDevice.Modifiers == ModifierKeys.Control)
            {
                // Ctrl+C schedules on the appointment setup page and copies the configuration on
                // the workstation page. On any other page it does nothing.
                if (currentPageDataContext is ViewModel.PracticeAppointmentSetupViewModel)
                {
                    ((ViewModel.PracticeAppointmentSetupViewModel)currentPageDataContext).ScheduleCommand.Execute(null);
                }
                else if (currentPageDataContext is ViewModel.WorkstationConfigurationViewModel)
                {
                    ((ViewModel.WorkstationConfigurationViewModel)currentPageDataContext).CopyConfigurationCommand.Execute(null);
                }
            }
            else if (e.Key == Key.S && e.KeyboardDevice.Modifiers == ModifierKeys.Control)
            {
                if (currentPageDataContext is ViewModel.WorkstationConfigurationViewModel)
                {
                    ((ViewModel.WorkstationConfigurationViewModel)currentPageDataContext).UploadConfigurationCommand.Execute(null);
                }
            }
        }

        private void OnMainWindowLoaded(object sender, RoutedEventArgs e)
        {
            // Turns on themed rendering for Windows Forms controls or dialogs used from this WPF
            // app.
            System.Windows.Forms.Application.EnableVisualStyles();
        }

        public MainWindow()
        {
            try
            {
                InitializeComponent();

                if (!LearningEditionService.IsLearnEdition())
                {
                    // The container, the view model and the progress dialog are set up in this
                    // order, and only outside the learning edition.
                    IocContainer.Initialize();
                    this.DataContext = new ViewModel.CalnoVanViewModel();
                    StartupProgressDialog.Execute();
                }
                else
                {
                    MessageBox.Show("This feature is not available in the PELNERO Learning Edition.\r\n"
                                    + "To purchase a commercial version of PELNERO, please call 1-800-555-0100.");
                    Application.Current.Shutdown();
                }
            }
            catch (Exception ex)
            {
                // Any failure during setup shows only the exception message and then closes the
                // application.
                MessageBox.Show(ex.Message, "Error");
                Application.Current.Shutdown();
            }
        }
    }
}

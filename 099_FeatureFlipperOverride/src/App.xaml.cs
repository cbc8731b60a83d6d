/*
 * Entry point: initializes the native database layer with UI enabled, then builds the controller
 * through its factory and runs it; Main returns once the modal window closes.
 */
using System;
using Rallato.Common.Mvvm;
using Brivino.Gui.Mvvm;
using System.Runtime.InteropServices;
using System.Windows;

namespace FeatureFlipperOverride
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        [DllImport("Rallato32", EntryPoint = "RALLATO_InitializeDBEx")]
        private static extern void RALLATO_InitializeDBEx(bool uiEnabled);

        [STAThread]
        private static void Main()
        {
            RALLATO_InitializeDBEx(true);

            // Must be set before any view model exists, because the view models' command
            // properties call CommandFactory.Make.
            BaseViewModel.CommandFactory = new CommandFactory();

            var factory = new FeatureFlipperOverrideControllerFactory();
            FeatureFlipperOverrideController.Factory = factory;
            var sampleLoaderController = factory.Make();
            sampleLoaderController.Execute();
        }

    }
}

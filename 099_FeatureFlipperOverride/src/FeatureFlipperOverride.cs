/*
 * Builds the object graph. The factory creates a presenter over a new main window, DAO and message
 * provider, and wraps it in a controller. Execute then hands control to the presenter's
 * ShowUtility. The static Factory property starts with a default factory and can be replaced, as
 * Main does.
 */
using Brivino.Core;
using Rallato.Common.Forms;
using Rallato.Common.Mvvm;
using Brivino.Gui.Mvvm;
using Rallato.Persist.Core;
using Rallato.Common.Misc;
using System.Security.Cryptography;
using Rallato.PORep.Misc;
using Rallato.Persist.Common;
using Rallato.Common;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace FeatureFlipperOverride
{
    public class FeatureFlipperOverrideControllerFactory : IFactory<FeatureFlipperOverrideController>
    {
        public FeatureFlipperOverrideController Make()
        {
            // Each call builds a new window, DAO and message provider for the presenter it
            // creates.
            return new FeatureFlipperOverrideController(new FeatureFlipperOverridePresenter(new MainWindow(), new FeatureFlipperOverrideDao(), new MessageProvider()));
        }
    }

    public class FeatureFlipperOverrideController
    {
        public static IFactory<FeatureFlipperOverrideController> Factory { get; set; }
            = new FeatureFlipperOverrideControllerFactory();

        private FeatureFlipperOverridePresenter featureFlipperOverridePresenter;

        public FeatureFlipperOverrideController(FeatureFlipperOverridePresenter featureFlipperOverridePresenter)
        {
            this.featureFlipperOverridePresenter = featureFlipperOverridePresenter;
        }

        public void Execute()
        {
            // Returns only when the presenter's work ends, which includes the modal dialog when it
            // is shown.
            featureFlipperOverridePresenter.ShowUtility();
        }
    }
}

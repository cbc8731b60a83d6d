/*
 * Decides whether the window opens. ShowUtility builds or reuses the view model, asks the DAO for
 * run permission, and then either shows the view modally or shows a warning. The view model is
 * held in a static property, so every presenter in the process shares the first one created.
 */
using System;
using Brivino.Gui.Mvvm;
using Rallato.Common.Forms;

namespace FeatureFlipperOverride
{
    public class FeatureFlipperOverridePresenter
    {
        private IView<IFeatureFlipperOverrideViewModel> view;
        private readonly IFeatureFlipperOverrideDao dao;
        private readonly IMessageProvider messageProvider;
        public static IFeatureFlipperOverrideViewModel ViewModel { get; set; }

        public FeatureFlipperOverridePresenter(IView<IFeatureFlipperOverrideViewModel> view,
            IFeatureFlipperOverrideDao dao, IMessageProvider messageProvider)
        {
            this.view = view;
            this.dao = dao;
            this.messageProvider = messageProvider;
        }

        public void ShowUtility()
        {
            try
            {
                // The view model is built before the permission check, so its constructor's
                // feature query runs even when permission is then refused.
                var featureFlipperOverrideViewModel = MakeViewModel();
                if (dao.SecureUtilityCheck())
                {
                    view.View(featureFlipperOverrideViewModel);
                }
                else
                {
                    messageProvider.Show(new MessageDetails
                    {
                        Buttons = System.Windows.Forms.MessageBoxButtons.OK,
                        Icon = System.Windows.Forms.MessageBoxIcon.Warning,
                        Title = "Feature Flipper Override",
                        Text = "Utility security failed - unable to launch utility"
                    });
                }
            }
            catch(Exception ex)
            {
                // Exceptions from building the view model, from the permission check or from the
                // dialog end here and are only written to the console.
                Console.WriteLine("An error occurred displaying the utility: " + ex.Message);
            } 
        }

        private IFeatureFlipperOverrideViewModel MakeViewModel()
        {
            if (ViewModel == null)
                ViewModel = new FeatureFlipperOverrideViewModel(view, dao, messageProvider);
            return ViewModel;
        }
    }
}

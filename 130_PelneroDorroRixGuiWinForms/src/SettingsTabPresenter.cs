using FeatuerFlipperHelper;

namespace Pelnero.DorroRix.Gui.WinForms
{
    /// <summary>
    /// Decides which optional tabs the payment service settings window shows.
    /// </summary>
    public interface ISettingsTabPresenter
    {
        bool IsFeaturesTabVisible { get; }
    }

    /// <summary>
    /// The Features tab holds the pay features (Insurance Pay); it is shown where the practice's
    /// feature switch of the same name is on.
    /// </summary>
    public class SettingsTabPresenter : ISettingsTabPresenter
    {
        public bool IsFeaturesTabVisible
        {
            get { return FeatureFlipperHelper.IsFeatureEnabled("InsurancePay"); }
        }
    }

    public class SettingsTabPresenterFactory
    {
        public ISettingsTabPresenter Make()
        {
            return new SettingsTabPresenter();
        }
    }
}

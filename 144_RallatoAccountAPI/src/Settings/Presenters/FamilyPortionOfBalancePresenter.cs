namespace Rallato.AccountAPI.Settings.Presenters
{
    using Common.MVPCore;
    using System.Windows.Forms;

    using Views;
    using Models;
    using System;

    /// <summary>
    /// Presenter class for <see cref="IFamilyPortionOfBalanceView"/>
    /// </summary>
    public class FamilyPortionOfBalancePresenter : Presenter<IFamilyPortionOfBalanceView>
    {
        private readonly IFamilyPortionOfBalanceSettingSource _settings;

        /// <summary>
        /// Construct new FamilyPortionOfBalancePresenter instance
        /// </summary>
        /// <param name="view">An instance of IFamilyPortionOfBalanceView</param>
        /// <param name="settings">Settings source to display</param>
        public FamilyPortionOfBalancePresenter(IFamilyPortionOfBalanceView view, IFamilyPortionOfBalanceSettingSource settings)
            : base(view)
        {
            if (settings == null)
            {
                throw new ArgumentException("Settings source object can't be null.");
            }
            _settings = settings;
        }

        /// <summary>
        /// Called when interaction is starting.
        /// </summary>
        public override void OnInteractionStart()
        {
            base.OnInteractionStart();

            // The flag is read after Load so the view shows the stored value.
            _settings.Load();
            View.IsDisplayCreditAmountEnabled = _settings.IsDisplayCreditAmountEnabled;
        }

        /// <summary>
        /// Called when interaction is finished.
        /// </summary>
        /// <param name="dialogResult">Interaction result</param>
        public override void OnInteractionFinished(DialogResult dialogResult)
        {
            base.OnInteractionFinished(dialogResult);

            // Only OK writes and saves the flag. Any other result leaves the stored setting
            // unchanged.
            if (dialogResult == DialogResult.OK)
            {
                _settings.IsDisplayCreditAmountEnabled = View.IsDisplayCreditAmountEnabled;
                _settings.Save();
            }
        }
    }
}

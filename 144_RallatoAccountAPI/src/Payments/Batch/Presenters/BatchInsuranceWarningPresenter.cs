namespace Rallato.AccountAPI.Payments.Batch.Presenters
{
    using Rallato.AccountAPI.Payments.Batch.Views;
    using Pelnero.Common.Entities;
    using Brivino.Pos.Core.Settings;

    /// <summary>
    /// The BatchInsuranceWarningPresenter implements IBatchInsuranceWarningPresenter interface.
    /// </summary>
    public class BatchInsuranceWarningPresenter : IBatchInsuranceWarningPresenter
    {
        /// <summary>
        /// The settings controller.
        /// </summary>
        private readonly ISettingsController _settingsController;

        /// <summary>
        /// Initializes a new instance of the <see cref="BatchInsuranceWarningPresenter" /> class.
        /// </summary>
        public BatchInsuranceWarningPresenter() : this(Brivino.Pos.Core.Settings.SettingsController.Factory.Make())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BatchInsuranceWarningPresenter"/> class.
        /// </summary>
        /// <param name="settingsController">The settings controller.</param>
        public BatchInsuranceWarningPresenter(ISettingsController settingsController)
        {
            this._settingsController = settingsController;
        }

        /// <summary>
        /// Shows the warning.
        /// </summary>
        /// <param name="view">The view.</param>
        public void ShowWarning(IInsurancePayWarningView view)
        {
            // ShowDialog returns a nullable bool. Closing the window any other way gives false or
            // null, and then no setting changes.
            if (view.ShowDialog() == true)
            {
                // Runs only after the setup button was pressed, executing the settings controller
                // with a pay data id built from false.
                this._settingsController.Execute(new Rallato.Common.DorroRixDataId(false));
            }
        }

        /// <summary>
        /// Shows the warning.
        /// </summary>
        public void ShowWarning()
        {
            this.ShowWarning(new InsurancePayWarningView());
        }
    }
}

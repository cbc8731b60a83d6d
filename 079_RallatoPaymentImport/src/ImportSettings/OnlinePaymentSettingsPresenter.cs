/*
 * Builds the settings tab's view model from a loaded settings model and shows it through the view.
 * The editable values are placed twice: once in the bound properties and once in an
 * OriginalOnlinePaymentSettings snapshot. The view model compares the two to tell whether anything
 * changed since loading or since the last save.
 */
namespace Rallato.PaymentImport.ImportSettings
{
    using Brivino.Gui.Mvvm;
    using Brivino.Pos.Entities;
    using Rallato.PaymentImport.Entities;

    public class OnlinePaymentSettingsPresenter
    {
        private readonly IOnlinePaymentSettingsUserControl onlinePaymentSettingsView;
        private readonly ICommandFactory commandFactory;

        public OnlinePaymentSettingsPresenter(IOnlinePaymentSettingsUserControl onlinePaymentSettingsView, ICommandFactory commandFactory)
        {
            this.onlinePaymentSettingsView = onlinePaymentSettingsView;
            this.commandFactory = commandFactory;
        }

        public void Present(OnlinePaymentSettingsModel onlinePaymentSettingsModel)
        {
            onlinePaymentSettingsView.View(BuildViewModel(onlinePaymentSettingsModel));
        }

        private OnlinePaymentSettingsViewModel BuildViewModel(OnlinePaymentSettingsModel onlinePaymentSettingsModel)
        {
            // The property setters in this initializer run before OriginalSettings is assigned and
            // raise change notifications. Once the snapshot is set with equal values,
            // HasUnsavedChanges reports false. ShowEtransWarningMessage and the payment type list
            // are left out of the snapshot, so they never count as edits.
            return new OnlinePaymentSettingsViewModel(onlinePaymentSettingsView, commandFactory)
            {
                ApplyToPaymentAgreement = onlinePaymentSettingsModel.ApplyToPaymentAgreement,
                AutomaticallyImportOnlinePayments = onlinePaymentSettingsModel.AutomaticallyImportOnlinePayments,
                PaymentTypes = GetCreditPaymentTypes(onlinePaymentSettingsModel),
                SelectedPaymentDefinitionTypeId = onlinePaymentSettingsModel.SelectedPaymentDefinitionTypeId,
                AsPostedDate = onlinePaymentSettingsModel.AsPostedDate,
                OriginalSettings = new OriginalOnlinePaymentSettings()
                {
                    ApplyToPaymentAgreement = onlinePaymentSettingsModel.ApplyToPaymentAgreement,
                    AutomaticallyImportOnlinePayments = onlinePaymentSettingsModel.AutomaticallyImportOnlinePayments,
                    SelectedPaymentDefinitionTypeId = onlinePaymentSettingsModel.SelectedPaymentDefinitionTypeId,
                    AsPostedDate = onlinePaymentSettingsModel.AsPostedDate,
                    DisplayOnlinePaymentsNotificationOnThisMachine = onlinePaymentSettingsModel.DisplayOnlinePaymentsNotificationOnThisMachine
                },
                ShowEtransWarningMessage = onlinePaymentSettingsModel.ShowEtransWarningMessage,
                DisplayOnlinePaymentsNotificationOnThisMachine = onlinePaymentSettingsModel.DisplayOnlinePaymentsNotificationOnThisMachine
            };
        }

        private static System.Collections.Generic.List<IPaymentType> GetCreditPaymentTypes(OnlinePaymentSettingsModel onlinePaymentSettingsModel)
        {
            // A null or empty list gives a new empty list, so the view model always receives a
            // non-null list. A non-empty list is passed on as the same instance.
            if (onlinePaymentSettingsModel.PaymentTypes == null || onlinePaymentSettingsModel.PaymentTypes.Count == 0)
            {
                return new System.Collections.Generic.List<IPaymentType>();
            }

            return onlinePaymentSettingsModel.PaymentTypes;
        }
    }

    /// <summary>
    /// Holds the baseline of the five editable values. Save_Command overwrites it after a
    /// successful save.
    /// </summary>
    public class OriginalOnlinePaymentSettings
    {
        public bool ApplyToPaymentAgreement { get; set; }
        public bool AutomaticallyImportOnlinePayments { get; set; }
        public byte SelectedPaymentDefinitionTypeId { get; set; }
        public bool AsPostedDate { get; set; }
        public bool DisplayOnlinePaymentsNotificationOnThisMachine { get; set; }
    }
}

/*
 * Serves as the QuickBill module of payment settings: loading runs the settings use case only for
 * users with the ElectronicBillingSettings permission, and saving and the unsaved-changes check go
 * straight to that same use case.
 */
using Rallato.Common.Security;
using Rallato.PaymentSettings.Entities;
using Brivino.Core;

namespace Pelnero.BillingStatements.Settings
{
    public class QuickBillSettingsController : IPaymentSettingsModuleController
    {
        private readonly QuickBillSettingsUseCase quickBillSettingsUseCase;
        private readonly IPermissionsUseCase permissionsUseCase;
        public static IQuickBillSettingsControllerFactory Factory { get; set; }

        public QuickBillSettingsController(QuickBillSettingsUseCase quickBillSettingsUseCase, IPermissionsUseCase permissionsUseCase)
        {
            this.quickBillSettingsUseCase = quickBillSettingsUseCase;
            this.permissionsUseCase = permissionsUseCase;
        }

        /// <summary>
        /// Without the permission, Execute is skipped and the caller gets no signal.
        /// </summary>
        public void LoadSettings()
        {
            if (permissionsUseCase.CheckPermissions(EPermission.ElectronicBillingSettings))
            {
                quickBillSettingsUseCase.Execute();
            }
        }

        /// <summary>
        /// Save is not gated by the permission check, so it runs whether or not LoadSettings ran
        /// Execute.
        /// </summary>
        public bool SaveSettings()
        {
            return quickBillSettingsUseCase.Save();
        }

        public bool HasUnsavedChanges()
        {
            return quickBillSettingsUseCase.HasUnsavedChanges();
        }
    }
}

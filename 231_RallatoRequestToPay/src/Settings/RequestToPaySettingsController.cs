/*
 * Adapts the request-to-pay settings use case to the payment settings module contract. Loading and
 * the unsaved-changes check both require the PracticePaySetup permission. Without it, nothing is
 * loaded and no changes are reported, while saving goes straight to the use case.
 */
using Rallato.Common.Security;
using Rallato.PaymentSettings.Entities;
using Rallato.RequestToPay.Settings;

namespace Rallato.RequestToPay.Settings
{
    public class RequestToPaySettingsController : IPaymentSettingsModuleController
    {
        private readonly RequestToPaySettingsUseCase requestToPaySettingsUseCase;
        private readonly IPermissionsUseCase permissionsUseCase;

        public static IRequestToPaySettingsControllerFactory Factory { get; set; }

        public RequestToPaySettingsController(RequestToPaySettingsUseCase requestToPaySettingsUseCase, IPermissionsUseCase permissionsUseCase)
        {
            this.requestToPaySettingsUseCase = requestToPaySettingsUseCase;
            this.permissionsUseCase = permissionsUseCase;
        }

        public void LoadSettings()
        {
            if(permissionsUseCase.CheckPermissions(EPermission.PracticePaySetup))
                requestToPaySettingsUseCase.Execute();
        }

        /// <summary>
        /// Save does not check the permission.
        /// </summary>
        public bool SaveSettings()
        {
            return requestToPaySettingsUseCase.Save();
        }

        /// <summary>
        /// The permission is tested first, so the use case, whose Worldpay controller is created
        /// only by Execute, is not asked when LoadSettings skipped loading.
        /// </summary>
        public bool HasUnsavedChanges()
        {
            return permissionsUseCase.CheckPermissions(EPermission.PracticePaySetup)
                && requestToPaySettingsUseCase.HasUnsavedChanges();
        }
    }
}

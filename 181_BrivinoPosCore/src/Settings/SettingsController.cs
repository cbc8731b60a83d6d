/*
 * Opens the settings dialog for a data id when the user has the Settings permission. It builds a
 * presenter, and the settings use case loads the data and fills that presenter. The resulting view
 * model is shown in the view. After View returns, the controller reports the save result that the
 * view model holds.
 */
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Gui.Mvvm;
using Brivino.Pos.Core.PayFeatureService;
using Brivino.Pos.Core.Security;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.Settings
{
    public class SettingsController : ISettingsController
    {
        private readonly ISettingsUseCase settingsUseCase;
        private readonly ISettingsView settingsView;
        private readonly IMerchantSettingsPresenter merchantSettingsPresenter;
        private readonly IPermissionsService permissionsUseCase;
        private readonly IPayFeatureService payFeatureService;

        public static IFactory<ISettingsController> Factory { get; set; }

        public SettingsController(ISettingsUseCase settingsUseCase, 
            ISettingsView settingsView, IMerchantSettingsPresenter merchantSettingsPresenter, 
            IPermissionsService permissionsUseCase, IPayFeatureService payFeatureService)
        {
            this.settingsUseCase = settingsUseCase;
            this.settingsView = settingsView;
            this.merchantSettingsPresenter = merchantSettingsPresenter;
            this.permissionsUseCase = permissionsUseCase;
            this.payFeatureService = payFeatureService;
        }

        public SaveSettingsResult Execute(IDataId dataId)
        {
            // The permission check comes first, so an unauthorised caller gets NotAuthorized and
            // no presenter is built or view shown.
            if (!permissionsUseCase.CheckPermissions(EPermission.Settings))
            {
                return SaveSettingsResult.NotAuthorized;
            }
            // A new presenter is made on every call, so a view model from an earlier opening is
            // never reused.
            var settingsPresenter = new SettingsPresenter(merchantSettingsPresenter, payFeatureService);
            
            // This call fills the presenter through PresentSettings. GetViewModel returns null
            // until that has happened, so this order is needed.
            settingsUseCase.EditDorroRixSettings(dataId, settingsView, settingsPresenter, merchantSettingsPresenter);
            var viewModel = settingsPresenter.GetViewModel();
            settingsView.View(viewModel);
            // SaveResult starts as Unknown and only the view model's Ok command changes it, so a
            // dialog closed with Cancel reports Unknown.
            return viewModel.SaveResult;  
        }
    }
}

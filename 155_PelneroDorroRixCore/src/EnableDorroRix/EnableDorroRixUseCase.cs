/*
 * Turns on DorroRix by checking product registration, saving its settings and marking the product
 * activated, and also converts existing EMV assets to DorroRix. Both paths pass the same asset tag
 * from GetAssetValue to the registration service. EnableDorroRix requires the product to be
 * registered first and sets IsDorroRixActivated only after the settings save succeeds.
 * UpdatePPLEEmvAssetsToDorroRix sets that flag unconditionally. Results and failures go to the
 * message presenter or to the log.
 */
#region

using System;
using Pelnero.Common.Entities;
using Pelnero.Common.Services;
using Rallato.Common;
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Logging;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Entities;

#endregion

namespace Pelnero.DorroRix.Core.EnableDorroRix
{
    /// <summary>
    /// Use case for enabling DorroRix
    /// </summary>
    public class EnableDorroRixUseCase
    {
        public EnableDorroRixUseCase(IMessagePresenter messagePresenter, IProductRegistrationService productRegistrationService,
            ISettingsController settingsController, IOptionsDao optionsDao)
        {
            this.messagePresenter = messagePresenter;
            this.productRegistrationService = productRegistrationService;
            this.settingsController = settingsController;
            this.optionsDao = optionsDao;
        }

        /// <summary>
        /// Only RegisterProductException is caught, and it is shown to the user with its own
        /// message and action step; any other exception propagates to the caller.
        /// </summary>
        public void EnableDorroRix()
        {
            log.Info($"Enable DorroRix");
            try
            {
                TryEnableDorroRix();
            }
            catch (RegisterProductException e)
            {
                var details = BuildProductRegistrationExceptionMessage(e);
                messagePresenter.DisplayErrorMessage(details);
            }
        }

        /// <summary>
        /// upgrade user's existing ppleWW emv to dorrorix assets.
        /// mark the existing extraoptions.
        /// </summary>
        public void UpdatePPLEEmvAssetsToDorroRix()
        {
            log.Info($"Update PPLE EMV Assets To DorroRix");
            try
            {
                // The && short-circuits, so no activation call is made once the Siebel flag is
                // already true. The flag is set only when ActivateProduct returns true, so a false
                // result leaves it unset for a later attempt.
                if (!optionsDao.IsDorroRixActivatedInSiebel &&
                     productRegistrationService.ActivateProduct(GetAssetValue()))
                {
                    optionsDao.IsDorroRixActivatedInSiebel = true;
                }
            }
            catch (Exception e)
            {
                log.Error($"Activate DorroRix Asset failed with: [{e}]");
            }

            // Runs whether or not the Siebel activation succeeded.
            optionsDao.IsDorroRixActivated = true;
        }

        private string GetAssetValue()
        {
            return DorroRixWorldpayAssetTag;
        }

        private void TryEnableDorroRix()
        {
            log.Info($"Try to Enable DorroRix");
            if (productRegistrationService.IsProductRegistered(GetAssetValue()))
            {
                // A result other than Saved leaves the product neither activated nor flagged, and
                // this class shows no message for it.
                var saveResult = settingsController.Execute(new DorroRixDataId(false));
                if (saveResult == SaveSettingsResult.Saved)
                {
                    log.Info("Activate product: " + GetAssetValue());
                    // The return value of ActivateProduct is not checked on this path;
                    // IsDorroRixActivated is set regardless.
                    productRegistrationService.ActivateProduct(GetAssetValue());
                    optionsDao.IsDorroRixActivated = true;
                    log.Info("Product activated");
                }
            }
            else
            {
                // An unregistered product is reported to the user, and no settings are saved.
                var details = BuildDorroRixIsNotRegisteredMessage();
                messagePresenter.DisplayErrorMessage(details);
            }
        }

        private static MessageDetails BuildDorroRixIsNotRegisteredMessage()
        {
            return new MessageDetails
            {
                Title = BrivinoProductFactory.ApplicationName,
                Message =
                    @"You have not been registered for DorroRix. DorroRix cannot be enabled. You must first register and purchase an EMV (Chip card) enabled PINpad to continue.",
                ActionStep = @"Please call Pelnero Sales at 1-800-555-0100 to get registered and purchase your PINpad(s)."
            };
        }

        private static MessageDetails BuildProductRegistrationExceptionMessage(RegisterProductException ex)
        {
            return new MessageDetails
            {
                Title = BrivinoProductFactory.ApplicationName,
                Message = ex.Message,
                ActionStep = ex.ActionStep
            };
        }

        private readonly ILog log = Logging.MakeLogger(typeof(EnableDorroRixUseCase));

        private readonly IMessagePresenter messagePresenter;
        private readonly IProductRegistrationService productRegistrationService;
        private readonly ISettingsController settingsController;
        private readonly IOptionsDao optionsDao;
        private const string DorroRixAssetTag = "DorroRix";
        private const string DorroRixWorldpayAssetTag = "Worldpay - DorroRix";
    }
}

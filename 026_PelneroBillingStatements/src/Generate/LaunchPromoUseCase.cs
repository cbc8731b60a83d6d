/*
 * Opens the promo web page through the shell. The address is looked up from the URL service under
 * a fixed key and started as a shell process. Any exception from the lookup or the start is logged
 * and shown to the user as an error under a fixed title. It is not rethrown.
 */
using Pelnero.Common.Services.Url;
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Logging;
using System;
using Brivino.Pos.Entities;

namespace Pelnero.BillingStatements.Generate
{
    public class LaunchPromoUseCase : ILaunchPromoUseCase
    {
        private readonly IMessagePresenter _messagePresenter;
        private readonly IUrlService _urlService;
        protected const string PelneroErrorTitle = "Pelnero Dental Systems";
        private ILog _log = Logging.MakeLogger(typeof(LaunchPromoUseCase));

        public LaunchPromoUseCase(IUrlService urlService, IMessagePresenter messagePresenter)
        {
            _urlService = urlService;
            _messagePresenter = messagePresenter;
        }
        public void Execute()
        {
            try
            {
                var startInfo = new System.Diagnostics.ProcessStartInfo(_urlService.Get("quickbill_promo_site"));
                startInfo.UseShellExecute = true; //set to true to launch default browser instead of IE; fixes issue in Windows 11
                System.Diagnostics.Process.Start(startInfo);
            }
            catch (Exception e)
            {
                _log.Error("Failed to launch web browser.", e);
                _messagePresenter.DisplayErrorMessage(new MessageDetails { Title = PelneroErrorTitle, Message = "Failed to launch web browser." });
            }
        }
    }
}

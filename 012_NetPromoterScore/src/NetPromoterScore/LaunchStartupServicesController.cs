/*
 * Starts the startup tasks: it first runs the NPS use case with the injected collaborators, then
 * the auto-update status use case. The NPS step finishes before the auto-update step starts. The
 * auto-update step does its first check synchronously and leaves a repeating timer running after
 * Execute returns.
 */
using Pelnero.Common.DataAccess;
using Pelnero.Common.Entities;
using Brivino.Core;
using NetPromoterScore.Interfaces;

namespace NetPromoterScore
{
    public class LaunchStartupServicesController
    {
        public static IFactory<LaunchStartupServicesController> Factory { get; set; }

        private readonly IPasswordCheckService _passwordSystemService;
        private readonly IInternetConnectionService _internetConnectionService;
        private readonly INetPromoterScorePresenter _presenter;
        private readonly INetPromoterScoreDao _netPromoterScoreDao;
        private readonly IPendoNpsResourceService _pendoNpsResourceService;

        public LaunchStartupServicesController(
            IPasswordCheckService passwordSystemService, IInternetConnectionService internetConnectionService, INetPromoterScorePresenter presenter, INetPromoterScoreDao netPromoterScoreDao, IPendoNpsResourceService pendoNpsResourceService)
        {
            _passwordSystemService = passwordSystemService;
            _internetConnectionService = internetConnectionService;
            _presenter = presenter;
            _netPromoterScoreDao = netPromoterScoreDao;
            _pendoNpsResourceService = pendoNpsResourceService;
        }

        public void Execute()
        {
            // A new NPS use case is built on every Execute call from the same injected
            // dependencies.
            var netPromoterScoreUseCase = new NetPromoterScoreUseCase(_passwordSystemService, _internetConnectionService, _presenter, _netPromoterScoreDao);
            netPromoterScoreUseCase.Execute();

            // Created directly rather than injected. Its timer is started inside its Execute and
            // keeps the instance active after this method returns.
            var autoUpdateStatusUseCase = new AutoUpdateStatusUseCase();
            autoUpdateStatusUseCase.Execute();
        }
    }
}

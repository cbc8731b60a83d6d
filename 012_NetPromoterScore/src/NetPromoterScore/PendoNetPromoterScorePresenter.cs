/*
 * Builds the Pendo survey page and hands it to a newly made view. Present loads the snippet from
 * the resource service and replaces the user, practice and version placeholders with real values.
 * The result is stored in PageHtml. If the page is null or blank, nothing is shown. Otherwise a
 * view from the factory receives a view model holding the HTML and is shown modeless. Any failure
 * while building the page is logged and results in no survey.
 */
using Brivino.Core;
using Brivino.Logging;
using NetPromoterScore.Interfaces;
using System;

namespace NetPromoterScore
{
    public class PendoNetPromoterScorePresenter : INetPromoterScorePresenter
    {
        private const string HARDCODED_USER_ID = "USER_ID_PLACEHOLDER";
        private const string HARDCODED_PRACTICE_ID = "PRACTICE_ID_PLACEHOLDER";
        private const string HARDCODED_PELNERO_VERSION = "PELNERO_VERSION_PLACEHOLDER";

        private readonly ILog _log = Logging.MakeLogger(typeof(PendoNetPromoterScorePresenter));
        private readonly IFactory<INetPromoterScoreView> _netPromoterScoreViewFactory;
        private IPendoNpsResourceService _pendoNpsResourceService;
        public string PageHtml { get; set; }

        public PendoNetPromoterScorePresenter(
            IFactory<INetPromoterScoreView> netPromoterScoreViewFactory, IPendoNpsResourceService pendoNpsResourceService)
        {
            _netPromoterScoreViewFactory = netPromoterScoreViewFactory;
            _pendoNpsResourceService = pendoNpsResourceService;
        }

        public bool LoadHtml(string userId, string practiceId, string PelneroVersion)
        {
            PageHtml = GetHtml(userId, practiceId, PelneroVersion);
            // Whitespace-only HTML counts as a load failure, just like null from a caught
            // exception.
            return !string.IsNullOrWhiteSpace(PageHtml);
        }

        public string GetHtml(string userId, string practiceId, string pelneroVersion)
        {
            try
            {
                var staticHtml = _pendoNpsResourceService.GetPendoSnippetHtmlString();
                // A missing user id falls back to the machine name. User "u1" with practice "P9"
                // gives "u1 P9"; an empty user on machine "PC1" gives "PC1 P9".
                var userIdentity = (string.IsNullOrEmpty(userId) ? System.Environment.MachineName : userId) + " " + practiceId;
                // Each Replace substitutes every occurrence of its placeholder. A null replacement
                // value removes the placeholder rather than throwing.
                return staticHtml
                    .Replace(HARDCODED_USER_ID, userIdentity)
                    .Replace(HARDCODED_PRACTICE_ID, practiceId)
                    .Replace(HARDCODED_PELNERO_VERSION, pelneroVersion);
            }
            catch (Exception ex)
            {
                _log.Error("Error locating or loading the file PendoBase.html", ex);
                return null;
            }
        }

        public void Present(NetPromoterScoreRequest netPromoterScoreRequest)
        {
            if (!LoadHtml(netPromoterScoreRequest.UserId, netPromoterScoreRequest.PracticeId, netPromoterScoreRequest.PelneroVersion))
            {
                _log.Warn("NPS will not be shown. Base html text could not be loaded.");
                return;
            }

            _log.Info("Launching NPS survey...");
            // A fresh view is made on each Present call, and only the HTML is set; window and
            // screen sizes keep their view model defaults.
            _netPromoterScoreViewFactory.Make().ViewModeless(new NetPromoterScoreViewModel
            {
                PageHtml = PageHtml
            });
        }
    }
}

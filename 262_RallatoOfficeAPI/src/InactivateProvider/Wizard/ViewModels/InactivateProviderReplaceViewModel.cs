/*
 * View model for the replacement step: it reuses all of the wizard's bound state, but every time a
 * replacement provider is set it asks the presenter whether the wizard can advance.
 */
using Rallato.Office.API.InactivateProvider.Models;
using Rallato.Office.API.InactivateProvider.Wizard.Presenters;

namespace Rallato.Office.API.InactivateProvider.Wizard.ViewModels
{
    public class InactivateProviderReplaceViewModel : InactivateProviderViewModel
    {
        private readonly ReplaceProviderPresenter _presenter;
        private Provider _replacementProvider;

        /// <summary>
        /// Chains to the parameterless base constructor, so no context values are copied here.
        /// </summary>
        public InactivateProviderReplaceViewModel(ReplaceProviderPresenter presenter)
        {
            _presenter = presenter;
        }

        public override Provider ReplacementProvider
        {
            get { return _replacementProvider; }
            set
            { // new provider may change wizard navigation state
                Set(ref _replacementProvider, value);
                // This runs after Set has stored the new value. CanNext is recomputed even when
                // the same provider is assigned again.
                CanNext = _presenter.CanNext();
            }
        }
    }
}

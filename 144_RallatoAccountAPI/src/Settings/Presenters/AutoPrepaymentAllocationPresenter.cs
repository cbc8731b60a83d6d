/*
 * Presents the automatic prepayment allocation settings. On start it loads the source and gives
 * the view the providers ordered by ProviderId, the enabled flag and the stored provider. On an OK
 * result it copies the view's choices back and saves them.
 */
namespace Rallato.AccountAPI.Settings.Presenters
{
    using Common.MVPCore;

    using Views;
    using Models;
    using System;
    using System.Linq;

    /// <summary>
    /// Auto prepayment allocation setting's view presenter.
    /// </summary>
    public class AutoPrepaymentAllocationPresenter : Presenter<IAutoPrepaymentAllocationView>
    {
        /// <summary>
        /// Set once in the constructor, which rejects null with ArgumentException.
        /// </summary>
        private readonly Rallato.AccountAPI.Settings.Models.IAutoPrepaymentAllocationSource _settingsSource;

        /// <summary>
        /// Construct new AutoPrepaymentAllocationPresenter instance
        /// </summary>
        /// <param name="view">An instance of IAutoPrepaymentAllocationView</param>
        /// <param name="settingsSource">Settings source to display</param>
        public AutoPrepaymentAllocationPresenter(IAutoPrepaymentAllocationView view, IAutoPrepaymentAllocationSource settingsSource)
            : base(view)
        {
            if (settingsSource == null)
            {
                throw new ArgumentException("Settings source object can't be null.");
            }
            _settingsSource = settingsSource;
        }

        /// <summary>
        /// Interaction start event handler.
        /// </summary>
        public override void OnInteractionStart()
        {
            base.OnInteractionStart();

            // Load runs first so that Providers and the stored values are current before the view
            // reads them.
            _settingsSource.Load();
            View.SetProviders(_settingsSource.Providers.OrderBy(prov => prov.ProviderId).ToList());
            View.IsPrepaymentAllocationEnabled = _settingsSource.IsPrepaymentAllocationEnabled;            

            if (null != _settingsSource.AutoPrepaymentAllocationProvider)
            {
                View.AutoPrepaymentAllocationProvider = _settingsSource.AutoPrepaymentAllocationProvider;
            }
            else
            {
                // With no stored provider, the first provider in the source's own order is shown,
                // or null when there are none.
                View.AutoPrepaymentAllocationProvider = _settingsSource.Providers.FirstOrDefault();
            }

            return;
        }

        /// <summary>
        /// Interaction finished event handler.
        /// </summary>
        /// <param name="dialogResult">Dialog result form form</param>
        public override void OnInteractionFinished(System.Windows.Forms.DialogResult dialogResult)
        {
            base.OnInteractionFinished(dialogResult);

            // Any result other than OK discards the view's changes.
            if (dialogResult == System.Windows.Forms.DialogResult.OK)
            {
                // A null selection keeps the stored provider; the enabled flag is always copied
                // before Save.
                if (null != View.AutoPrepaymentAllocationProvider)
                {
                    _settingsSource.AutoPrepaymentAllocationProvider = View.AutoPrepaymentAllocationProvider;
                }
                _settingsSource.IsPrepaymentAllocationEnabled = View.IsPrepaymentAllocationEnabled;
                _settingsSource.Save();
            }
        }
    }
}

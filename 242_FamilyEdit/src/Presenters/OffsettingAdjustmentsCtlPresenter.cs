/*
 * Fills a view with charge and credit adjustment types and keeps the user's choice of each in a
 * settings source. OnInteractionStart loads the settings and the list of types, splits them by
 * IsChargeType and preselects the stored ids. OnInteractionFinished writes the selected ids back
 * and saves, but only when the dialog ended with OK.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Rallato.Common.Finance;
using Rallato.Common.MVPCore;
using FamilyEdit.Models;
using FamilyEdit.Views;

namespace FamilyEdit.Presenters
{
    public class OffsettingAdjustmentsCtlPresenter : Presenter<IOffsettingAdjustmentsCtl>
    {
        private readonly IAllocateBalanceSettingDataSource _settingsSource;

        public OffsettingAdjustmentsCtlPresenter(
            IOffsettingAdjustmentsCtl view,
            IAllocateBalanceSettingDataSource settingsSource)
            : base(view)
        {
            // A null settings source is rejected at construction with ArgumentException.
            if (settingsSource == null)
                throw new ArgumentException("Settings source object can't be null.");
            _settingsSource = settingsSource;
        }

        public override void OnInteractionStart()
        {
            base.OnInteractionStart();

            // Load must run before the stored type ids are read on the next lines.
            _settingsSource.Load();

            int chargeAdjustmentTypeId = _settingsSource.ChargeAdjustmentTypeId;
            int creditAdjustmentTypeId = _settingsSource.CreditAdjustmentTypeId;

            IList<IAdjustmentType> types = _settingsSource.LoadAdjustmentTypes();
            // These are deferred Where queries, so the view's lists are filtered each time they
            // are enumerated.
            IEnumerable<IAdjustmentType> chargeTypes = types.Where(t => t.IsChargeType);
            IEnumerable<IAdjustmentType> creditTypes = types.Where(t => t.IsChargeType == false);

            View.ChargeAdjustments = chargeTypes;
            // If the stored id is not among the charge types, FirstOrDefault gives null and
            // nothing is preselected; the credit side below works the same way.
            View.ChargeAdjustment = chargeTypes.FirstOrDefault(t => t.Id == chargeAdjustmentTypeId);

            View.CreditAdjustments = creditTypes;
            View.CreditAdjustment = creditTypes.FirstOrDefault(t => t.Id == creditAdjustmentTypeId);
        }
        
        public override void OnInteractionFinished(DialogResult dialogResult)
        {
            base.OnInteractionFinished(dialogResult);

            if (View == null || _settingsSource == null)
                return;

            if (dialogResult == DialogResult.OK)
            {
                // A null selection leaves that stored id unchanged, while Save still runs.
                if (View.ChargeAdjustment != null)
                    _settingsSource.ChargeAdjustmentTypeId = View.ChargeAdjustment.Id;

                if (View.CreditAdjustment != null)
                    _settingsSource.CreditAdjustmentTypeId = View.CreditAdjustment.Id;

                _settingsSource.Save();
            }
        }
    }
}

/*
 * Edits the default payment split method, allocation type and inactive-provider flag. The view is
 * filled from the data source when the interaction starts. Edits are written back and applied only
 * when the dialog closes with OK; any other result discards them.
 */
using System;
using Rallato.Common;
using Rallato.Common.Finance;
using Rallato.Common.MVPCore;
using Rallato.AccountAPI.Payments.Views;

namespace Rallato.AccountAPI.Payments.Presenters
{
    internal class DefaultPaymentOptionsPresenter : Presenter<IDefaultPaymentOptionsView>
    {
        private readonly IDefaultPaymentOptionsManager _dataSource;

        public DefaultPaymentOptionsPresenter(IDefaultPaymentOptionsView view, IDefaultPaymentOptionsManager dataSource)
            : base(view)
        {
            // A null data source is rejected at construction rather than failing later when the
            // options are read.
            if (dataSource == null) throw new ArgumentException("Data source object can't be null.");
            _dataSource = dataSource;
        }

        public override void OnInteractionStart()
        {
            base.OnInteractionStart();
            View.PaymentSplitMethod = _dataSource.PaymentSplitMethod;
            View.AllocationType = _dataSource.AllocationType;
            // The view's "auto apply" flag maps onto the data source's "auto allocate" flag.
            View.IsAutoApplyToInactiveProviderDisabled = _dataSource.IsAutoAllocateToInactiveProviderDisabled;
        }

        public override void OnInteractionFinished(System.Windows.Forms.DialogResult dialogResult)
        {
            base.OnInteractionFinished(dialogResult);
            if (dialogResult == System.Windows.Forms.DialogResult.OK)
            {
                _dataSource.PaymentSplitMethod = View.PaymentSplitMethod;
                _dataSource.AllocationType = View.AllocationType;
                _dataSource.IsAutoAllocateToInactiveProviderDisabled = View.IsAutoApplyToInactiveProviderDisabled;
                // Apply runs after all three values are written, so it sees the complete set.
                _dataSource.Apply();
            }
        }
    }
}

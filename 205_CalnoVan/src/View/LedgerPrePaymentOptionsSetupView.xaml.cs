/*
 * Builds the ledger allocation options page from three presenter and view pairs. Each presenter
 * gets a view element created by the XAML and its own settings source. All three are handed, as
 * `IViewInteractionAware`, to the view model that becomes the page's DataContext.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using Rallato.AccountAPI.Settings.Models;
using Rallato.AccountAPI.Settings.Presenters;
using Rallato.AccountAPI.Settings.Views;
using Rallato.Common.MVPCore;
using CalnoVan.ViewModel;

namespace CalnoVan.View
{
    /// <summary>
    /// Interaction logic for LedgerPrePaymentOptionsSetupView.xaml
    /// </summary>
    public partial class LedgerPrePaymentOptionsSetupView : UserControl
    {
        public LedgerPrePaymentOptionsSetupView()
        {
            InitializeComponent();
            Tag = "Ledger Allocation Options Setup";

            // This must follow InitializeComponent, because the three view fields passed to the
            // presenters are only created there.
            IEnumerable<IViewInteractionAware> Views = new List<IViewInteractionAware>
            {
                new FamilyPortionOfBalancePresenter(FamilyPortionOfBalanceView,     new FamilyPortionOfBalanceSettingSource()),
                new AllocateBalancesPresenter      (AllocateBalancesView,           new AllocateBalanceSettingSource      ()),
                new AutoPrepaymentAllocationPresenter(AutoPrePaymentAllocationView, new AutoPrepaymentAllocationSource    ())
            };

            DataContext = new LedgerAllocationOptionsSetupViewModel(Views);
        }
    }
}

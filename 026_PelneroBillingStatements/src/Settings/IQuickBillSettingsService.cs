/*
 * Contracts for loading QuickBill settings and for making a settings controller from the QuickBill
 * settings control and the Worldpay settings control.
 */
using Pelnero.BillingStatements.Entities;
using Rallato.WorldpaySettings;

namespace Pelnero.BillingStatements.Settings
{
    public interface IQuickBillSettingsService
    {
        QuickBillSettings Load();
    }

    public interface IQuickBillSettingsControllerFactory
    {
        QuickBillSettingsController Make(IQuickBillSettingsUserControl control, IWorldpaySettingsUserControl worldpaySettingsUserControl);
    }
}

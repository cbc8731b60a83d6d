/*
 * Opens the delivery method dialog for a guarantor and packs the outcome into one int. Execute
 * converts the billing preference to a DeliveryMethod and seeds a static cache with it and the
 * consent flag. It then builds the model from the settings service and the QuickBill account list
 * and presents it through a new presenter. Save overwrites the cache, so the returned value
 * reflects any Save made before Present returns.
 */
using System.Linq;
using Pelnero.BillingStatements.Entities.Daos;
using Rallato.Common.QuickBill;

namespace Pelnero.BillingStatements.DeliveryMethodDialog
{
    public class LaunchDeliveryMethodDialogUseCase
    {
        private readonly IDeliveryMethodView deliveryMethodView;
        private readonly Brivino.Gui.Mvvm.ICommandFactory commandFactory;
        private readonly IQuickBillSettingsService settingsService;
        private readonly IQuickBillAccountSettingsDao quickBillAccountSettingsDao;
        /// <summary>
        /// These fields are static, so every instance shares them; a Save on any instance changes
        /// what a pending Execute returns.
        /// </summary>
        private static DeliveryMethod cachedDeliveryMethod;
        private static bool cachedConsent;

        public LaunchDeliveryMethodDialogUseCase(IDeliveryMethodView deliveryMethodView,
            Brivino.Gui.Mvvm.ICommandFactory commandFactory, IQuickBillSettingsService settingsService, IQuickBillAccountSettingsDao quickBillAccountSettingsDao)
        {
            this.deliveryMethodView = deliveryMethodView;
            this.commandFactory = commandFactory;
            this.settingsService = settingsService;
            this.quickBillAccountSettingsDao = quickBillAccountSettingsDao;
        }

        public int Execute(int billingPref, int guarId, bool consent)
        {
            var deliveryMethod = GetDeliveryMethod(billingPref);
            cachedDeliveryMethod = deliveryMethod;
            cachedConsent = consent;
            var model = BuildModel(deliveryMethod, guarId, consent);
            var presenter = new LaunchDeliveryMethodDialogPresenter(deliveryMethodView, commandFactory);

            presenter.Present(model);

            // Encodes the method as ten times its value, plus one when consent is set. Method
            // value 2 with consent gives 2*10+1 = 21; without consent it gives 20.
            return ((int) cachedDeliveryMethod*10) + (cachedConsent ? 1 : 0);
        }

        private LaunchDeliveryMethodDialogModel BuildModel(DeliveryMethod deliveryMethod, int guarId, bool consent)
        {
            var practiceDefaultDeliveryMethod = settingsService.DefaultDeliveryMethod;
            var quickBillAccounts = quickBillAccountSettingsDao.Load().QuickBillAccounts;
            // A channel counts as enabled when any account enables it; an empty account list makes
            // all three flags false.
            var mailStatementsEnabled = quickBillAccounts.Any(a => a.MailedStatementsEnabled);
            var estatementsEnabled = quickBillAccounts.Any(a => a.EstatementsEnabled);
            var textStatementsEnabled = quickBillAccounts.Any(a => a.TextStatementsEnabled);

            return new LaunchDeliveryMethodDialogModel
            {
                DeliveryMethod = deliveryMethod,
                HasGuarantorConsent = consent,
                GuarantorId = guarId,
                DefaultDeliveryMethod = practiceDefaultDeliveryMethod,
                MailStatementsEnabled = mailStatementsEnabled,
                EmailStatementsEnabled = estatementsEnabled,
                TextStatementsEnabled = textStatementsEnabled
            };
        }

        public void Save(DeliveryMethod deliveryMethod, bool consent)
        {
            cachedDeliveryMethod = deliveryMethod;
            cachedConsent = consent;
        }

        private DeliveryMethod GetDeliveryMethod(int billingPref)
        {
            // The int is cast to short first, so a value outside the short range wraps before
            // becoming a DeliveryMethod; no check against defined members is made.
            return (DeliveryMethod)((short)billingPref);
        }
    }
}

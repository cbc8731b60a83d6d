/*
 * Defines a view model with property change notification for payment agreement apply settings,
 * with two settable flags and a Save method.
 */
using System.ComponentModel;

namespace Rallato.AccountAPI.PaymentAgreement.Business
{
    public interface IApplyToPaymentAgreementDefaultViewModel : INotifyPropertyChanged
    {
        bool OnlyApplyFromPaymentAgreement { get; set; }
        bool AlwaysApply { get; }
        bool DisplayPaymentAgreementsDueNotifications { get; set; }
        bool IsDisplayPaymentAgreementCheckboxVisible { get; }
        void Save();
    }
}

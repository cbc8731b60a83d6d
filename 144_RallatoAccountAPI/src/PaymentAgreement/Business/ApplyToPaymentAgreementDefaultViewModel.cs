/*
 * Holds the two payment agreement default options for the settings dialog and writes them back
 * through the settings DAO. Values are read from the DAO once in the constructor, changed through
 * data-bound properties that raise PropertyChanged, and persisted only when Save is called. The
 * apply choice is a single boolean, exposed as two opposite properties so each radio button can
 * bind to its own.
 */
using Pelnero.Common.DataAccess;
using System.ComponentModel;

namespace Rallato.AccountAPI.PaymentAgreement.Business
{
    public class ApplyToPaymentAgreementDefaultViewModel : IApplyToPaymentAgreementDefaultViewModel, INotifyPropertyChanged
    {
        private readonly IPaymentAgreementDefaultSettingDao paymentAgreementDefaultSettingDao;
        private bool onlyApplyFromPaymentAgreement;
        private bool displayPaymentAgreementsDueNotifications;
        public event PropertyChangedEventHandler PropertyChanged;

        public ApplyToPaymentAgreementDefaultViewModel(IPaymentAgreementDefaultSettingDao paymentAgreementDefaultSettingDao, bool isDorroRixEnabled)
        {
            this.paymentAgreementDefaultSettingDao = paymentAgreementDefaultSettingDao;
            // Runs before any view binds, so the PropertyChanged events its setters raise have no
            // subscribers yet; the form reads the loaded values when it binds.
            LoadInitialSetting();
            IsDisplayPaymentAgreementCheckboxVisible = isDorroRixEnabled;
        }

        public bool OnlyApplyFromPaymentAgreement
        {
            get { return onlyApplyFromPaymentAgreement; }
            set
            {
                onlyApplyFromPaymentAgreement = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(OnlyApplyFromPaymentAgreement)));
                // AlwaysApply is derived from this field and has no setter, so this second
                // notification is what tells controls bound to it to re-read.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(AlwaysApply)));
            }
        }

        public bool AlwaysApply => !OnlyApplyFromPaymentAgreement;

        public bool IsDisplayPaymentAgreementCheckboxVisible{ get; }

        public bool DisplayPaymentAgreementsDueNotifications
        {
            get { return displayPaymentAgreementsDueNotifications; }
            set
            {
                displayPaymentAgreementsDueNotifications = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(DisplayPaymentAgreementsDueNotifications)));
            }
        }

        /// <summary>
        /// Writes both values as they stand, including the notifications flag while its checkbox is
        /// hidden, in which case it is still the value loaded at construction.
        /// </summary>
        public void Save()
        {
            var paymentAgreementSettingsData = new PaymentAgreementSettingsData
            {
                DisplayPaymentAgreementsDueNotifications = DisplayPaymentAgreementsDueNotifications,
                OnlyApplyFromPaymentAgreementOptions = OnlyApplyFromPaymentAgreement
            };
            paymentAgreementDefaultSettingDao.Save(paymentAgreementSettingsData);
        }

        private void LoadInitialSetting()
        {
            var paymentAgreementData = paymentAgreementDefaultSettingDao.Get();
            OnlyApplyFromPaymentAgreement = paymentAgreementData.OnlyApplyFromPaymentAgreementOptions;
            DisplayPaymentAgreementsDueNotifications = paymentAgreementData.DisplayPaymentAgreementsDueNotifications;
        }
    }
}

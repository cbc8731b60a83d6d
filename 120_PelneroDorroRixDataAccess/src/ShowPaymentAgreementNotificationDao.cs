/*
 * Stores a date in app settings that decides whether the payment agreement notification shows; it
 * shows only while today is later than that date.
 */
using System;
using Pelnero.DorroRix.Core.PaymentAgreements;
using Rallato.Shared.Nondb;

namespace Pelnero.DorroRix.DataAccess
{
    public class ShowPaymentAgreementNotificationDao : IShowPaymentAgreementNotificationDao
    {
        private const string Section = "LEDGER";
        private const string Name = "ShowPANotification";
        private const string DateFormat = "MM/dd/yyyy";

        public bool ShowNotificationToday
        {
            get
            {
                try
                {
                    // The default is yesterday, so a missing setting means show, and text that
                    // won't parse also means show via the catch.
                    return DateTime.Today > DateTime.Parse(RegFuncs.GetAppSettingsString(Section, Name, DateTime.Today.AddDays(-1).ToString(DateFormat)));
                }
                catch
                {
                    return true;
                }
            }
            set
            {
                // True stores yesterday; false stores today, which hides the notification until
                // tomorrow.
                DateTime date = value ? DateTime.Today.AddDays(-1) : DateTime.Today;
                RegFuncs.WriteAppSettings(Section, Name, date.ToString(DateFormat));
            }
        }
    }
}

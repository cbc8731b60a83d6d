/*
 * Value converter that maps a claim's sent status to the relative path of the icon image shown for
 * it.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Rallato.Common.Claims;

namespace ClaimsApi.Wpf {
    public class StatusToImageConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // Anything that is not an EClaimSentStatus, including null, gets the check mark icon,
            // the same as unlisted statuses.
            if (value is EClaimSentStatus) {
                switch ((EClaimSentStatus)value) {
                    // Contested, denied and rejected claims share the alert icon; warnings get the
                    // yellow mark and paid claims the info icon.
                    case EClaimSentStatus.Contested:
                    case EClaimSentStatus.eDenied:
                    case EClaimSentStatus.eRejected:
                        return "Resources\\RALLATO ledger claim alert.png";
                    case EClaimSentStatus.eWarning:
                        return "Resources\\RALLATO_ledger_claim_yellow_exclamation_mark.png";
                    case EClaimSentStatus.Paid:
                        return "Resources\\RALLATO ledger claim info.png";
                    default:
                        return "Resources\\RALLATO ledger claim check mark.png";
                }
            }

            return "Resources\\RALLATO ledger claim check mark.png";
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture) {
            throw new NotImplementedException();
        }
    }
}

/*
 * Shows claim sent statuses as text in WPF bindings: Convert turns an integer status code into its
 * description through ClaimSentStatusHelper, and ConvertBack maps a display label back to an
 * EClaimSentStatus through a fixed lookup table. The two directions draw on different sources, the
 * helper one way and the dictionary the other.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;
using Rallato.Common.Claims;

namespace ClaimsManager.UI
{
    public class StatusToStringValueConverter : IValueConverter
    {
        /// <summary>
        /// Keys must match the labels exactly, including case and spaces, since the dictionary uses
        /// the default string comparer. Several keys differ from the member names, for example
        /// "System" maps to SystemSent and "Sent Date Updated" maps to ClaimSentDateUpdated.
        /// </summary>
        private Dictionary<string, EClaimSentStatus> sentStatuses = new Dictionary<string, EClaimSentStatus>()
        {
            {"System", EClaimSentStatus.SystemSent },
            {"Batched", EClaimSentStatus.Batched },
            {"Printed", EClaimSentStatus.Printed },
            {"eSent", EClaimSentStatus.eSent },
            {"eValidated", EClaimSentStatus.eValidated },
            {"eWarning", EClaimSentStatus.eWarning },
            {"eRejected", EClaimSentStatus.eRejected },
            {"eProcessing", EClaimSentStatus.eProcessing },
            {"eAccepted", EClaimSentStatus.eAccepted },
            {"eDenied", EClaimSentStatus.eDenied },
            {"eSettled", EClaimSentStatus.eSettled },
            {"eZero Payment", EClaimSentStatus.eZeroPayment },
            {"eUnprocessed", EClaimSentStatus.eUnprocessed },
            {"eAdditional Info", EClaimSentStatus.eAdditionalInfo },
            {"ePending", EClaimSentStatus.ePending },
            {"Created", EClaimSentStatus.Created },
            {"Paid", EClaimSentStatus.Paid },
            {"Received", EClaimSentStatus.Received },
            {"Partially Paid", EClaimSentStatus.PartiallyPaid },
            {"Legacy Notes", EClaimSentStatus.LegacyNotes },
            {"Sent", EClaimSentStatus.Sent },
            {"Not Sent", EClaimSentStatus.NotSent },
            {"Contested", EClaimSentStatus.Contested },
            {"Information Needed", EClaimSentStatus.InformationNeeded },
            {"Partially Paid Info", EClaimSentStatus.PartiallyPaidInfo },
            {"Re-Sent", EClaimSentStatus.ReSent },
            {"Other", EClaimSentStatus.Other },
            {"On Hold", EClaimSentStatus.OnHold },
            {"Failed", EClaimSentStatus.Failed },
            {"Sent Date Updated", EClaimSentStatus.ClaimSentDateUpdated }
        };

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only boxed int values are converted; null, a boxed enum or another numeric type such
            // as long gives an empty string rather than a description.
            if (value == null || !(value is int))
            {
                return string.Empty;
            }

            return ClaimSentStatusHelper.StatusDescriptionFromInt((int)value);
        }


        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            EClaimSentStatus status;

            // The value must not be null because ToString is called on it. Any label missing from
            // the table, such as an unknown status or differently cased text, falls back to
            // Created.
            if(sentStatuses.TryGetValue(value.ToString(), out status))
            {
                return status;
            }

            return EClaimSentStatus.Created;
        }
    }
}

/*
 * Writes billing-related entries into the patient contact journal and reads text-consent entries
 * back. Each Save method fills a ContactRecord with a journal type, the current date and time of
 * day, a text body, the patient and provider ids and a fixed title. It then inserts that record on
 * the connection the caller passed, since no method here opens one itself. LoadPhoneTextConsent
 * queries admin.contact for consent entries and flattens them into display lines.
 */
using System;
using System.Collections.Generic;
using Pelnero.BillingStatements.Entities.Daos;
using Rallato.Common.Contacts;
using Rallato.Persist.Common;
using Rallato.PORep;

namespace Pelnero.BillingStatements.DataAccess.Daos
{
    public class JournalDao : IJournalDao
    {
        /// <summary>
        /// The pleasePay text is stored unchanged as the body of the journal entry.
        /// </summary>
        public void SaveBillingStatement(string pleasePay, int patientId, string providerId, IConnection connection)
        {
            var journalEntry = new ContactRecord
            {
                ContactType = EOfficeJournalTypes.BillingType,
                Date = DateTime.Now.Date,
                TimeOfDay = DateTime.Now.TimeOfDay,
                Data = pleasePay,
                PatId = patientId,
                ProviderId = providerId,
                Title = "Billing Statement"
            };

            journalEntry.Insert(connection);
        }

        public void SavePhoneTextConsent(int patientId, string providerId, string addOrRemove, string resource,
            IConnection connection)
        {
            // An empty resource gives a body ending in "."; a resource of "web portal" gives a
            // body ending in " by web portal.". A null resource is not handled, because Length is
            // read before any check.
            var suffix = (resource.Length > 0) ? " by " + resource + "." : ".";

            var journalEntry = new ContactRecord
            {
                ContactType = EOfficeJournalTypes.PhoneTextConsent,
                Date = DateTime.Now.Date,
                TimeOfDay = DateTime.Now.TimeOfDay,
                Data = "Electronic Billing text message consent " + addOrRemove + suffix,
                PatId = patientId,
                ProviderId = providerId,
                Title = "Phone Text Consent"
            };
            journalEntry.Insert(connection);
        }

        /// <summary>
        /// The amount uses the {0:C} currency format of the current culture, and the phone number
        /// is written as given.
        /// </summary>
        public void SaveRequestToPay(int patientId, string providerId, decimal amount, string phone,
            IConnection connection)
        {
            var journalEntry = new ContactRecord
            {
                ContactType = EOfficeJournalTypes.RequestToPay,
                Date = DateTime.Now.Date,
                TimeOfDay = DateTime.Now.TimeOfDay,
                Data = string.Format("Request to Pay by Text Message: Amount {0:C} Phone {1}", amount, phone),
                PatId = patientId,
                ProviderId = providerId,
                Title = "Request To Pay"
            };

            journalEntry.Insert(connection);
        }

        public List<string> LoadPhoneTextConsent(int patientId,
            IConnection connection)
        {
            // {1:D} writes the enum as its underlying number so that it can be compared with the
            // numeric contacttype column.
            var journalEntries = connection.ExecuteSQLQuerySelect<ContactRecord>(
                string.Format(
                    "SELECT * FROM admin.contact WHERE patid = {0} AND contacttype = {1:D}",
                    patientId, EOfficeJournalTypes.PhoneTextConsent));
            var entries = new List<string>();

            // Each journal row adds two strings, a formatted date line and then its text, so the
            // list holds twice as many items as there are rows.
            foreach (var entry in journalEntries)
            {
                entries.Add(entry.Date.ToString("- ddd - MMM d, yyyy -"));
                entries.Add(entry.Data);
            }

            return entries;
        }

    }
}

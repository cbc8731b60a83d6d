/*
 * Writes guarantor edits made during statement verification back to the database. For each
 * statement flagged NeedsUpdating it updates the patient row (email, optional birth date, and
 * mobile phone stored as pager). It then updates the aging row's text consent, with both rows
 * keyed by PatientId.
 */
namespace Pelnero.BillingStatements.VerifyStatements
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Rallato.Persist.Common;
    using Rallato.Persist.Core;

    public class SaveGuarantorRecordService
    {
        public void Execute(List<VerifyBillingStatement> billingStatements, IConnection connection)
        {
            // Uses the caller's connection when one is given, otherwise a new one from Manager.
            var dataConnection = connection ?? new Manager().CreateConnection();

            var guarantorsToUpdate =
                billingStatements.Where(
                    billingStatement => billingStatement.NeedsUpdating);
            // NeedsUpdating is not cleared afterwards, so a second call rewrites the same rows.
            foreach (var guarantor in guarantorsToUpdate)
            {
                UpdatePatientTable(guarantor, dataConnection);
                UpdateAgingTable(guarantor, dataConnection);
            }
        }

        private static void UpdateAgingTable(VerifyBillingStatement statement, IConnection conn)
        {
            int phoneTextConsent = statement.PhoneTextConsent ? 1 : 0;
            // For PatientId 42 with consent given this builds "UPDATE admin.aging SET
            // phonetextconsent = 1 WHERE guarid=42".
            string update = "UPDATE admin.aging " +
                            string.Format("SET phonetextconsent = {0} ", phoneTextConsent) +
                            string.Format("WHERE guarid={0}", statement.PatientId);
            conn.ExecuteSQLScalarQuery(update);
        }

        private static void UpdatePatientTable(VerifyBillingStatement statement, IConnection conn)
        {
            string update = "UPDATE admin.patient SET emailaddr = '" + EscapeSqlValue(statement.Email) + "', ";
            update += GetQuerySetValueForDateOfBirth(statement);
            update += "pager = '" + EscapeSqlValue(statement.MobilePhone) + "' " +
                      string.Format("WHERE patid={0}", statement.PatientId);
            conn.ExecuteSQLScalarQuery(update);
        }

        private static string GetQuerySetValueForDateOfBirth(VerifyBillingStatement statement)
        {
            // An empty birth date leaves birthdate out of the SET list entirely; DateOfBirth's
            // getter refills it from the original statement, so it is not null here.
            if (statement.DateOfBirth.Length > 0)
            {
                return "birthdate = '" + EscapeSqlValue(statement.DateOfBirth.Trim()) + "', ";
            }

            return string.Empty;
        }

        private static string EscapeSqlValue(string value)
        {
            // Doubles single quotes, so "it's" becomes "it''s"; a null value stays null and
            // concatenates as empty text.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}

/*
 * Collects inactivation warning flags for one provider and turns the combined flags into one
 * warning message. Status starts at the enum's default of zero, which means no warning.
 * AppendStatus ORs in more flags, and HasWarning checks whether any are set. GetWarningString
 * looks up the exact combined value in a table that the constructor fills. The table has one entry
 * for every non-empty combination of the four flags listed, so a caller appends all the flags that
 * apply and then asks for a single message rather than one message per flag.
 */
using System.Collections.Generic;
using System.Linq;

namespace Rallato.Office.API.InactivateProvider
{
    public class ProviderStatus : IProviderStatus
    {
        /// <summary>
        /// Keys are whole combined flag values, not single flags, so a lookup only succeeds on an
        /// exact match with the full Status.
        /// </summary>
        private readonly Dictionary<InactivationWarningStatus, string> _statusWarnings;
        
        public ProviderStatus()
        {
            _statusWarnings = new Dictionary<InactivationWarningStatus, string>();
            // The table is filled once per instance, before Status can be changed.
            SetupStatusWarnings();
        }

        /// <summary>
        /// The private setter means only AppendStatus changes it, and flags can be added but never
        /// removed.
        /// </summary>
        public InactivationWarningStatus Status { get; private set; }

        public string GetWarningString()
        {
            // This is a linear scan over the pairs. When no key matches, such as Status zero or a
            // combination that is not in the table, FirstOrDefault returns a default pair and this
            // returns null. For example, appending TheOnlyPrimaryProvider and then
            // TheHipaaOfficerWithoutAvailableReplacement gives the key built at the entry for
            // ProvIsPrimaryAndHipaaOfficer, and that message is returned.
            return _statusWarnings.FirstOrDefault(k => k.Key == Status).Value;
        }

        public bool HasWarning()
        {
            // Status is zero until a flag has been appended, so this stays false for a fresh
            // instance.
            return Status > 0;
        }

        public void AppendStatus(InactivationWarningStatus status)
        {
            // This is a bitwise OR, so the order of appends does not matter and appending the same
            // flag twice leaves Status unchanged.
            Status |= status;
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so every combined value here must be distinct.
        /// Supporting a new flag means adding an entry for every combination that includes it, or
        /// lookups for those combinations return null.
        /// </summary>
        private void SetupStatusWarnings()
        {
            _statusWarnings.Add(
                InactivationWarningStatus.TheOnlyPrimaryProvider,
                Properties.Resources.InactivateProviderIsTheOnlyPrimaryProvider);
            _statusWarnings.Add(
                InactivationWarningStatus.TheOnlyPasswordAdministrator,
                Properties.Resources.InactivateProviderIsTheOnlyPasswordAdministrator);
            _statusWarnings.Add(
                InactivationWarningStatus.TheOnlyPrimaryProvider |
                InactivationWarningStatus.TheOnlyPasswordAdministrator,
                Properties.Resources.InactivateProviderIsTheOnlyPrimaryAndPasswordAdministrator);
            _statusWarnings.Add(
                InactivationWarningStatus.TheAdministrativeContactWithoutAvailableReplacement,
                Properties.Resources.ProviderIsAdministrativeContactWOAvailableReplacement);
            _statusWarnings.Add(
                InactivationWarningStatus.TheOnlyPrimaryProvider |
                InactivationWarningStatus.TheAdministrativeContactWithoutAvailableReplacement,
                Properties.Resources.ProvIsPrimaryAndAdministrContact);
            _statusWarnings.Add(
                InactivationWarningStatus.TheOnlyPasswordAdministrator |
                InactivationWarningStatus.TheAdministrativeContactWithoutAvailableReplacement,
                Properties.Resources.ProvIsPassAdminAndAdministrContact);
            _statusWarnings.Add(
                InactivationWarningStatus.TheOnlyPrimaryProvider |
                InactivationWarningStatus.TheOnlyPasswordAdministrator |
                InactivationWarningStatus.TheAdministrativeContactWithoutAvailableReplacement,
                Properties.Resources.ProvIsPrimaryAndPassAdminAndAdministrContact);
            _statusWarnings.Add(
                InactivationWarningStatus.TheHipaaOfficerWithoutAvailableReplacement,
                Properties.Resources.ProviderIsHipaaOfficerWOAvailableReplacement);
            _statusWarnings.Add(
                InactivationWarningStatus.TheOnlyPrimaryProvider |
                InactivationWarningStatus.TheHipaaOfficerWithoutAvailableReplacement,
                Properties.Resources.ProvIsPrimaryAndHipaaOfficer);
            _statusWarnings.Add(
                InactivationWarningStatus.TheOnlyPasswordAdministrator |
                InactivationWarningStatus.TheHipaaOfficerWithoutAvailableReplacement,
                Properties.Resources.ProvIsPassAdminAndHipaaOfficer);
            _statusWarnings.Add(
                InactivationWarningStatus.TheOnlyPrimaryProvider |
                InactivationWarningStatus.TheOnlyPasswordAdministrator |
                InactivationWarningStatus.TheHipaaOfficerWithoutAvailableReplacement,
                Properties.Resources.ProvIsPrimaryAndPassAdminAndHipaaOfficer);
            _statusWarnings.Add(
                InactivationWarningStatus.TheAdministrativeContactWithoutAvailableReplacement |
                InactivationWarningStatus.TheHipaaOfficerWithoutAvailableReplacement,
                Properties.Resources.ProvIsAdministrContactAndHipaaOfficer);
            _statusWarnings.Add(
                InactivationWarningStatus.TheOnlyPrimaryProvider |
                InactivationWarningStatus.TheAdministrativeContactWithoutAvailableReplacement |
                InactivationWarningStatus.TheHipaaOfficerWithoutAvailableReplacement,
                Properties.Resources.ProvIsPrimaryAndAdministrContactAndHipaaOfficer);
            _statusWarnings.Add(
                InactivationWarningStatus.TheOnlyPasswordAdministrator |
                InactivationWarningStatus.TheAdministrativeContactWithoutAvailableReplacement |
                InactivationWarningStatus.TheHipaaOfficerWithoutAvailableReplacement,
                Properties.Resources.ProvIsPassAdminAndAdministrContactAndHipaaOfficer);
            _statusWarnings.Add(
                InactivationWarningStatus.TheOnlyPrimaryProvider |
                InactivationWarningStatus.TheOnlyPasswordAdministrator |
                InactivationWarningStatus.TheAdministrativeContactWithoutAvailableReplacement |
                InactivationWarningStatus.TheHipaaOfficerWithoutAvailableReplacement,
                Properties.Resources.ProvIsPrimaryAndPassAdminAndAdministrContactAndHipaaOfficer);
        }
    }
}

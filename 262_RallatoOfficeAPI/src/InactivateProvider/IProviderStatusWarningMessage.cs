/*
 * Flag set of inactivation warnings plus a status holder that appends them and renders warning
 * text. Each warning is a distinct bit (1, 2, 4, 8), so several can combine, for example 1 | 4 =
 * 5.
 */
namespace Rallato.Office.API.InactivateProvider
{
    using System;

    [Flags]
    public enum InactivationWarningStatus
    {
        TheOnlyPrimaryProvider = 1 << 0,
        TheOnlyPasswordAdministrator = 1 << 1,
        TheAdministrativeContactWithoutAvailableReplacement = 1 << 2,
        TheHipaaOfficerWithoutAvailableReplacement = 1 << 3,
    }

    public interface IProviderStatus
    {
        InactivationWarningStatus Status { get; }

        void AppendStatus(InactivationWarningStatus status);

        string GetWarningString();

        bool HasWarning();
    }
}

/*
 * Contracts for practice setup. The pinvoker edits practice information and adds, edits, deletes,
 * sets up or schedules operatories, and handles adding, editing, setting up, scheduling,
 * inactivating and activating providers and staff; most of its methods return a bool. The DAO
 * supplies operatory, provider and staff data providers, the practice record, the external-user
 * flag and a staff count.
 */
namespace Rallato.Office.API.PracticeSetup
{
    using System;
    using Rallato.Common.Controls.Core;
    using Rallato.Office.API.PracticeSetup.Data;

    public interface IPracticeSetupPinvoker
    {
        bool EditPracticeInformation(IntPtr hWnd);

        /// <summary>
        /// The add methods report the new record's id through an out parameter.
        /// </summary>
        bool AddOperatory(out string newOperatoryId);
        bool DeleteOperatory(string operatoryId);
        bool EditOperatory(string operatoryId);
        void SetupOperatory(string operatoryId);
        void ScheduleOperatory(string operatoryId);

        bool AddProvider(out string providerId);
        bool EditProvider(string selectedProvider);
        /// <summary>
        /// Inactivation also hands back a replacement provider through an out string.
        /// </summary>
        bool InactivateProvider(IntPtr hWnd, string selectedProvider, out string replacementProvider);
        void SetupProvider(string selectedProviderId);
        void ScheduleProvider(string selectedProviderId);
        bool AddStaff(out string staffId);
        bool EditStaff(string selectedStaff);
        bool InactivateStaff(string selectedStaff, out string replacementProvider);
        bool ActivateProviderStaff(string selectedProvider);
    }
}

namespace Rallato.Office.API.PracticeSetup
{
    using System;
    using Rallato.Common.Controls.Core;
    using Rallato.Common.Forms;
    using Rallato.Office.API.PracticeSetup.Data;

    public interface IPracticeSetupDao
    {
        IOperatoryDataProvider OperatoryProvider { get; }
        IProviderDataProviderWithRefresh ProviderProvider { get; }
        IProviderDataProviderWithRefresh StaffProvider { get; }

        PracticeRecord GetPractice();
        bool ExternalUserEnabledIsOn();
        int GetAllStaffCount();
    }
}

/*
 * Contracts for inactivating a provider. The inactivator runs the work synchronously or as a Task
 * and can be paused, resumed or cancelled. It reports progress, step changes and soft or hard
 * timeouts through events, and it exposes the name of the current step. Its context carries the
 * provider, replacements for the provider, administrative contact and HIPAA officer, warning
 * status, balance options, offsetting adjustment types and transactions. The logger raises
 * separate events for status, message and exception entries.
 */
namespace Rallato.Office.API.InactivateProvider
{
    using Rallato.Office.API.InactivateProvider.Data;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Threading.Tasks;
    using EventHandler = System.EventHandler;

    public interface IInactivateProviderLogger : Rallato.Shared.ISimpleLogger
    {
        event EventHandler<LogUpdatedEventArgs> NewStatusLogged;
        event EventHandler<LogUpdatedEventArgs> NewMessageLogged;
        event EventHandler<LogUpdatedEventArgs> ExceptionMessageLogged;
        void LogStatus(string status);
        void LogException(string exception);
    }

    public interface IInactivateProviderContext
    {
        IProviderInactivator Inactivator { get; }

        Models.Provider Provider { get; }
        Models.Provider ReplacementProvider { get; set; }
        IReadOnlyCollection<Models.Provider> Providers { get; }
        IReadOnlyCollection<Models.Staff> Staff { get; }
        IReadOnlyCollection<Models.Staff> PossibleReplacementsForPracticeContact { get; }
        Models.Staff ReplacementAdministrativeContact { get; set; }
        Models.Staff ReplacementHipaaOfficer { get; set; }

        Models.Practice Practice { get; }

        IProviderStatus ProviderStatus { get; }
        bool IsProviderTheAdministrativeContact { get; }
        bool IsProviderTheHipaaOfficer { get; }

        /// <summary>
        /// ShouldTransferBalances is settable, while ShouldUpdatePostDatedCheques is read-only and
        /// so cannot be chosen through this context.
        /// </summary>
        bool ShouldTransferBalances { get; set; }
        bool ShouldUpdatePostDatedCheques { get; }

        Rallato.Common.Finance.IAdjustmentType OffsettingChargeAdjustmentType { get; set; }
        Rallato.Common.Finance.IAdjustmentType OffsettingCreditAdjustmentType { get; set; }

        IReadOnlyCollection<Models.Transaction> Transactions { get; }
    }
    public interface IProviderInactivator
    {
        event EventHandler<ProgressChangedEventArgs> ProgressChanged;
        event EventHandler StepChanged;
        event EventHandler SoftTimeout;
        event EventHandler HardTimeout;

        IInactivateProviderLogger Logger { get; }
        IStepNameAware CurrentStepNameAware { get; }
        IInactivateProviderContext GetInactivationContext();
        /// <summary>
        /// The setter lets a caller supply the repositories the inactivation works through.
        /// </summary>
        IInactivateProviderUnitOfWork UnitOfWork { get; set; }

        void Inactivate();
        Task InactivateAsync();
        void PauseInactivation();
        void ResumeInactivation();
        void CancelInactivation();
    }
}

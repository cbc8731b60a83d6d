/*
 * Shared base for inactivation steps: it holds the unit of work, audit log and logger given at
 * construction and turns the untyped ICommand Execute into a typed
 * Execute(IInactivateProviderContext) after validating the input. Derived steps supply StepName
 * and the typed Execute, and may override CanExecute, which returns true by default.
 */
using System;
using Rallato.Office.API.InactivateProvider.Data;
using Rallato.Office.API.InactivateProvider.Models;

namespace Rallato.Office.API.InactivateProvider.Actions
{
    public abstract class InactivateProviderCommandBase : ICommand, IStepNameAware
    {
        public InactivateProviderCommandBase(IInactivateProviderUnitOfWork unitOfWork,
                                             IInactivateProviderAuditLog auditLog, 
                                             IInactivateProviderLogger logger)
        {
            this.UnitOfWork = unitOfWork;
            this.AuditLog = auditLog;
            this.Logger = logger;
        }

        public abstract String StepName { get; }

        public virtual IInactivateProviderAuditLog AuditLog { get; }

        public virtual IInactivateProviderLogger Logger { get; }

        protected virtual IInactivateProviderUnitOfWork UnitOfWork { get; }

        public virtual Boolean CanExecute(Object parameter)
        {
            return true;
        }

        /// <summary>
        /// Checks run in order: unit of work, parameter type, provider, replacement provider; any
        /// failure throws before the derived step runs, so typed overrides can use context.Provider
        /// and context.ReplacementProvider without null checks.
        /// </summary>
        public virtual void Execute(Object parameter)
        {
            if (this.UnitOfWork == null)
            {
                throw new InvalidOperationException("UnitOfWork has not been initialized.");
            }

            IInactivateProviderContext context = parameter as IInactivateProviderContext;

            if (context == null)
            {
                throw new ArgumentException("The parameter has invalid type.", "parameter");
            }

            if (context.Provider == null)
            {
                throw new InvalidOperationException("Context provider can not be null.");
            }

            if (context.ReplacementProvider == null)
            {
                throw new InvalidOperationException("Replacement provider can not be null.");
            }

            this.Execute(context);
        }

        /// <summary>
        /// A direct call to this overload skips the checks above.
        /// </summary>
        public abstract void Execute(IInactivateProviderContext context);
    }
}

/*
 * An inactivate-provider step that moves post-dated cheques from the provider being inactivated to
 * its replacement. It runs only when the context requests cheque updates. It loads the cheques
 * filtered by the old provider's id, issues repository updates setting provid to the replacement
 * id, and logs a summary when any cheques were found.
 */
namespace Rallato.Office.API.InactivateProvider.Actions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Rallato.Office.API.InactivateProvider.Data;
    using Rallato.Office.API.InactivateProvider.Models;
    using Properties;

    /// <summary>
    /// Command class that replaces provider for Post Dated Cheques.
    /// </summary>
    public class ReplaceProviderForPostDatedChequesCommand : InactivateProviderCommandBase
    {
        public ReplaceProviderForPostDatedChequesCommand(IInactivateProviderUnitOfWork unitOfWork, IInactivateProviderAuditLog auditLog, IInactivateProviderLogger logger)
            : base(unitOfWork, auditLog, logger)
        {
        }

        public override string StepName
        {
            get { return "Replace provider for post dated cheques"; }
        }

        /// <summary>
        /// A null or non-context parameter yields false.
        /// </summary>
        public override bool CanExecute(object parameter)
        {
            var context = parameter as IInactivateProviderContext;
            return context != null && context.ShouldUpdatePostDatedCheques;
        }

        public override void Execute(IInactivateProviderContext context)
        {
            ReplaceProviderForPostDatedCheques(context.Provider, context.ReplacementProvider);
        }

        /// <summary>
        /// Virtual method that replaces the provider
        /// </summary>
        /// <param name="provider">The provider that needs to be replaced</param>
        /// <param name="replacementProvider">Provider that replaces the provider</param>
        protected virtual void ReplaceProviderForPostDatedCheques(Provider provider, Provider replacementProvider)
        {
            Logger?.LogStatus(Resources.StatusOfPostDatedCheques);
            IEnumerable<PostDatedCheques> postDatedCheques =
                UnitOfWork.GetRepository<PostDatedCheques>().Load("ProviderIdFilter", new object[] { provider.Id });
            // With no matching cheques nothing is updated and no change message is logged; only
            // the status line appears.
            if (postDatedCheques.Any())
            {
                foreach (PostDatedCheques cheque in postDatedCheques)
                {
                    // One filtered update is issued per loaded cheque. Its arguments list the
                    // replacement id first, for the provid placeholder, then the old provider id
                    // for the filter. A false return ends the step with
                    // InactivateProviderException.
                    if (!UnitOfWork.GetRepository<PostDatedCheques>().Update("provid = ?", "ProviderIdFilter", new object[] { replacementProvider.Id, provider.Id }))
                    {
                        throw new InactivateProviderException(this, new Exception("Could not update Post Dated Cheque."));
                    }
                }

                Logger?.LogMessage(string.Format(Resources.ChangesOfPostDatedCheques, replacementProvider.Id));
            }
        }
    }
}

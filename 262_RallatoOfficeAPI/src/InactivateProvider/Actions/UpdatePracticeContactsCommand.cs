/*
 * An inactivate-provider step that hands the practice's administrative contact and HIPAA officer
 * roles from the provider being inactivated to replacement staff. Each role is checked separately,
 * and only a role the provider holds is reassigned, after its replacement passes validation. The
 * practice is then saved once. On success, a log message and an audit subsection element are
 * written for whatever changed, followed by a footer element. A failed save throws
 * InactivateProviderException.
 */
using System;
using Rallato.Office.API.InactivateProvider.Data;
using Rallato.Office.API.InactivateProvider.Models;

namespace Rallato.Office.API.InactivateProvider.Actions
{
    /// <summary>
    /// Command class that updates contact details such as Administrative Contact and HIPAA Officer.
    /// </summary>
    public class UpdatePracticeContactsCommand : InactivateProviderCommandBase
    {
        public UpdatePracticeContactsCommand(IInactivateProviderUnitOfWork unitOfWork, IInactivateProviderAuditLog auditLog, IInactivateProviderLogger logger)
            : base(unitOfWork, auditLog, logger)
        {
        }

        public override string StepName
        {
            get { return "Update Practice Contacts"; }
        }

        public override bool CanExecute(object parameter)
        {
            var context = parameter as IInactivateProviderContext;
            // With a context, the step runs only if the provider holds at least one of the two
            // roles. Any other parameter is left to the base class.
            return context != null ? context.IsProviderTheAdministrativeContact || context.IsProviderTheHipaaOfficer : base.CanExecute(parameter);
        }

        public override void Execute(IInactivateProviderContext context)
        {
            UpdatePracticeContacts(context.Practice, context.Provider, context.ReplacementAdministrativeContact, context.ReplacementHipaaOfficer);
        }

        private void UpdatePracticeContacts(Practice practice, Provider contextProvider, Staff replacementAdministrativeContact, Staff replacementHipaaOfficer)
        {
            // Both updates run before the save. If HIPAA validation throws, an administrative
            // contact change already made on the practice object is never saved by this step.
            bool adminContactChanged = UpdateAdministrativeContact(practice, contextProvider, replacementAdministrativeContact);
            bool hipaaOfficerChanged = UpdateHipaaOfficer(practice, contextProvider, replacementHipaaOfficer);

            // The practice is saved even when neither role changed.
            if (UnitOfWork.GetRepository<Practice>().Update(practice))
            {
                if (adminContactChanged)
                {
                    Logger?.LogMessage($"The Administrative Contact for the practice was changed to {replacementAdministrativeContact.Id}.");
                }

                if (hipaaOfficerChanged)
                {
                    Logger?.LogMessage($"The HIPAA Officer for the practice was changed to {replacementHipaaOfficer.Id}.");
                }

                AddAuditLogElements(adminContactChanged, hipaaOfficerChanged);
            }
            else
            {
                throw new InactivateProviderException(this, new Exception("Error on updating Practice contacts."));
            }
        }

        protected virtual void AddAuditLogElements(bool isAdminContactChanged, bool isHipaaOfficerChanged)
        {
            // Both changed gives the combined PracticeContacts element, one gives its own element,
            // and neither gives none. The Footer is added in every case.
            if (isAdminContactChanged & isHipaaOfficerChanged)
            {
                AuditLog.AddSubSectionElement(EAuditDataSubType.PracticeContacts);
            }
            else if (isAdminContactChanged)
            {
                AuditLog.AddSubSectionElement(EAuditDataSubType.AdminContact);
            }
            else if (isHipaaOfficerChanged)
            {
                AuditLog.AddSubSectionElement(EAuditDataSubType.HipaaOfficer);
            }

            AuditLog.AddSubSectionElement(EAuditDataSubType.Footer);
        }

        protected virtual bool UpdateAdministrativeContact(Practice practice, Provider contextProvider, Staff replacementAdministrativeContact)
        {
            Logger?.LogStatus("Changing Administrative Contact for the practice...");
            // Compares the stored contact id with the provider id. The status line above is logged
            // whether or not they match.
            if (practice.AdministrativeContactId == contextProvider.Id)
            {
                ValidateReplacementPracticeContact(contextProvider, replacementAdministrativeContact);

                practice.AdministrativeContactId = replacementAdministrativeContact.Id;
                return true;
            }

            return false;
        }

        protected virtual bool UpdateHipaaOfficer(Practice practice, Provider contextProvider, Staff replacementHipaaOfficer)
        {
            Logger?.LogStatus("Changing HIPAA Officer for the practice...");
            if (practice.HipaaOfficerId == contextProvider.Id)
            {
                ValidateReplacementPracticeContact(contextProvider, replacementHipaaOfficer);

                practice.HipaaOfficerId = replacementHipaaOfficer.Id;
                return true;
            }

            return false;
        }

        /// <summary>
        /// A null replacement throws ArgumentException. A replacement with a blank phone, marked
        /// inactive, or equal to the provider being inactivated throws InvalidOperationException.
        /// </summary>
        protected virtual void ValidateReplacementPracticeContact(Provider provider, Staff replacementPracticeContact)
        {
            if (replacementPracticeContact == null)
            {
                throw new ArgumentException("Replacement practice contact is null", nameof(replacementPracticeContact));
            }

            if (String.IsNullOrWhiteSpace(replacementPracticeContact.Phone) || replacementPracticeContact.IsInactive ||
                replacementPracticeContact.Equals(provider))
            {
                throw new InvalidOperationException(nameof(replacementPracticeContact));
            }
        }
    }
}

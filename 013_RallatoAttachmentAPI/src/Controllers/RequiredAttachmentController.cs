/*
 * Front end for required claim attachment rules: it builds the manage and edit use cases with
 * their forms, answers claim lookups, confirms deletions and lets the user pick a payor. The
 * constructor creates one RequiredAttachmentsDao and hands that same instance to the manage use
 * case, the edit use case and DeleteRequirements. It also creates one InsuranceDao, shared by the
 * edit use case and SelectPayor. Claim requirement lookups go through a use case holding a
 * connection created once in the constructor, so every later lookup reuses it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Pelnero.Common.DataAccess;
using Pelnero.Common.Entities;
using Pelnero.DataAccess.Faircom;
using Rallato.AttachmentAPI.Business;
using Rallato.AttachmentAPI.Business.RequiredClaimAttachments;
using Rallato.AttachmentAPI.UI;
using Rallato.Common.Security;
using Rallato.POAssist;
using Rallato.Shared.Legacy;
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Core.UI;
using Brivino.Gui.Mvvm.WinForms;

namespace Rallato.AttachmentAPI.Controllers
{
    public class RequiredAttachmentController : IRequiredAttachmentController
    {
        public static IFactory<IRequiredAttachmentController> Factory { get; set; }

        private readonly ManageRequiredAttachmentsUseCase manageUseCase;
        private readonly GetClaimRequiredAttachmentUseCase claimRequirementsUseCase;
        private readonly IInsuranceDao payorDao;
        private readonly EditRequiredAttachmentsUseCase editUseCase;
        private readonly IPermissionsUseCase permissionsUseCase;
        private readonly IRequiredAttachmentDao requiredAttachmentDao;
        private readonly IMessagePresenter messagePresenter;

        /// <summary>
        /// Every collaborator, including the forms, is created here; only the message presenter
        /// comes from the caller, and it is used solely for the delete confirmation.
        /// </summary>
        public RequiredAttachmentController(IMessagePresenter messagePresenter)
        {
            ManageRequiredAttachmentsForm form = new ManageRequiredAttachmentsForm();
            ManageRequiredAttachmentPresenter presenter = new ManageRequiredAttachmentPresenter(form);
            requiredAttachmentDao = new RequiredAttachmentsDao();
            manageUseCase = new ManageRequiredAttachmentsUseCase(requiredAttachmentDao, form, presenter);
            permissionsUseCase = new PermissionsUseCase();

            AddOrEditRequiredAttachmentDataForm editForm = new AddOrEditRequiredAttachmentDataForm();
            payorDao = new InsuranceDao();
            editUseCase = new EditRequiredAttachmentsUseCase(editForm, payorDao, requiredAttachmentDao);
            this.messagePresenter = messagePresenter;
            claimRequirementsUseCase =
                new GetClaimRequiredAttachmentUseCase(
                    new Rallato.Persist.Core.Manager().CreateConnection());
        }
        
        public void ManageRequirements()
        {
            // When the permission check fails, this method shows nothing itself and simply
            // returns.
            if (permissionsUseCase.CheckPermissions(EPermission.RequiredClaimAttachmentsEdit))
            {
                manageUseCase.Execute();
            }
        }
        
        public List<RequiredAttachment> EditRequirement(RequiredAttachment requiredAttachment, bool isMedical)
        {
            return editUseCase.Execute(requiredAttachment, isMedical);
        }
        
        public bool DeleteRequirements(List<RequiredAttachment> deleteUs)
        {
            MessageDetails messageDetails = new MessageDetails()
            {
                Title = "Confirm",
                Message = "Are you sure you want to delete selected claim requirement(s)?"
            };
            // Deletion happens only on an explicit Yes; any other answer returns false with
            // nothing removed. The DAO receives just the DbId values, so an empty list still
            // prompts the user and then passes an empty ID list.
            if (messagePresenter.WarnUserWithQuestion(messageDetails) == BrivinoDialogResult.Yes)
            {
                requiredAttachmentDao.Delete(deleteUs.Select(a => a.DbId).ToList());
                return true;
            }
            return false;
        }

        public string GetRequirementStringForClaim(int claimId)
        {
            return claimRequirementsUseCase.GetClaimRequirementsString(new ClaimDetail(new Claim(claimId)));

        }

        public IDictionary<string, List<string>> GetClaimRequirementDictionary(int claimId)
        {
            return claimRequirementsUseCase.GetRequirementsForClaimId(claimId);
        }

        public System.Tuple<bool, string, string> SelectPayor(bool isMedical, string payorId)
        {
            // Because of the null-conditional, a null payor list from the DAO reaches the view
            // model as null instead of throwing here; otherwise only payors whose IsMedical
            // matches the argument are offered.
            List<Payor> payorItems = payorDao.GetPayors()?.Where(p => p.IsMedical == isMedical).ToList();
            SelectPayorForm payorForm = new SelectPayorForm();
            SelectPayorViewModel selectPayorViewModel = new SelectPayorViewModel(payorForm, payorItems);
            payorForm.View(selectPayorViewModel);
            // The choice is read from the view model, whose DialogResult is set by the form's OK
            // and Cancel handlers; if OK is reached with no payor selected, the ID and source of
            // payment come back null.
            if (selectPayorViewModel.DialogResult == DialogResult.OK)
            {
                return new Tuple<bool, string, string>(true, selectPayorViewModel.SelectedPayor?.PayorId,
                    selectPayorViewModel.SelectedPayor?.SourceOfPayment);
            }

            // returns false if cancel was pressed
            return new Tuple<bool, string, string>(false, payorId,
                "CI"); // CI = Commercial Insurance - default only used when the form shows and gets cancelled
        }
    }
}

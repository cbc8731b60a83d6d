using System;
using ClaimsApi.Dto.ClaimStatus;
using ClaimsManager.Entities;
using System.Collections.Generic;
using Rallato.Common.Claims;

namespace ClaimsManager.Core
{
    /// <summary>
    /// Loads the data for the claims screen without a connection being passed in. The view model
    /// sends ClaimId to most methods, but PrimaryInsuranceClaimId to LoadProcedureData and
    /// LoadClaimExtraIDs.
    /// </summary>
    public interface IClaimsManagerLoaderController
    {
        /// <summary>
        /// Loads claims between the given dates. 
        /// </summary>
        /// <param name="from">Date from to begin search.</param>
        /// <param name="to">Date to end search.</param>
        /// <returns>List of <see cref="ClaimModel"/>s within the given dates.</returns>
        List<ClaimModel> LoadClaimsFromDateRange(DateTime from, DateTime to);

        /// <summary>
        /// Loads notes from the given claim id.
        /// </summary>
        /// <param name="claimId">Given to search for.</param>
        /// <returns>List of <see cref="StatusNoteModel"/>.</returns>
        List<StatusNoteModel> LoadNotesFromClaimId(int claimId);

        /// <summary>
        /// Loads procedures using the given id.
        /// </summary>
        /// <param name="primaryInsuranceClaimId"></param>
        /// <param name="insType"></param>
        /// <returns>List of <see cref="ProcedureModel"/>s.</returns>
        List<ProcedureModel> LoadProcedureData(int primaryInsuranceClaimId, EClaimInsType insType);

        /// <summary>
        /// Loads attachments using the given id.
        /// </summary>
        /// <param name="claimId"></param>
        /// <returns>List of <see cref="ClaimAttachmentModel"/>s of claim attachment data.</returns>
        List<ClaimAttachmentModel> LoadClaimAttachments(int claimId);

        /// <summary>
        /// Loads attachments status list using the given id.
        /// </summary>
        /// <param name="claimId"></param>
        /// <returns>List of <see cref="AttachmentStatusInfoDto"/>s of claim attachment statuses.</returns>
        List<AttachmentStatusInfoDto> LoadClaimAttachmentsStatuses(int claimId);


        /// <summary>
        /// Loads provider data using the given id.
        /// </summary>
        /// <param name="providerId">Given to search for.</param>
        /// <param name="insuranceCompanyId">company id to search for.</param>
        /// <returns><see cref="ProviderData"/> associated with the given provider id.</returns>
        ProviderData LoadProviderData(string providerId, int insuranceCompanyId);

        /// <summary>
        /// Loads extra IDs using the given id.
        /// </summary>
        /// <param name="claimId"></param>
        /// <returns><see cref="ClaimExtraIDsModel"/> object containing the extra Ids of the claim.</returns>
        ClaimExtraIDsModel LoadClaimExtraIDs(int claimId);
    }
}

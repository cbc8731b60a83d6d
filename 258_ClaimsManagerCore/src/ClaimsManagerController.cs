/*
 * Provides two entry points for claims management. The loader controller passes each call
 * unchanged to ClaimsManagerLoaderUseCase and returns its result. ClaimsManagerController runs
 * ClaimsManagerUseCase inside an error-log scope. Neither class adds logic of its own: error
 * handling and connection handling live in the use cases.
 */
using System;

namespace ClaimsManager.Core
{
	using System.Collections.Generic;
	using Entities;
	using ClaimsApi;
	using ClaimsApi.Dto.ClaimStatus;
	using Brivino.Core;
	using Rallato.Shared.Nondb;
	using Rallato.Common.Claims;

	/// <summary>
	/// Lists the read operations on claim data. ClaimsManagerLoaderController implements it by
	/// delegation, so callers can depend on this contract rather than on the use case.
	/// </summary>
	public interface IClaimsManagerLoaderController
	{
		List<StatusNoteModel> LoadNotesFromClaimId(int claimId);
		List<ClaimModel> LoadClaimsFromDateRange(DateTime from, DateTime to);
		ProviderData LoadProviderData(string providerId, int insuranceCompanyId);
		List<ProcedureModel> LoadProcedureData(int primaryInsuranceClaimId, EClaimInsType insType);
		List<ClaimAttachmentModel> LoadClaimAttachments(int claimId);
		List<AttachmentStatusInfoDto> LoadClaimAttachmentsStatuses(int claimId);
		ClaimExtraIDsModel LoadClaimExtraIDs(int claimId);
	}

	public class ClaimsManagerLoaderController : IClaimsManagerLoaderController
	{
		/// <summary>
		/// Static and settable, so the factory assigned here is shared by every user of the type in
		/// the process.
		/// </summary>
		public static IFactory<IClaimsManagerLoaderController> Factory { get; set; }

		private readonly ClaimsManagerLoaderUseCase useCase;

		public ClaimsManagerLoaderController(ClaimsManagerLoaderUseCase useCase)
		{
			this.useCase = useCase;
		}

		public List<StatusNoteModel> LoadNotesFromClaimId(int claimId)
		{
			return useCase.LoadNotesFromClaimId(claimId);
		}

		public List<ClaimModel> LoadClaimsFromDateRange(DateTime from, DateTime to)
		{
			return useCase.LoadClaimsFromDateRange(from, to);
		}

		public ProviderData LoadProviderData(string providerId, int insuranceCompanyId)
		{
			return useCase.LoadProviderData(providerId, insuranceCompanyId);
		}

		public List<ProcedureModel> LoadProcedureData(int primaryInsuranceClaimId, EClaimInsType insType)
		{
			return useCase.LoadProcedureData(primaryInsuranceClaimId, insType);
		}

		public List<ClaimAttachmentModel> LoadClaimAttachments(int claimId)
		{
			return useCase.LoadClaimAttachments(claimId);
		}

		public ClaimExtraIDsModel LoadClaimExtraIDs(int claimId)
		{

			return useCase.LoadClaimExtraIDs(claimId);
		}

		public List<AttachmentStatusInfoDto> LoadClaimAttachmentsStatuses(int claimId)
		{
			return useCase.LoadClaimAttachmentsStatuses(claimId);
		}
	}

	public class ClaimsManagerController
	{
		public static IFactory<ClaimsManagerController> Factory { get; set; }

		private readonly ClaimsManagerUseCase useCase;

		public ClaimsManagerController(ClaimsManagerUseCase useCase)
		{
			this.useCase = useCase;
		}

		public void Execute()
		{
			// The log scope wraps the whole use-case run and is disposed whether Execute returns
			// normally or throws.
			using (new Rallato.TcDiagnostics.GenericErrorLog("ClaimsManager", false))
			{
				useCase.Execute();
			}
		}
	}
}

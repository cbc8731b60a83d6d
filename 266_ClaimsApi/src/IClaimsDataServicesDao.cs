/*
 * Declares the data service calls PostClaimUseCase relies on. Batch claim submission and
 * attachment-only submission return response DTOs, while provider, patient and subscriber saves
 * report success as a bool on the caller's connection.
 */
using ClaimsApi.Business;
using ClaimsApi.Dto;
using ClaimsApi.Dto_Interfaces;
using ClaimsApi.Interfaces;

namespace ClaimsApi
{
	public interface IClaimsDataServicesDao
	{
		SubmitClaimsResponseDto SubmitClaims(System.Collections.Generic.List<IPelneroClaimDto> claims);

		bool SaveProvider(ProviderSaveData providerSaveData, Rallato.Persist.Common.IConnection con);

		bool SavePatient(PatientSaveData patientSaveData, Rallato.Persist.Common.IConnection con);

		bool SaveSubscriber(SubscriberSaveData subscriberSaveData, bool useOtherSubscriber, Rallato.Persist.Common.IConnection con);

		SubmitClaimsResponseDto SubmitAttachmentOnly(IAttachmentOnlyDto attachmentOnly);
	}
}

/*
 * Factory that builds the post-claims controller and registers on its Ninject kernel everything
 * needed to select, validate, fill and send claims. Claim DTOs are built through the same fill use
 * case and DAOs as the fill factory. The sending side adds the data-services DAOs and credentials,
 * the HTTP request DAO and the URL service. The UI side adds the pre-submission validation view, a
 * message provider, a permissions use case and a short result display.
 */
using ClaimsApi.Business;
using ClaimsApi.Business_Interfaces;
using ClaimsApi.Dao;
using ClaimsApi.Dao.ClaimStatus;
using ClaimsApi.Dao_Interfaces;
using ClaimsApi.Dao_Interfaces.ClaimStatus;
using ClaimsApi.Wpf;
using Pelnero.Common.DataAccess;
using Pelnero.Common.Entities;
using Pelnero.DataAccess.Faircom;
using Rallato.Common.Forms;
using Rallato.Common.Security;
using Rallato.Persist.Common;
using Rallato.Shared.Legacy;
using Rallato.Shared.Nondb;
using Brivino.Core;
using ClaimsApi;
using Pelnero.Common.Services.Url;


namespace Pelnero.Common.Main.Factories.ClaimsApi
{
    public class PostClaimsControllerFactory : NinjectFactory<PostClaimsController>, IFactory<PostClaimsController>
    {
        protected override void Configure()
        {
            Kernel.Bind<IClaimsDataServicesDao>().To<ClaimsDataServicesDao>();
            Kernel.Bind<IClaimsServicesDataCredentialsDao>().To<ClaimsDataServicesCredentialsDao>();
            // Posting uses the plain HTTP request DAO, where the comparison factory swaps in a
            // comparison-specific one.
            Kernel.Bind<IHttpRequestDao>().To<HttpRequestDao>();
            // The validation view is the pre-submission screen, so claims can be checked before
            // they are sent.
            Kernel.Bind<IValidateClaimsView>().To<PreSubmissionView>();
            Kernel.Bind<IFillClaimDtoUseCase>().To<FillClaimDtoUseCase>();
            Kernel.Bind<IClaim2Dao>().To<Claim2Dao>();
            Kernel.Bind<IOverrideBillingProviderDao>().To<OverrideBillingProviderDao>();
            Kernel.Bind<IProviderDao>().To<ProviderDao>();
            Kernel.Bind<IPracticeDao>().To<PracticeDao>();
            Kernel.Bind<IConnectionDao>().To<ConnectionDao>();
            Kernel.Bind<IReportClaimsDao>().To<ReportClaimsDao>();
            Kernel.Bind<ISubscriberDao>().To<SubscriberDao>();
            Kernel.Bind<IInsuredDao>().To<InsuredDao>();
            Kernel.Bind<IOtherClaimDataDao>().To<OtherClaimDataDao>();
            Kernel.Bind<IClaimStatusDao>().To<ClaimStatusDao>();
            Kernel.Bind<IAttachmentDao>().To<AttachmentDao>();
            Kernel.Bind<IConfigurationDataDao>().To<IniFileDao>();
            // The message provider is bound here but not in the comparison factory, which also has
            // no view bindings.
            Kernel.Bind<IMessageProvider>().To<MessageProvider>();
            Kernel.Bind<IFeeScheduleDao>().To<FeeScheduleDao>();
            Kernel.Bind<ITaxProcCodeIdsDao>().To<TaxProcCodeIdsDao>();
            Kernel.Bind<IGenericPacifierDao>().To<GenericPacifierDao>();

            // The permissions use case is bound before the selection and validation use cases.
            Kernel.Bind<IPermissionsUseCase>().To<PermissionsUseCase>();
            // The result use case and its view are both the short variants and are bound as a
            // pair.
            Kernel.Bind<IDisplaySubmitClaimResultUseCase>().To<DisplaySubmitClaimResultShortUseCase>();
            Kernel.Bind<IDisplaySubmitClaimsResponseShortView>().To<DisplaySubmitClaimsResponseShortView>();
            Kernel.Bind<IInsPayorDao>().To<InsPayorDao>();
            Kernel.Bind<IPelneroPaths>().To<RegFuncsInstance>();
            Kernel.Bind<ISelectedClaimsUseCase>().To<SelectedClaimsUseCase>();
            Kernel.Bind<IValidateClaimsUseCase>().To<ValidateClaimsUseCase>();
            Kernel.Bind<IMedicalFacilityAddressDao>().To<MedicalFacilityAddressDao>();
            Kernel.Bind<IMedLogDao>().To<MedLogDao>();
            // The URL service supplies endpoint addresses to services that look them up.
            Kernel.Bind<IUrlService>().To<UrlService>();

        }


    }
}

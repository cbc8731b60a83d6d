/*
 * Factory that builds the controller which submits claims for comparison. Its Ninject kernel gets
 * nearly the same bindings as the posting factory: the data-services DAOs and credentials, the
 * fill use case and its claim, provider, payer, fee, attachment and facility DAOs, plus the
 * permissions, selection and validation use cases. The HTTP request DAO is the comparison variant.
 * No view, message provider or result display is bound, so the kernel can only resolve non-UI
 * collaborators from this list.
 */
using ClaimsApi;
using ClaimsApi.Business;
using ClaimsApi.Business_Interfaces;
using ClaimsApi.Dao;
using ClaimsApi.Dao.ClaimStatus;
using ClaimsApi.Dao_Interfaces;
using ClaimsApi.Dao_Interfaces.ClaimStatus;
using Pelnero.Common.DataAccess;
using Pelnero.Common.Entities;
using Pelnero.DataAccess.Faircom;
using Rallato.Common.Security;
using Rallato.Persist.Common;
using Rallato.Shared.Legacy;
using Rallato.Shared.Nondb;
using Brivino.Core;
using SubmitClaimsForComparison;
using Pelnero.Common.Services.Url;

namespace Pelnero.Common.Main.Factories.ClaimsApi
{
    public class SubmitClaimsForComparisonControllerFactory : NinjectFactory<SubmitClaimsForComparisonController>, IFactory<SubmitClaimsForComparisonController>
    {
        protected override void Configure()
        {
            Kernel.Bind<IClaimsDataServicesDao>().To<ClaimsDataServicesDao>();
            Kernel.Bind<IClaimsServicesDataCredentialsDao>().To<ClaimsDataServicesCredentialsDao>();
            // This is the one binding that sets comparison apart from posting: requests go through
            // the comparison DAO instead of the plain one.
            Kernel.Bind<IHttpRequestDao>().To<HttpRequestForComparisonDao>();
            Kernel.Bind<IFillClaimDtoUseCase>().To<FillClaimDtoUseCase>();
            Kernel.Bind<IClaim2Dao>().To<Claim2Dao>();
            Kernel.Bind<IConnectionDao>().To<ConnectionDao>();
            Kernel.Bind<IOverrideBillingProviderDao>().To<OverrideBillingProviderDao>();
            Kernel.Bind<IProviderDao>().To<ProviderDao>();
            Kernel.Bind<IPracticeDao>().To<PracticeDao>();
            Kernel.Bind<ISubscriberDao>().To<SubscriberDao>();
            Kernel.Bind<IInsuredDao>().To<InsuredDao>();
            Kernel.Bind<IOtherClaimDataDao>().To<OtherClaimDataDao>();
            Kernel.Bind<IClaimStatusDao>().To<ClaimStatusDao>();
            Kernel.Bind<IAttachmentDao>().To<AttachmentDao>();
            Kernel.Bind<IConfigurationDataDao>().To<IniFileDao>();
            Kernel.Bind<IInsPayorDao>().To<InsPayorDao>();
            Kernel.Bind<IFeeScheduleDao>().To<FeeScheduleDao>();
            Kernel.Bind<ITaxProcCodeIdsDao>().To<TaxProcCodeIdsDao>();
            // Permission, selection and validation use cases match those used when posting, so
            // claims are checked the same way before comparison.
            Kernel.Bind<IPermissionsUseCase>().To<PermissionsUseCase>();
            Kernel.Bind<IPelneroPaths>().To<RegFuncsInstance>();
            Kernel.Bind<ISelectedClaimsUseCase>().To<SelectedClaimsUseCase>();
            Kernel.Bind<IValidateClaimsUseCase>().To<ValidateClaimsUseCase>();
            Kernel.Bind<IMedicalFacilityAddressDao>().To<MedicalFacilityAddressDao>();
            Kernel.Bind<IMedLogDao>().To<MedLogDao>();
            Kernel.Bind<IGenericPacifierDao>().To<GenericPacifierDao>();
            // The data-services DAO reads the e-claims host from the URL service, as in posting.
            Kernel.Bind<IUrlService>().To<UrlService>();

        }


    }
}

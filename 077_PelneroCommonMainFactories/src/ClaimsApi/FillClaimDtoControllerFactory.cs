/*
 * Factory that builds the controller which fills a claim DTO, registering on its Ninject kernel
 * the fill use case and the data sources it may draw on. These include claim, provider,
 * subscriber, insured, practice, payer, fee schedule, attachment, facility address and log DAOs,
 * plus configuration and path services.
 */
using Pelnero.Common.DataAccess;
using Pelnero.Common.Entities;
using Pelnero.DataAccess.Faircom;
using Rallato.Persist.Common;
using Brivino.Core;
using ClaimsApi.Dao;
using ClaimsApi.Dao_Interfaces;
using ClaimsApi.Business;
using ClaimsApi.Business_Interfaces;
using Rallato.Shared.Nondb;

namespace Pelnero.Common.Main.Factories.ClaimsApi
{
    public class FillClaimDtoControllerFactory : NinjectFactory<FillClaimDtoController>, IFactory<FillClaimDtoController>
    {
        protected override void Configure()
        {
            // The claim DAO and the connection DAO are bound side by side, so DAOs built here can
            // get a connection from the same kernel.
            Kernel.Bind<IClaim2Dao>().To<Claim2Dao>();
            Kernel.Bind<IConnectionDao>().To<ConnectionDao>();
            Kernel.Bind<IOverrideBillingProviderDao>().To<OverrideBillingProviderDao>();
            Kernel.Bind<IProviderDao>().To<ProviderDao>();
            Kernel.Bind<ISubscriberDao>().To<SubscriberDao>();
            Kernel.Bind<IInsuredDao>().To<InsuredDao>();
            Kernel.Bind<IPracticeDao>().To<PracticeDao>();
            Kernel.Bind<IOtherClaimDataDao>().To<OtherClaimDataDao>();
            // The same fill use case is bound in the post-claims and comparison factories, so the
            // DTO is built alike in all three.
            Kernel.Bind<IFillClaimDtoUseCase>().To<FillClaimDtoUseCase>();
            Kernel.Bind<IAttachmentDao>().To<AttachmentDao>();
            // Configuration data is read through the INI file DAO.
            Kernel.Bind<IConfigurationDataDao>().To<IniFileDao>();
            Kernel.Bind<IFeeScheduleDao>().To<FeeScheduleDao>();
            Kernel.Bind<ITaxProcCodeIdsDao>().To<TaxProcCodeIdsDao>();
            Kernel.Bind<IGenericPacifierDao>().To<GenericPacifierDao>();
            Kernel.Bind<IInsPayorDao>().To<InsPayorDao>();
            // Pelnero path lookups resolve through the RegFuncsInstance wrapper.
            Kernel.Bind<IPelneroPaths>().To<RegFuncsInstance>();
            Kernel.Bind<IMedicalFacilityAddressDao>().To<MedicalFacilityAddressDao>();
            Kernel.Bind<IMedLogDao>().To<MedLogDao>();
        }
    }
}

/*
 * Implements IUseCaseHolder as settable properties carrying a claim type selection, a connection
 * DAO and two use cases; it has no behavior.
 */
using ClaimsApi.Business_Interfaces;
using Rallato.Persist.Common;

namespace ClaimsApi.Business
{
    public class UseCaseHolder : IUseCaseHolder
    {
        public int claimTypeSelection { get; set; }
        public IConnectionDao connectionDao { get; set; }
        public ISelectedClaimsUseCase selectedClaimsUseCase { get; set; }
        public IFillClaimDtoUseCase fillClaimDtoUseCase { get; set; }
    }
}

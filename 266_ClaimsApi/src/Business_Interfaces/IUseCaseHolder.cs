using ClaimsApi.Interfaces;
using Rallato.Persist.Common;

namespace ClaimsApi.Business_Interfaces
{
    /// <summary>
    /// Holds the selection value and the use cases built for one submission run, so each step
    /// shares them.
    /// </summary>
    public interface IUseCaseHolder
    {
        //claim type selection
        int claimTypeSelection { get; set; }
        //connection dao
        IConnectionDao connectionDao { get; set; }
        //selected claims use case
        ISelectedClaimsUseCase selectedClaimsUseCase { get; set; }
        //fill claim dto use case
        IFillClaimDtoUseCase fillClaimDtoUseCase { get; set; }
    }
}

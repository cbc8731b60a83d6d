/*
 * Contract for making sure that a given payor's id has a default entry selected.
 */
using Pelnero.Common.Entities;

namespace Rallato.AttachmentAPI.Controllers
{
    public interface IInsurancePayorController
    {
        void EnsurePayorIdHasDefaultSelected(Payor selectedPayor);
    }
}

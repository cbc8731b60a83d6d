/*
 * Reports which requirement for request-to-pay services is unmet, or AllEnabled. Unknown is zero.
 */
namespace Rallato.RequestToPay.Entities
{
    public enum RequestToPayServicesEnabledStatus
    {
        Unknown = 0,
        DorroRixNotEnabled = 1,
        NoETransId = 2,
        RequestToPayNotEnabled = 3,
        AllEnabled = 4,
    }
}

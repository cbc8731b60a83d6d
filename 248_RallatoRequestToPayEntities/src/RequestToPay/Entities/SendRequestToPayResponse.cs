/*
 * Lists outcome codes for sending a request to pay. Unknown is zero and so the default value.
 */
namespace RequestToPay.Entities
{
    public enum SendRequestToPayResponse
    {
        Unknown = 0,
        Success = 1,
        Failed = 2,
    }
}

/*
 * Defines two short-backed enums: ClaimStatus for a claim's stage from creation through sending,
 * batching, printing, electronic results and receipt, and EStatus for result codes.
 */
using Rallato.Persist;

namespace AccountAPI.Data
{
    public enum ClaimStatus : short
    {
        Created      = 0,
        Sent         = 1,
        Batched      = 2,
        Printed      = 3,
        eSent        = 4,
        eValidated   = 5,
        eWarning     = 6,
        eRejected    = 7,
        Received     = 8
    }

    public enum EStatus : short
    {
        NONE         = 0,
        OK           = 1,
        INVALID      = 2,
        NOT_FOUND    = 3,
        DELETED      = 4,
        INFO         = 5
    }
}   

/*
 * Outcomes of a send: sent, server error, or no connection.
 */
using System;

namespace CalnoVan.Model.Enum
{
    public enum SendingResultValue
    {
        Sent,
        ServerError,
        NoConnection,
    }
}

/*
 * Declares a read-only view of an address record. Every member is a getter, so callers cannot
 * change address data through this interface.
 */
using System;



namespace ValtaNix.Common.Interfaces
{
    public interface IRallatoAddress
    {
        int address_addrid { get; }
        string address_street1 { get; }
        string address_city { get; }
        string address_country { get; }
        string address_phoneext { get; }
        byte address_ptrcount { get; }
        string address_state { get; }
        string address_zipcode { get; }
        string address_phone { get; }
        string address_street2 { get; }
        DateTime address_automodifiedtimestamp { get; }
    }
}

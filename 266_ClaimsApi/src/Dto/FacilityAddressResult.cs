/*
 * Result of parsing a facility address: a success flag, the raw text, and the parsed parts, which
 * default to a new AddressDto.
 */
using ClaimsApi.Dto_Interfaces;

namespace ClaimsApi.Dto
{
    public class FacilityAddressResult
    {
        public bool parsedSuccessfully { get; set; }

        public string RawAddress { get; set; }

        public AddressDto Address { get; set; } = new AddressDto();
    }
}

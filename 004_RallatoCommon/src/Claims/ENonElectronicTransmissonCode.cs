/*
 * Int-backed way a non-electronic attachment is supplied; Undefined is the zero default.
 */
namespace Rallato.Common.Claims
{
    public enum ENonElectronicTransmissonCode
    {
        Undefined,
        AvailOnRequest,
        BySnailMail,
        ByEMail,
        ByFax,
    }
}

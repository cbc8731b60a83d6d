/*
 * Byte states of an electronic EOB entry: unprocessed at zero, then posted, several skipped kinds,
 * deleted and automatic.
 */
namespace Rallato.Common.Claims
{
    public enum EEOBeStatusType:byte
    {
        EOBeStatusUnprocessed=0,
        EOBeStatusPosted,
        EOBeStatusSkipped,
        EOBeStatusInvSkipped,
        EOBeStatusNFSkipped,
        EOBeStatusEOBSkipped,
        EOBeStatusNFDeleted,
        EOBeStatusAuto
    }
}

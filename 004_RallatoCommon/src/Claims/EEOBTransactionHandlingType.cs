/*
 * Byte EOB transaction handling codes, one letter per member, numbered 0 to 6 in declared order;
 * reordering the members would renumber them.
 */
namespace Rallato.Common.Claims
{
    public enum EEOBTransactionHandlingType:byte
    {
        EOBTransactionHandlingTypeC=0,
        EOBTransactionHandlingTypeD,
        EOBTransactionHandlingTypeH,
        EOBTransactionHandlingTypeI,
        EOBTransactionHandlingTypeP,
        EOBTransactionHandlingTypeU,
        EOBTransactionHandlingTypeX
    }
}

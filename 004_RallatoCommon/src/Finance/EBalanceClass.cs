/*
 * Byte balance class: forward balance is 0, initial balance is 1.
 */
namespace Rallato.Common.Finance
{
    public enum EBalanceClass : byte
    {
        BalanceForward = 0,
        InitalBalance = 1
    }
}

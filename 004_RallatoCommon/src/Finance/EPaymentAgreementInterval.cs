/*
 * Byte payment interval: Monthly is 0, while Undefined (255) and Once (254) sit at the top.
 */
namespace Rallato.Common.Finance
{
    public enum EPaymentAgreementInterval : byte
    {
        Undefined = 255,
        Once = 254,
        Monthly = 0, //DefaultInterval
        SemiMonthly,
        BiWeekly,
        Weekly,
    }
}

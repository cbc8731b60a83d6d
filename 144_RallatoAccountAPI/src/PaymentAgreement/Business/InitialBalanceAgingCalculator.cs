/*
 * Nets credits against charges across four aging brackets. Negative bracket values are pooled into
 * one credit and zeroed, the pool is applied to the positive brackets from oldest to newest, and
 * any credit left goes into 0-30, which can then end negative. The steps share state through
 * static fields, so they must run in Calculate's order; each call leaves the credit pool at zero
 * for the next.
 */
namespace Rallato.AccountAPI.PaymentAgreement.Business
{
    public static class InitialBalanceAgingCalculator
    {
        private static decimal temp0to30;
        private static decimal temp31to60;
        private static decimal temp61to90;
        private static decimal temp91plus;
        private static decimal tempCredit;

        public static InitialBalanceModel Calculate(decimal aging0To30, decimal aging31to60, decimal aging61to90, decimal aging91plus)
        {
            // Example: (100, -150, 50, 200) sorts to 100, 0, 50, 200 with credit -150; 91+ absorbs
            // it down to 50, giving 100, 0, 50, 50 and a total of 200, the same sum as the input.
            SortChargesAndCredits(aging0To30, aging31to60, aging61to90, aging91plus);
            return AllocateCredits();
        }

        private static InitialBalanceModel AllocateCredits()
        {
            temp91plus = AllocateCreditForBracket(temp91plus);
            temp61to90 = AllocateCreditForBracket(temp61to90);
            temp31to60 = AllocateCreditForBracket(temp31to60);
            AllocateRemainingCredit();
            return PopulateModel();
        }

        private static InitialBalanceModel PopulateModel()
        {
            return new InitialBalanceModel
            {
                Aging0to30 = temp0to30,
                Aging31to60 = temp31to60,
                Aging61to90 = temp61to90,
                Aging91plus = temp91plus,
                TotalBalance = temp0to30 + temp31to60 + temp61to90 + temp91plus
            };
        }

        /// <summary>
        /// The 0-30 bracket never goes through AllocateCreditForBracket, so leftover credit lands
        /// here even past zero: brackets 30, 0, 0, -100 end with -70 in 0-30.
        /// </summary>
        private static void AllocateRemainingCredit()
        {
            temp0to30 += tempCredit;
            tempCredit = 0;
        }

        private static decimal AllocateCreditForBracket(decimal agingBracketValue)
        {
            // No credit left, or nothing in this bracket to offset, so it passes through
            // unchanged.
            if (tempCredit >= 0 || agingBracketValue <= 0)
            {
                return agingBracketValue;
            }

            // Credit larger than the bracket wipes it out and carries the rest, e.g. credit -150
            // against 100 leaves -50; equal amounts fall through and return 0.
            if (System.Math.Abs(tempCredit) > agingBracketValue)
            {
                tempCredit += agingBracketValue;
                return 0;
            }

            var temp = agingBracketValue + tempCredit;
            tempCredit = 0;
            return temp;
        }

        private static void SortChargesAndCredits(decimal aging0To30, decimal aging31to60, decimal aging61to90, decimal aging91plus)
        {
            temp0to30 = SortChargesAndCreditsForBracketValue(aging0To30);
            temp31to60 = SortChargesAndCreditsForBracketValue(aging31to60);
            temp61to90 = SortChargesAndCreditsForBracketValue(aging61to90);
            temp91plus = SortChargesAndCreditsForBracketValue(aging91plus);
        }

        private static decimal SortChargesAndCreditsForBracketValue(decimal agingBracketValue)
        {
            // Zero takes the credit path too, adding nothing to the pool and returning 0.
            if (agingBracketValue > 0)
            {
                return agingBracketValue;
            }

            tempCredit += agingBracketValue;
            return 0;
        }
    }
}

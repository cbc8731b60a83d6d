/*
 * Pairs an insured id with a carrier id in two public fields set by the constructor.
 */
namespace Rallato.PORep.Misc.Guestimate
{
    public class InsuredIdTuple
    {
        public int insuredId;
        public int insCarrierId;
        public InsuredIdTuple(int insId, int carrierId)
        {
            insuredId = insId;
            insCarrierId = carrierId;
        }
    }
}

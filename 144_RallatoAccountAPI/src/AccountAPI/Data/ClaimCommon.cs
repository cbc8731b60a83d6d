using Rallato.Persist;
 
namespace AccountAPI.Data
{
    /// <summary>
    ///     each insurance payment processed is constructed with a status flag that shows its progress thru
    ///     the balancing process.
    /// </summary>
    /// <remarks>
    ///     Do not add, delete, or rearrange contents without proper regression testing and accommodation
    ///     for establish stored records.
    /// </remarks>
    public enum PaidStatus : short
    {
        /// <summary>
        /// Values are stored, so existing numbers must stay fixed.
        /// </summary>
        PENDING = 0, //processed, but not complete
        POSTED = 1, //completed the balancing process and the counterpart estimate adjustments are made
        SKIPPED = 2 //marked as such by the operator at view of EOB; will not found again in the selectable EOB list
    }

    /// <summary>
    ///     each line item of a payment can be associated to any of these service code pairs in order
    ///     to distiguish the accuracy of the portion it contributes to the total payment.
    /// </summary>
    /// <remarks>
    ///     Do not add, delete, or rearrange contents without proper regression testing and accommodation
    ///     for establish stored records.
    /// </remarks>
    public enum PaymentTypes : short
    {
        /// <summary>
        /// Each name's PRI_ or SEC_ prefix marks primary or secondary insurance. The values are
        /// positional from zero, so inserting a member renumbers the stored codes.
        /// </summary>
        PRI_PAYMENT = 0,    //primary: proper allocation to estimate
        PRI_ADJUSTMENT,     //primary: insurance believes work estimated to be more/less than it really was
        PRI_ADDITIONAL,     //primary: required downgrade of estimate to different proceedure
        SEC_PAYMENT,        //secondary: proper allocation to estimate
        SEC_ADJUSTMENT,     //secondary: insurance believes work estimated to be more/less than it really was
        SEC_ADDITIONAL,     //secondary: required downgrade of estimate to different proceedure
        UNKNOWN_PMT,        //could not be determined
        UNKNOWN_ADJ,        //could not be determined
        /// <summary>
        /// Records with DENIED or INFORMATIONAL are not allocated against the estimate.
        /// </summary>
        DENIED,             //insurance refused to consider estimate
        INFORMATIONAL       //no allocation so no effect on the estimate
    }
}

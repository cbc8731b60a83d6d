namespace Brivino.Pos.Entities
{
    #region Namespace using statements



    using System.ComponentModel;



    #endregion Namespace using statements



    /// <summary>
    /// Source of the charge.
    /// </summary>
    public enum SourceFieldType : short
    {
        /// <summary>
        /// Charge is from Pelnero.
        /// </summary>
        [Description("Pelnero")]
        Pelnero = 0,



        /// <summary>
        /// Charge is from QuickBill.
        /// </summary>
        [Description("QuickBill")]
        QuickBill = 1,

        /// <summary>
        /// Charge is from Practice Pay.
        /// </summary>
        [Description("Practice Pay")]
        PracticePay = 2,

        /// <summary>
        /// Charge is from eCentral.
        /// </summary>
        [Description("eCentral")]
        eCentral = 3,

        /// <summary>
        /// Charge is from Request To Pay.
        /// </summary>
        [Description("Request To Pay")]
        RequestToPay = 4,

        /// <summary>
        /// Charge is from QuickBill Email.
        /// </summary>
        [Description("QuickBill Email")]
        QuickBillEmail = 5,

        /// <summary>
        /// Charge is from QuickBill Text.
        /// </summary>
        [Description("QuickBill Text")]
        QuickBillText = 6,

        /// <summary>
        /// Charge is from QuickBill Mail.
        /// </summary>
        [Description("QuickBill Mail")]
        QuickBillMail = 7,

        /// <summary>
        /// Undefined charge.
        /// </summary>
        [Description("Unknown")]
        Undefined = 100,
    }
}

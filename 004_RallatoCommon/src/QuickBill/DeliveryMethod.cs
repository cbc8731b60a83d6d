using System;

namespace Rallato.Common.QuickBill
{
    [Flags]
    public enum DeliveryMethod : short
    {
        /// <summary>
        /// PracticeDefault is zero, so it means no explicit method; All is 0x07, the three bits
        /// combined, and must grow if a bit is added.
        /// </summary>
        PracticeDefault = 0x00,
        Mail = 0x1,
        Email = 0x2,
        PhoneText = 0x04,
        All = 0x07

        // if anything is added to this listing, update DeliveryMethodDropDown > Initialize
    }
}

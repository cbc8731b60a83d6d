namespace Rallato.Common.QuickBill
{
    /// <summary>
    /// Contains helper methods for interacting with <see cref="DeliveryMethod"/>
    /// enumerations.
    /// </summary>
    public static class DeliveryMethodHelper
    {
        #region Methods
        /// <summary>
        /// Returns true when <paramref name="deliveryMethod"/> is equal to
        /// <see cref="DeliveryMethod.PracticeDefault"/>.
        /// </summary>
        public static bool IsPracticeDefault(DeliveryMethod deliveryMethod)
        {
            // Compares the whole value, so PracticeDefault combined with any other flag is not
            // reported as the default.
            return deliveryMethod == DeliveryMethod.PracticeDefault;
        }

        /// <summary>
        /// Returns true when <paramref name="deliveryMethod"/> contains
        /// <see cref="DeliveryMethod.Mail"/>.
        /// </summary>
        public static bool IsMailSelected(DeliveryMethod deliveryMethod)
        {
            return (deliveryMethod & DeliveryMethod.Mail) == DeliveryMethod.Mail;
        }

        /// <summary>
        /// Returns true when <paramref name="deliveryMethod"/> contains
        /// <see cref="DeliveryMethod.Email"/>.
        /// </summary>
        public static bool IsEmailSelected(DeliveryMethod deliveryMethod)
        {
            return (deliveryMethod & DeliveryMethod.Email) == DeliveryMethod.Email;
        }

        /// <summary>
        /// Returns true when <paramref name="deliveryMethod"/> contains
        /// <see cref="DeliveryMethod.PhoneText"/>.
        /// </summary>
        public static bool IsTextSelected(DeliveryMethod deliveryMethod)
        {
            return (deliveryMethod & DeliveryMethod.PhoneText) == DeliveryMethod.PhoneText;
        }

        /// <summary>
        /// Returns true when <paramref name="deliveryMethod"/> is equal to
        /// <see cref="DeliveryMethod.All"/>.
        /// </summary>
        public static bool AreAllSelected(DeliveryMethod deliveryMethod)
        {
            // True only when exactly all flags in All are set and nothing else.
            return deliveryMethod == DeliveryMethod.All;
        }
        /// <summary>
        /// Gives All with the chosen flag cleared, used as a mask; for example, All ^ Email keeps
        /// Mail and PhoneText.
        /// </summary>
        private static DeliveryMethod RemoveFromSelection(DeliveryMethod methodToRemove)
        {
            // XOR flags to remove.
            return DeliveryMethod.All ^ methodToRemove;
        }
        /// <summary>
        /// Returns <paramref name="deliveryMethod"/> with or without
        /// <see cref="DeliveryMethod.Email"/> present.
        /// </summary>
        public static DeliveryMethod SetEmailSelected(DeliveryMethod deliveryMethod, bool b)
        {
            if (b)
            {
                deliveryMethod = deliveryMethod | DeliveryMethod.Email;
            }
            else
            {
                // Masking with All also drops any bits outside All that the input carried.
                deliveryMethod = deliveryMethod & RemoveFromSelection(DeliveryMethod.Email);
            }
            return deliveryMethod;
        }

        /// <summary>
        /// Returns <paramref name="deliveryMethod"/> with or without
        /// <see cref="DeliveryMethod.Mail"/> present.
        /// </summary>
        public static DeliveryMethod SetMailSelected(DeliveryMethod deliveryMethod, bool b)
        {
            if (b)
            {
                deliveryMethod = deliveryMethod | DeliveryMethod.Mail;
            }
            else
            {
                deliveryMethod = deliveryMethod & RemoveFromSelection(DeliveryMethod.Mail);
            }
            return deliveryMethod;
        }

        /// <summary>
        /// Returns <paramref name="deliveryMethod"/> with or without
        /// <see cref="DeliveryMethod.PhoneText"/> present.
        /// </summary>
        public static DeliveryMethod SetTextSelected(DeliveryMethod deliveryMethod, bool b)
        {
            if (b)
            {
                deliveryMethod = deliveryMethod | DeliveryMethod.PhoneText;
            }
            else
            {
                deliveryMethod = deliveryMethod & RemoveFromSelection(DeliveryMethod.PhoneText);
            }
            return deliveryMethod;
        }
        #endregion
    }
}

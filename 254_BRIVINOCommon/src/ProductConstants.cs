/*
 * Names the known product keys and checks whether a given key is one of them.
 */
using System;

namespace BRIVINO.Common
{
    public class ProductConstants
    {
        public static readonly string ProductKey_eCentral = "eCentral";
        public static readonly string ProductKey_quickbill = "quickbill";
        public static readonly string ProductKey_Pelnero = "Pelnero";
        public static readonly string ProductKey_eTrans = "eTrans";

        public static bool IsValidProduct(string productKey)
        {
            // eTrans matches as a substring, so "eTrans2" passes, while the other keys must match
            // exactly and case-sensitively. productKey must not be null.
            return productKey.Contains(ProductKey_eTrans)
                || productKey == ProductKey_eCentral
                || productKey == ProductKey_quickbill
                || productKey == ProductKey_Pelnero;
        }
    }
}

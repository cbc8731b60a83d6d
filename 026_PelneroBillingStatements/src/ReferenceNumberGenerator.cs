/*
 * Hands out increasing long IDs, starting from the clock's ticks when the class initializes and
 * adding one per call.
 */
using System;

namespace Pelnero.BillingStatements
{
    public static class ReferenceNumberGenerator
    {
        private static long referenceIdIncrementer = DateTime.Now.Ticks;

        public static long CreateReferenceId()
        {
            return referenceIdIncrementer++;
        }
    }
}

/*
 * Pushes a payment or adjustment entry to a native library. Update packs the entry into a
 * byte-packed struct and passes it by value to a cdecl export, and Delete passes only the entry's
 * Id to a stdcall export. Both report success only when the native call returns a positive number.
 * Any exception, such as a missing library, is written to the console and becomes false.
 */
using Pelnero.Common.Entities;
using System;
using System.Runtime.InteropServices;

namespace Rallato.PORep.Finance
{
    internal static class PaymentEntryUpdate
    {
        /// <summary>
        /// Sequential layout with Pack = 1 sends the fields in declaration order with no padding,
        /// so that order, not the constructor's, is what the native side reads; ByValTStr strings
        /// travel as fixed-size inline ANSI buffers, cut to fit with a terminating NUL.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct PaymentUpdateData
        {
            public PaymentUpdateData(IPaymentEntry entry)
            {
                PaymentId = entry.Id;
                GuarantorId = entry.GuarantorId;
                PatientLinkId = entry.LinkedToId;
                PaymentDate = entry.Date.ToRallatoDate();
                ApplyToPayment = (byte)(entry.ApplyToPaymentAgreement ? 1 : 0);
                PaymentTypeId = (byte)entry.TypeId;
                ProviderId = entry.ProviderId;
                // The amount goes in hundredths, truncated, so 12.345 becomes 1234; a value
                // outside the Int32 range throws OverflowException, which Update's catch turns
                // into false.
                Amount = (int)(entry.Amount * 100m);
                CheckNumber = entry.CheckNumber;
                BankNumber = entry.BankNumber;
            }

            // 4 + '\0'
            private const int PROVIDERIDLEN = 4;
            // 20 + '\0'
            private const int CHECKNUMLEN = 21;
            // 19 + '\0'
            private const int BANKNUMLEN = 20;

            public Int32 PaymentId;
            public Int32 GuarantorId;
            public Int32 PatientLinkId;
            public Int32 PaymentDate;
            public Byte ApplyToPayment;
            public Byte PaymentTypeId;
            public Int32 Amount;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CHECKNUMLEN)]
            public String CheckNumber;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = BANKNUMLEN)]
            public String BankNumber;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)]
            public String ProviderId;
        }

        [DllImport("RallatoUtils_Dll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private extern static int DTXUTILS_UpdatePayment(PaymentUpdateData payInfo);

        [DllImport("RallatoUtils_Dll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private extern static int DTXUTILS_DeletePayment(int ProcedureId);

        internal static bool Update(IPaymentEntry paymentEntry)
        {
            try
            {
                return DTXUTILS_UpdatePayment(new PaymentUpdateData(paymentEntry)) > 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error update payment/adjustment data: " + ex.Message);
                return false;
            }
        }

        internal static bool Delete(IPaymentEntry paymentEntry)
        {
            try
            {
                // Deletion sends only the entry's Id.
                return DTXUTILS_DeletePayment(paymentEntry.Id) > 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error delete payment/adjustment data: " + ex.Message);
                return false;
            }
        }
    }
}

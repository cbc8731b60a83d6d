/*
 * Reports tutor mode by calling the RALLATO_InTutorMode export of the native Rallato32.DLL through
 * P/Invoke; only a return of 1 counts as true.
 */
using System;
using System.Runtime.InteropServices;
using Rallato.Activation.Interfaces;

namespace Rallato.Activation.BusinessLogic
{
    public class ValtaNixHelper : IValtaNixHelper
    {
        private const string Rallato32DLLName = "Rallato32.DLL";

        [DllImport(Rallato32DLLName, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        private static extern Int32 RALLATO_InTutorMode();

        public bool IsInTutorMode()
        {
            return RALLATO_InTutorMode() == 1;
        }
    }
}

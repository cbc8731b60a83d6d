/*
 * Forwards a window handle and guarantor id to LegacyFuncs.CreateRecallDisplay.
 */
using System;
using Rallato.Shared.Legacy;
using InsuranceCoverage.Interfaces;

namespace InsuranceCoverage
{
    public class LaunchContinuingCareService : ILaunchContinuingCareService
    {
        public void Display(IntPtr handle, int gaurId)
        {
            LegacyFuncs.CreateRecallDisplay(handle, gaurId);
        }
    }
}

/*
 * Contract with one Display call that takes an IntPtr window handle and a gaurId.
 */
using System;

namespace InsuranceCoverage.Interfaces
{
    public interface ILaunchContinuingCareService
    {
        void Display( IntPtr handle, int gaurId );
    }
}

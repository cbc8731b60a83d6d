/*
 * Byte copay timing relative to the coverage percentage; zero is Invalid, and None is labelled
 * N/A.
 */
using System.ComponentModel;

namespace Rallato.Common.Claims
{
    public enum ECopayOption:byte
    {
        Invalid = 0,
        [Description("N/A")]
        None,
        CopayAppliedBeforeCovPerc,
        CopayAppliedAfterCovPerc
    }
}

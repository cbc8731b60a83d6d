/*
 * Bit flags for a patient's privacy requests; they combine with OR.
 */
using System;

namespace Rallato.Common.Patient
{
    [Flags]
    public enum EPrivacyFlag : short
    {
        NoPrivacyRequest = 0,
        NoPhoneCalls = 0x01,
        NoCorrespondence = 0x02,
        DisclosureRestrictions = 0x04 
    }
}

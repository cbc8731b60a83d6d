using System;

namespace Rallato.Common.Questionaire
{
    /// <summary>
    /// Response flags to indicate different features of responses
    /// </summary>
    [Flags]
    public enum EQResponseSetFlag
    {
        /// <summary>
        /// Bit flags with no zero member; a set with no bits set has no named value.
        /// </summary>
        HasPatientInfo = 0x01,
        UpdateDone = 0x02, 
        HasReponses = 0x04,
        IsNewPatient = 0x08,    // This indicates whether or not the response matched to Pat or it requires a new one
        IsWebResponse = 0x10,
    }
}

/*
 * Dates and surface flags of a claimed procedure; Mesial and WorkStartAndCompleteDatesRequired are
 * bytes, while the other four surfaces are bools.
 */
using System;

namespace Rallato.Common.Claims
{
    public interface IClaimProcedure
    {
        DateTime Date { get; }
        byte WorkStartAndCompleteDatesRequired { get; }
        DateTime WorkCompletedDate { get; }
        DateTime WorkStartedDate { get; }
        byte Mesial { get; }
        bool Occlusal { get; }
        bool Distal { get; }
        bool Lingual {get;}
        bool Facial { get; }
    }
}

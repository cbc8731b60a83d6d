/*
 * Abstracts where the NPS check gets user, practice and version identifiers, per-user last prompt
 * dates and the configured delay.
 */
using System;

namespace NetPromoterScore.Interfaces
{
    public interface INetPromoterScoreDao
    {
        string GetUserId();
        string GetPracticeId();
        string GetPelneroVersion();
        DateTime GetLastPromptDate(string userId);
        bool SetLastPromptDate(string userId);
        long GetTimeToWaitInMilliseconds();
    }
}

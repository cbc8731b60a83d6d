namespace Rallato.Persist
{
    public enum EAdhocRangeColumn
    {
        /// <summary>
        /// Zero is the default value, so a column mapped without a range reads as Unset.
        /// </summary>
        Unset = 0,
        CompleteName = 1,
        FirstName = 2,
        MiddleName = 3,
        LastName = 4,
        NameLFM = 5,
        // The names the record classes use for the same ranges.
        FIRST = FirstName,
        SECOND = MiddleName,
        THIRD = NameLFM,
        MiddleInitial = MiddleName,
        Begin = CompleteName,
        RangeStart = CompleteName
    }
}

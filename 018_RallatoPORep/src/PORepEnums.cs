namespace Rallato.PORep
{
    /// <summary>
    /// FullNotes note types of the finance records (payment notes are procedure-log notes).
    /// </summary>
    public enum EPORep : byte
    {
        Notes = 1,
        AdjustNotes = 4
    }

    /// <summary>
    /// FullNotes note type of the time clock attachments.
    /// </summary>
    public enum ENoteKeyType : byte
    {
        TimeClock = 7
    }

    /// <summary>
    /// FullNotes note type of the treatment plan template notes.
    /// </summary>
    public enum ENoteTypes : byte
    {
        TemplateNote = 8
    }

    /// <summary>
    /// Kinds of rows in the log table (LogFileEntry.LogType).
    /// </summary>
    public enum ELOG_Type
    {
        RecurringTask = 2
    }

    /// <summary>
    /// Grid column span values of DUGMetaDataElement (allow move, allow resize).
    /// </summary>
    public enum WorkspaceSuitableState
    {
        Hide = 0,
        Show = 1
    }

    public enum StereotypeSuitableState
    {
        Hide = 0,
        Show = 1
    }

    /// <summary>
    /// Interval unit of a continuing care type (its unit column; 0x80 is a flag kept beside it).
    /// </summary>
    public enum RecallUnitsID : byte
    {
        Days = 0,
        Weeks = 1,
        Months = 2,
        Years = 3
    }

    /// <summary>
    /// Provider of a continuing care type: the patient's first or second provider, else the one named.
    /// </summary>
    public enum RecallProvTypeID
    {
        Prov1 = 1,
        Prov2 = 2
    }

    /// <summary>
    /// Audit log kind of the procedure log rows.
    /// </summary>
    public enum ETableIndex : byte
    {
        FullProcLog = 1
    }

    /// <summary>
    /// Default billing type of new objects (General/DefaultBillingType option).
    /// </summary>
    public enum EObjectBillingType : byte
    {
        ThirdParty = 1
    }
}

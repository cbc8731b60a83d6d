using System;

namespace Rallato._3DMemMap.MemMap
{
    /// <summary>
    /// Protection values are combined with bitwise OR, so one page flag is paired with section
    /// flags such as SecCommit, for example PageReadWrite | SecCommit.
    /// </summary>
    [Flags] //Flags indicate that this enum can represent multiple sets
    public enum MapProtection //Set protection of the Map
    {

        PageNone = 0x00000000,
        PageReadOnly = 0x00000002, //User can read but not write
        PageReadWrite = 0x00000004, //User can read and write
        PageWriteCopy = 0x00000008, //Copy on write
        SecImage = 0x1000000, //Mapped file is an executable image
        SecReserve = 0x4000000, //Reserves a range of memory for later use
        SecCommit = 0x8000000, //Commits the memory of the section
        SecNoCache = 0x10000000, //Pages are not cached
    };

    /// <summary>
    /// No [Flags] here, though FileMapAllAccess (0x1F) already includes the write and read bits.
    /// </summary>
    public enum MapAccess //Access Type, why use Enum? ease of use
    {
        FileMapCopy = 0x0001, //Copy on write access
        FileMapWrite = 0x00002, //Read and write access
        FileMapRead = 0x0004, //Read only access
        FileMapAllAccess = 0x001F, //User has complete access.
    };

    /// <summary>
    /// Values run consecutively from 129 to 139 and are not bit flags, so combined content such as
    /// roots plus crowns uses its own member.
    /// </summary>
    public enum ThreedObjectType
    {
        OnlyCrowns = 129,
        OnlyRoots = 130,
        OnlyRootsAndCrowns = 131,
        OnlySofttissue = 132,
        OnlyPrimarySofttissue = 133,
        OnlyMixedSofttissue = 134,
        OnlyBridges = 135,
        OnlyImplants = 136,
        OnlyRootsCrownsSofttissue = 137,
        OnlyBridgesAndImplants = 138,
        All = 139
    }
}

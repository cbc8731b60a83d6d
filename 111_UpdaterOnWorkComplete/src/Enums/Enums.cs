/*
 * Enumerations for the updater's step order, instruction kinds and MoveFileEx flags; MoveFileFlags
 * values match the Win32 MOVEFILE constants and combine bitwise, for example ReplaceExisting |
 * DelayUntilReboot = 5.
 */
using System;

namespace Updater_OnWorkComplete.Enums
{

    enum Step
    {
        ReadInstructions = 0,
        ProcessCopies = 1,
        ProcessDeletes = 2,
        ProcessLaunch = 3,
        CleanUp = 4,
        Exit = 5
    }

    enum InstructionType
    {
        Copy = 0,
        Delete = 1,
        Reboot = 2,
        Launch = 3
    }

    [Flags]
    internal enum MoveFileFlags
    {
        None = 0,
        ReplaceExisting = 1,
        CopyAllowed = 2,
        DelayUntilReboot = 4,
        WriteThrough = 8,
        CreateHardlink = 16,
        FailIfNotTrackable = 32
    }

}

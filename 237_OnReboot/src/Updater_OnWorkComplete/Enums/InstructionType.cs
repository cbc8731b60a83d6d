/*
 * Instruction kinds: copy, delete, reboot and launch.
 */
namespace Updater_OnWorkComplete.Enums
{
    internal enum InstructionType
    {
        Copy,
        Delete,
        Reboot,
        Launch
    }
}

/*
 * Processing stages, declared in order from reading instructions to exit.
 */
namespace Updater_OnWorkComplete.Enums
{
    internal enum Step
    {
        ReadInstructions,
        ProcessCopies,
        ProcessDeletes,
        ProcessLaunch,
        CleanUp,
        Exit
    }
}

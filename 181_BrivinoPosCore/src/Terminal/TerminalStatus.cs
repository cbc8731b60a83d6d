/*
 * Enumerates three terminal states; Unknown comes first, so it is the default value.
 */
namespace Brivino.Pos.Core.Terminal
{
    public enum TerminalStatus
    {
        Unknown,
        Ready,
        Busy,
    }
}

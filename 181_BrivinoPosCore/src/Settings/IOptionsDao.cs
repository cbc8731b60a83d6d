/*
 * Declares two settable DorroRix activation flags and a read-only DatabaseGuid string.
 */
namespace Brivino.Pos.Core.Settings
{
    public interface IOptionsDao
    {
        bool IsDorroRixActivated { get; set; }
        string DatabaseGuid { get; }
        bool IsDorroRixActivatedInSiebel { get; set; }
    }
}

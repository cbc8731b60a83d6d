/*
 * Declares a parameterless call that returns the next lane id as an int.
 */
namespace Brivino.Pos.Core.Settings
{
    public interface INextLaneIdDao
    {
        int GetNextId();
    }
}

/*
 * Declares an identifier abstraction with a single boolean, IsNew, which IPracticeSettingsDao.Load
 * receives.
 */
namespace Brivino.Core.Entities
{
    public interface IDataId
    {
        bool IsNew { get; }
    }
}

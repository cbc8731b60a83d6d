/*
 * Pairs a data provider with a command generator, both exposed read-only.
 */
namespace Rallato.Persist.Common
{
    public interface IDataManager
    {
        #region Properties

        IDataProvider Provider { get; }

        ICommandGenerator CommandGenerator { get; }

        #endregion
    }
}

/*
 * Extends IConnection with building the base select text for an ad hoc query on a persisted type.
 */
namespace Rallato.Persist.Common
{
	public interface IGenerationConnection : IConnection
    {
        #region Methods

        string GenerateBaseSelectStatementStringForAdhocQuery<T>() where T : IPersistData, new();

        #endregion
    }
}

/*
 * Contract for one source of the config file path; it returns false when that source finds none.
 */
namespace Brivino.TriPos.Api.ConfigPath {
    public interface ITriposConfigPathReader {
        bool TryGetTriPosConfigPath(out string validPathResult);
    }
}

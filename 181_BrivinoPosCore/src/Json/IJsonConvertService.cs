/*
 * Declares JSON serialization of any object, plus a logging call that takes an ILog, a title and
 * an object.
 */
using Brivino.Logging;

namespace Brivino.Pos.Core.Json
{
    public interface IJsonConvertService
    {
        string SerializeObject(object jsonObject);
        void LogInfo(ILog logger, string title, object jsonObject);
    }
}

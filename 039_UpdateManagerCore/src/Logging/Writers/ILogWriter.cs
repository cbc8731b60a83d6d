/*
 * Contract for a named, disposable sink that writes log strings.
 */
using System;

namespace UpdateManager.Core.Logging.Writers
{
    public interface ILogWriter : IDisposable
    {
        String Name { get; }
        void WriteLog(String value);
    }
}

/*
 * Contract for creating named loggers and the manager that configures logging.
 */
using System;

namespace Brivino.Logging
{
    public interface ILogFactory
    {
        ILog MakeLogger<T>();
        ILog MakeLogger(Type type);
        ILog MakeLogger(string name);
        ILogManager MakeLogManager();
    }
}

/*
 * Contract for one call that sets up the logging configuration.
 */
namespace Brivino.Logging
{
    public interface ILogManager
    {
        void ConfigureLogging();
    }
}

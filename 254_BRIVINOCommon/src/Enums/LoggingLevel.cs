/*
 * Three logging severities, numbered 0 to 2 from Info to Error.
 */
namespace BRIVINO.Common.Enums
{
    public enum LoggingLevel
    {
        Info,
        Warn,
        Error
    }
}

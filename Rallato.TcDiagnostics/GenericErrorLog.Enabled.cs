namespace Rallato.TcDiagnostics
{
    /// <summary>Which errors a program's error log records.</summary>
    public enum EErrorLogEnableStates
    {
        None = 0,
        All = 1,
    }

    public sealed partial class GenericErrorLog
    {
        /// <summary>This log has no switch: it records every unhandled error.</summary>
        public static EErrorLogEnableStates ErrorLoggingEnabled
        {
            get { return EErrorLogEnableStates.All; }
        }
    }
}

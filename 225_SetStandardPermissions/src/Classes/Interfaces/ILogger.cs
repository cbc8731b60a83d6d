using SetStandardPermissions.Classes.Enums;
using System;
using System.Collections.Generic;

namespace SetStandardPermissions.Classes.Interfaces
{
    public interface ILogger
    {
        ReturnCodes ReturnCode { get; }

        bool IsVerboseLogging { get; }

        bool IsDebug { get; }

        void LogError(Exception ex, ReturnCodes retCode);

        void LogEvent(string description);

        void WriteFailedUsers(List<string> users);
    }
}

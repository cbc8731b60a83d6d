/*
 * Implements ILogger with no effect: it always reports success, keeps verbose and debug logging
 * off, and discards every error, event and failed-user list passed to it.
 */
using SetStandardPermissions.Classes.Enums;
using SetStandardPermissions.Classes.Interfaces;
using System;
using System.Collections.Generic;

namespace SetStandardPermissions.Classes.BusinessLogic
{
    public class LoggerStub : ILogger
    {
        public ReturnCodes ReturnCode => ReturnCodes.Success;

        public bool IsVerboseLogging => false;

        public bool IsDebug => false;

        public void LogError(Exception ex, ReturnCodes retCode) { }

        public void LogEvent(string description) { }

        public void WriteFailedUsers(List<string> users) { }
    }
}

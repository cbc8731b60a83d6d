/*
 * Routes log calls from any object to the shared LogManager. LogMessage ignores its receiver.
 * ErrorLog prefixes the receiver's full type name, as in Error--OnReboot.BL.CopyInstruction:text,
 * and logs nothing when the receiver is null.
 */
using System;

namespace Updater_ReplaceOnReboot.BL
{
    public static class LogExt
    {
        public static void LogMessage(this Object item, string value)
        {           
            LogManager.Inst.LogThis(value);
        }

        public static void ErrorLog(this Object item, string value)
        {
            string classId = item?.GetType().FullName;
            if (!string.IsNullOrEmpty(classId))
                LogManager.Inst.LogThis("Error--" + classId + ":" + value);
        }

        public static void ErrorLog(this Object item, Exception value)
        {
            string classId = item?.GetType().FullName;
            if (!string.IsNullOrEmpty(classId))
                LogManager.Inst.LogThis("Error--" + classId + ":" + value.Message + "-" + value.StackTrace);
        }
    }
}

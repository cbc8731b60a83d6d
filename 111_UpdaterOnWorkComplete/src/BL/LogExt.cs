using System;

namespace Updater_OnWorkComplete.BL
{
    /// <summary> Easy way to log objects with little effort. </summary>
    public static class LogExt
    {
        /// <summary> Write detail info log message. </summary>
        public static void LogMessage(this object item, string value)
        {
            LogManager.Inst.LogThis(value, false);
        }

        /// <summary> Write detail info error log message. </summary>
        public static void ErrorLog(this object item, string value)
        {
            // Nothing is logged when item is null.
            var classType = item?.GetType().FullName;
            if (!string.IsNullOrEmpty(classType))
                LogManager.Inst.LogThis("Error--" + classType + ":" + value, false);
        }

        /// <summary> Write detail info error log message. </summary>
        public static void ErrorLog(this object item, Exception value)
        {
            var classType = item?.GetType().FullName;
            if (!string.IsNullOrEmpty(classType))
                LogManager.Inst.LogThis("Error--" + classType + ":" + value.Message + "-" + value.StackTrace, false);
        }
    }
}

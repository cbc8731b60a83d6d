/*
 * Extension methods that prefix a message with "Trace--" or "Error--" and the receiver's full type
 * name, then hand it to the LogManager singleton. Trace lines pass isTrace true, so they are
 * dropped unless tracing was enabled when the writer was registered.
 */
using System;

namespace UpdateManager.Core.Logging
{
    public static class LogExt
    {
        public static void TraceLog(this object item, string value)
        {
            // A null receiver leaves the name null, so nothing is logged.
            var fullClassName = item?.GetType().FullName;
            if (!string.IsNullOrEmpty(fullClassName))
            {
                LogManager.Inst.Log("Trace--" + fullClassName + ":" + value, true);
            }
        }

        public static void ErrorLog(this object item, string value)
        {
            var fullClassName = item?.GetType().FullName;
            if (!string.IsNullOrEmpty(fullClassName))
            {
                LogManager.Inst.Log("Error--"+ fullClassName + ":" + value, false);
            } 
        }

        public static void ErrorLog(this object item, Exception value)
        {
            var fullClassName = item?.GetType().FullName;
            if (!string.IsNullOrEmpty(fullClassName))
            {
                LogManager.Inst.Log("Error--"+ fullClassName + ":" + value.Message + "-" + value.StackTrace, false);
            }
        }
    }
}

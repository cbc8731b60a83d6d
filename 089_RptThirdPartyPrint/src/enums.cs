/*
 * Groups printer change notification bit values into four enums (ports, printers, jobs, print
 * processors); warning 1591 is silenced because the public members carry no XML comments.
 */
#pragma warning disable 1591

namespace RptThirdPartyPrint
{
    /// <summary>
    /// Port bits sit in the 0x00100000–0x00400000 range, apart from every other group.
    /// </summary>
    public enum Printer_Change_Notification_Port_Flags
    {
        PRINTER_CHANGE_ADD_PORT = 0x00100000,
        PRINTER_CHANGE_CONFIGURE_PORT = 0x00200000,
        PRINTER_CHANGE_DELETE_PORT = 0x00400000,
    }

    public enum Printer_Change_Notification_Printer_Flags
    {
        /// <summary>
        /// Each value is a single bit, so values can be OR-ed into one mask.
        /// </summary>
        PRINTER_CHANGE_ADD_PRINTER = 0x00000001,
        PRINTER_CHANGE_SET_PRINTER = 0x00000002,
        PRINTER_CHANGE_DELETE_PRINTER = 0x00000004,
        PRINTER_CHANGE_FAILED_CONNECTION_PRINTER = 0x00000008,
    }

    public enum Printer_Change_Notification_Job_Flags
    {
        /// <summary>
        /// For example, ADD_JOB | DELETE_JOB gives 0x00000500.
        /// </summary>
        PRINTER_CHANGE_ADD_JOB = 0x00000100,
        PRINTER_CHANGE_SET_JOB = 0x00000200,
        PRINTER_CHANGE_DELETE_JOB = 0x00000400,
        PRINTER_CHANGE_WRITE_JOB = 0x00000800,
    }

    public enum Printer_Change_Notification_Processor_Flags
    {
        /// <summary>
        /// Bit 0x02000000 is not defined here.
        /// </summary>
        PRINTER_CHANGE_ADD_PRINT_PROCESSOR = 0x01000000,
        PRINTER_CHANGE_DELETE_PRINT_PROCESSOR = 0x04000000,
    }
}

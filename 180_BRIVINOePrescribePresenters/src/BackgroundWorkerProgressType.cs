/*
 * Defines an internal enum with two values, Begin and Message.
 */
namespace BRIVINO.ePrescribe.Presenters
{
    enum BackgroundWorkerProgressType
    {
        /// <summary>
        /// Begin is zero, so it is the default value of this enum.
        /// </summary>
        Begin,
        Message
    }
}

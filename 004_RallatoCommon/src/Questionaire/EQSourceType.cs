namespace Rallato.Common.Questionaire
{
    /// <summary>
    /// Source of the QResponse
    /// </summary>
    public enum EQSourceType : short
    {
        /// <summary>
        /// Desktop is the zero default, stored as a short.
        /// </summary>
        Desktop,
        Web
    }
}

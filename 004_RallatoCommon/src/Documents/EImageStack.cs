namespace Rallato.Common.Documents
{
    /// <summary>
    /// Result codes for image stack commands. Invalid is -1, so every success code, starting at
    /// ImagePushed 0, is zero or more.
    /// </summary>
    public enum EImageStack:int
    {
        /// <summary>
        /// An invalid command was sent to the image stack.
        /// </summary>
        Invalid = -1,
        /// <summary>
        /// An image was successfully pushed onto the stack
        /// </summary>
        ImagePushed = 0,
        ///<summary>
        ///image successfully pop'ed from stack
        ///</summary>
        ImagePoped = 1,
        ///<summary>
        ///stack cleared successfully
        ///</summary>
        StackCleared = 2
    }
}

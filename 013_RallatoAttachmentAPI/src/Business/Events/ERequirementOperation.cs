namespace Rallato.AttachmentAPI.Business.Events
{
    /// <summary>
    /// Defines the type of operation that has occured on the required attachment
    /// </summary>
    public enum ERequirementOperation
    {        
        /// <summary>
        /// Zero value, so an unset field reads as Invalid.
        /// </summary>
        Invalid = 0,
        
        Added = 1,
        Removed = 2
    }
}

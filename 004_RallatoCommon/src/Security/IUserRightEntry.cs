namespace Rallato.Common.Security
{
    /// <summary>
    /// Represents Logged in User permissions/rights to access various pieces of Pelnero
    /// </summary>
    public interface IUserRightEntry
    {
        /// <summary>
        /// Name of what the right is i.e. no password required
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Formal description of what the right is in the context
        /// i.e. when no password required access granted will not have to
        /// enter password for optional access rights
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// Rights are grouped in various categories. This is the category that 
        /// a right is in. This is not refering to user categories 
        /// </summary>
        string Category { get; set; }

        /// <summary>
        /// Permission value assigned to this right by the 3rd party security system
        /// </summary>
        EPermission Permission { get; set; }

        /// <summary>
        /// Whether the entry was checked or not
        /// </summary>
        bool Checked { get; set; }

        /// <summary>
        /// Creates a copy of this entry
        /// </summary>
        IUserRightEntry Clone();
    }
}

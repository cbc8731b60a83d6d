namespace BRIVINO.ePrescribe.Data.Common
{
    /// <summary>
    /// Site grouping enumeration
    /// </summary>
    public enum SiteGrouping
    {
        /// <summary>
        /// Site grouping is unknown
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Site is standalone (no parent or children)
        /// </summary>
        StandAlone = 1,
        /// <summary>
        /// Site is a parent in a group
        /// </summary>
        GroupParent = 2,
        /// <summary>
        /// Site is a child in a group
        /// </summary>
        GroupChild = 3,
        /// <summary>
        /// Names the Pelnero and Easy Dental back-ends use for a standalone site
        /// </summary>
        SingleLocation = StandAlone,
        Site = StandAlone,
        /// <summary>
        /// Names the Allscripts, Specialty and DorroNia data parts use
        /// </summary>
        None = Unknown,
        Group = GroupParent,
        ePre_Location = 4,
        /// <summary>
        /// Names the presenters (180) and views (017) use: a new group is a parent, a member
        /// (clinical) site is a child
        /// </summary>
        Individual = GroupParent,
        Child = GroupChild,
        MemberOf = GroupChild,
        Clinical = GroupChild
    }
}

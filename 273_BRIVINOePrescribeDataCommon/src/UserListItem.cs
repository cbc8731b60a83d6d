#region File Information
/**********************************************************************
File:   LocalData/UserListItem.cs
Description:    
        UserListItem.cs describes the attributes of an 
        ePrescribe User.

**********************************************************************/
#endregion

namespace BRIVINO.ePrescribe.Data.Common
{
    #region Using Region
    #endregion

    /// <summary>
    /// Plain record for one entry in the device's user list. The paired LocalUserId1/LocalUserId2
    /// values together identify the user locally, and the flags describe that user's standing on
    /// this device only.
    /// </summary>
    public class UserListItem
    {
        #region Properties

        /// <summary>
        /// Local Identifier #1
        /// </summary>
        public string LocalUserId1 { get; set; }

        /// <summary>
        /// Local Identifier #2
        /// </summary>
        public string LocalUserId2 { get; set; }

        /// <summary>
        /// User name displayed on the ePrescribe Logon Screen
        /// </summary>
        public string DisplayId { get; set; }

        /// <summary>
        /// System User Name
        /// </summary>
        public string LocalUserName { get; set; }

        /// <summary>
        /// Full Name: Last, First Middle Suffix
        /// </summary>
        public string FullName { get; set; }

        /// <summary>
        /// Indicates whether User is Enabled for this Device
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Indicates whether User is the Primary User for this Device
        /// </summary>
        public bool Primary { get; set; }

        /// <summary>
        /// Indicates whether User has Confirmed that the Last & First Name match
        /// </summary>
        public bool Confirmed { get; set; }

        #endregion // Properties

        #region Constructor

        /// <summary>
        /// An empty public constructor is kept so serializers and binders can create the object
        /// before setting properties.
        /// </summary>
        public UserListItem()
        {
        }

        #endregion // Constructor

    } // end class UserListItem
}

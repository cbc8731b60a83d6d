#region File Information
/**********************************************************************
Description:    Note: this is not a "Standard" DAL, it just describes
                one LogonUser Record

**********************************************************************/
#endregion

namespace BRIVINO.ePrescribe.Data.Common
{
    /// <summary>
    /// Holds one logon user record. It is not a data access class.
    /// </summary>
    public class LogonUser
    {
        #region {%region Properties%}

        public string LogonUserId { get; set; }

        public string UserName { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public int Level { get; set; }

        public bool? Enabled { get; set; }

        public string FullName
        {
            // Gives "Last, First". If either name is null it comes out empty, so this yields ",
            // First" or "Last, ".
            get { return string.Format("{0}, {1}",this.LastName, this.FirstName); }
        }

        #endregion // {%endregion Properties%}

    } // end class LogonUser
}

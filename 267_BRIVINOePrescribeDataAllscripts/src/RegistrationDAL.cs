/*
 * Groups the site and user registration data-access objects, creating one of each when
 * constructed.
 */
using BRIVINO.ePrescribe.Data.Common;

namespace BRIVINO.ePrescribe.Data.Allscripts
{
    public class RegistrationDAL
    {
        public SiteDAL SiteData { get; set; }
        public UserDAL UserData { get; set; }

        public RegistrationDAL()
        {
            SiteData = new SiteDAL();
            UserData = new UserDAL();
        }
    }
}

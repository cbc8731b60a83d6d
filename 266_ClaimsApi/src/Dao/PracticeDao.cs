/*
 * Copies practice address, title and admin contact from RallatoSysCache into a ClaimPracticeData
 * object. It also finds the NPI of the active provider whose ID matches the admin contact.
 */
using ClaimsApi.Dao_Interfaces;
using Rallato.POAssist;
using Rallato.Persist.Common;

namespace ClaimsApi.Dao
{
    /// <summary>
    /// Reads practice data from RallatoSysCache; call Refresh first to pick up changes.
    /// </summary>
    public class PracticeDao : IPracticeDao
    {
        public ClaimPracticeData Load()
        {
            return new ClaimPracticeData()
            {
                Street = RallatoSysCache.Practice.Street,
                Street2 = RallatoSysCache.Practice.Street2,
                City = RallatoSysCache.Practice.City,
                State = RallatoSysCache.Practice.State,
                ZipCode = RallatoSysCache.Practice.ZipCode,
                Title = RallatoSysCache.Practice.Title,
                AdminContact = RallatoSysCache.Practice.AdminContact
            };
        }

        public void Refresh()
        {
            RallatoSysCache.Refresh();
        }

        /// <summary>
        /// Returns the NPI of the first active provider whose ProviderId matches exactly,
        /// case-sensitive. Returns null when the contact is null or empty or when no provider
        /// matches.
        /// </summary>
        public string LoadAdminContactNpi(string adminContact)
        {
            if(!string.IsNullOrEmpty(adminContact))
            {
                foreach(Provider provider in RallatoSysCache.Users.AllActive)
                {
                    if(string.Compare(provider.ProviderId, adminContact) == 0)
                    {
                        return provider.NPI;
                    }
                }
            }

            return null;
        }
    }
}

/*
 * Static helpers used by presenters: they disable a user in the local store, decide whether a user
 * may open a site's admin website, and load a user together with the license and partner IDs taken
 * from the user's site. Each helper takes the PrescribeData model explicitly and keeps no state.
 * The last two methods change strings byte by byte, and each one's byte steps undo the other's.
 */
using System.Text;
using System.Windows;
using BRIVINO.ePrescribe.Common;
using BRIVINO.ePrescribe.Data;
using BRIVINO.ePrescribe.Data.Allscripts;
using BRIVINO.ePrescribe.Data.Common;

namespace BRIVINO.ePrescribe.Presenters
{
    internal class UserDataUtility
    {
        /// <summary>
        /// Loads the full user from the local store by the list item's two IDs and passes it to the
        /// other overload. It returns false for a null item, an item already marked disabled or a
        /// user that cannot be found.
        /// </summary>
        internal static bool DisableUser(UserListItem userListItem, PrescribeData model)
        {
            bool disabled                                           = false;

            if (userListItem != null)
            {
                if (userListItem.Enabled == true)
                {
                    TraceLog.LogInformation("UserDataUtility.DisableUser: Disabling user");

                    var user                                        = model.LocalData.UserData.Get(userListItem.LocalUserId1, userListItem.LocalUserId2);

                    if (user != null)
                    {
                        disabled                                    = DisableUser(user, model);
                    }
                    else
                    {
                        TraceLog.LogWarning("UserDataUtility.DisableUser: Could not retrieve user");
                    }
                }
            }

            return disabled;
        }


        /// <summary>
        /// Returns the result of the local save, so false means either that the user was already
        /// disabled or that the save failed.
        /// </summary>
        internal static bool DisableUser(User user, PrescribeData model)
        {
            bool disabled                                           = false;

            if (user != null)
            {
                if (user.Enabled == true)
                {
                    user.Enabled                                    = false;
                    disabled                                        = model.LocalData.UserData.Save(user);

                    if (disabled == true)
                    {
                        TraceLog.LogInformation("UserDataUtility.DisableUser: User disabled.");
                    }
                    else
                    {
                        TraceLog.LogError("UserListPresenter.Disable: User could not be disabled.");
                    }
                }
            }

            return disabled;
        }

        /// <summary>
        /// Decides whether the user is tied to currentSite: as the site itself, as its parent, or
        /// at a member site whose parent is currentSite. The user must be non-null, and the last
        /// check reads the user's site from the local store.
        /// </summary>
        internal static bool UserBelongsToSite (User user, Site currentSite, PrescribeData model)
        {
            bool belongs                                            = false;

            //If you are/belong to the current site...
            if (user.LocalSiteId1 == currentSite.LocalSiteId1 && user.LocalSiteId2 == currentSite.LocalSiteId2)
            {
                belongs                                             = true;
            }
            //If the user belongs to a member site, provide the administrator with the main site's website
            else if (user.LocalSiteId1 == currentSite.MemberOfSiteId1 && user.LocalSiteId2 == currentSite.MemberOfSiteId2)
            {
                belongs                                             = true;
            }
            else
            {
                Site site = model.LocalData.SiteData.Get(user.LocalSiteId1, user.LocalSiteId2);

                if (site == null)
                {
                    TraceLog.LogError("SitePresenter.SsoToWebsite: Could not get user site");
                    // This shows a message box, so the method must be called from the UI thread.
                    MessageBox.Show("An error has occurred retrieving the current user's site information", "ePrescribe");
                }
                else
                {
                    // For example, a user at site C, where C is a member of currentSite B, belongs
                    // to B.
                    if (site.MemberOfSiteId1 == currentSite.LocalSiteId1 && site.MemberOfSiteId2 == currentSite.LocalSiteId2)
                    {
                        belongs                                     = true;
                    }
                }
            }

            return belongs;
        }

        /// <summary>
        /// Returns null when the user is not found. Otherwise it copies the license ID from the
        /// user's site, or from the parent of a member site, and sets the partner ID from the model
        /// in both cases.
        /// </summary>
        internal static User Get(string localUserId1, string localUserId2, PrescribeData model)
        {
            User                                                    user;

            user                                                    = model.LocalData.UserData.Get(localUserId1, localUserId2);

            if (user != null)
            {
                Site                                                site;

                site                                                = model.LocalData.SiteData.Get(user.LocalSiteId1, user.LocalSiteId2);

                if(site != null)
                {
                    if(site.Grouping == SiteGrouping.Child)
                    {
                        // A member site stores no license of its own here, so the license is taken
                        // from the parent it points to.
                        site                                        = model.LocalData.SiteData.Get(site.MemberOfSiteId1, site.MemberOfSiteId2);
                    }
                
                    user.LicenseId                                  = site.LicenseId;
                }

                user.PartnerId                                      = model.PartnerId;
            }

            return user;
        }

        /// <summary>
        /// Swaps each pair of bytes and then shifts them. For example, bytes 10,20,30 swap to
        /// 20,10,30 and then shift to 21,9,31.
        /// </summary>
        internal static string GetDBString(string original)
        {
            byte[]                                                  originalBytes = Encoding.UTF8.GetBytes(original);
            byte[]                                                  newBytes = new byte[originalBytes.Length];

            //Changes
            //first   becomes  second
            //second  becomes  first
            //third   becomes  fourth
            //fourth  becomes  third
            for (int i = 0; i < originalBytes.Length; i++ )
            {
                if (i % 2 == 0)
                {
                    // With an odd length the last byte has no partner, so it stays in place.
                    if (i + 1 == originalBytes.Length)
                    {
                        newBytes[i]                                 = originalBytes[i];
                    }
                    else
                    {
                        newBytes[i + 1]                             = originalBytes[i];
                    }
                }
                else
                {
                    newBytes[i - 1]                                 = originalBytes[i];
                }
            }

            //Increases every other letter by one
            //Deducts from the rest
            for (int i = 0; i < newBytes.Length; i++)
            {
                if (i % 2 == 0)
                {
                    newBytes[i]++;
                }
                else
                {
                    newBytes[i]--;
                }
            }

            return Encoding.UTF8.GetString(newBytes);
        }

        /// <summary>
        /// Runs GetDBString's byte steps in reverse order with opposite signs. For example, bytes
        /// 21,9,31 shift to 20,10,30 and then swap back to 10,20,30.
        /// </summary>
        internal static string GetInternalString(string original)
        {
            byte[]                                                  originalBytes = Encoding.UTF8.GetBytes(original);
            byte[]                                                  newBytes = new byte[originalBytes.Length];

            //Deducts one from every other letter
            //Increases the rest by one
            for (int i = 0; i < originalBytes.Length; i++)
            {
                if (i % 2 == 0)
                {
                    // This step changes the UTF-8 bytes of the input in place; they are not used
                    // again after the swap below.
                    originalBytes[i]--;
                }
                else
                {
                    originalBytes[i]++;
                }
            }

            //Changes
            //first   becomes  second
            //second  becomes  first
            //third   becomes  fourth
            //fourth  becomes  third
            for (int i = 0; i < originalBytes.Length; i++)
            {
                if (i % 2 == 0)
                {
                    if (i + 1 == originalBytes.Length)
                    {
                        newBytes[i]                                 = originalBytes[i];
                    }
                    else
                    {
                        newBytes[i + 1]                             = originalBytes[i];
                    }
                }
                else
                {
                    newBytes[i - 1]                                 = originalBytes[i];
                }
            }

            return Encoding.UTF8.GetString(newBytes);
        }
    }
}

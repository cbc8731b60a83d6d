/*
 * Creates data-services user info records and lists records of a given type, both through
 * esUserInfoRecord's own methods.
 */
using Pelnero.BillingStatements.Settings;
using Rallato.Persist.Common;
using Rallato.PORep.Misc;
using System.Collections.Generic;

namespace Pelnero.BillingStatements.DataAccess.Daos
{
    public class UserInfoDao : IUserInfoDao
    {
        public esUserInfoRecord Create(string username, string password)
        {
            // The password is set to MaskPass's result rather than the raw input, and the type is
            // fixed to DataServices.
            esUserInfoRecord userInfo = new esUserInfoRecord
            {
                UserName = username,
                Password = esUserInfoRecord.MaskPass(password),
                UserType = (short)EServicesUserType.DataServices
            };

            userInfo.Insert();
            return userInfo;
        }

        public List<esUserInfoRecord> Load(short userType)
        {
            // Passing a null connection leaves choosing one to LoadUserInfoByType.
            return esUserInfoRecord.LoadUserInfoByType
                (con: null,
                 userType: userType);
        }
    }
}

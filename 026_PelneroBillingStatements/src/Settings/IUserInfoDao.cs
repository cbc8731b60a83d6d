/*
 * Loads user records of a given short user type, and creates one from a username and password.
 */
using System.Collections.Generic;
using Rallato.PORep.Misc;

namespace Pelnero.BillingStatements.Settings
{
    public interface IUserInfoDao
    {
        List<esUserInfoRecord> Load(short userType);
        esUserInfoRecord Create(string username, string password);
    }
}

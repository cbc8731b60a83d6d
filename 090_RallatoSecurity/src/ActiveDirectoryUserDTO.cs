/*
 * Carries a parsed import's domain, its auto-logon flag and the matched practice's users. Users
 * defaults to an empty list.
 */
using System.Collections.Generic;
using Pelnero.Common.Entities;

namespace Rallato.Security
{
    public class ActiveDirectoryUserDTO : IActiveDirectoryUserDTO
    {
        public string Domain { get; set; }
        public bool AutoLogon { get; set; }
        public List<User> Users { get; set; } = new List<User>();
    }
}

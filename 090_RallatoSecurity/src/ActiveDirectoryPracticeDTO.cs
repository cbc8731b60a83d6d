/*
 * Groups the users mapped for one practice, identified by its SerialNumber.
 */
using System.Collections.Generic;
using Pelnero.Common.Entities;

namespace Rallato.Security
{
    public class ActiveDirectoryPracticeDTO
    {
        public string SerialNumber { get; set; }

        public List<User> Users { get; set; } = new List<User>();
    }
}

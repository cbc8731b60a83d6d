/*
 * Holds the serialised shape of an Active Directory configuration: the domain, the auto-logon flag
 * and per-practice user lists. It converts to and from JSON through JsonHelper.
 */
using System.Collections.Generic;
using Rallato.Common.Helpers;

namespace Rallato.Security
{
    public class ActiveDirectoryDTO
    {
        public string Domain { get; set; }
        public bool AutoLogon { get; set; }
        public List<ActiveDirectoryPracticeDTO> PracticeData { get; set; } = new List<ActiveDirectoryPracticeDTO>();

        public string ToJSON()
        {
            return JsonHelper.ToJson(this);
        }

        public static ActiveDirectoryDTO FromJSON(string convertMe)
        {
            return JsonHelper.FromString<ActiveDirectoryDTO>(convertMe);
        }
    }
}

using System.Collections.Generic;

namespace BRIVINO.Common.EntityFramework.DataTransferObjects
{
    /// <summary>
    /// Every plug-in install that the Digital Highway offers.
    /// </summary>
    public class AllPluginsDTO
    {
        public List<InstallDTO> InstallList { get; set; } = new List<InstallDTO>();
    }
}

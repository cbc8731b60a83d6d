namespace BRIVINO.Common.EntityFramework.DataTransferObjects
{
    /// <summary>
    /// One plug-in install: its ID and the MSI product code it installs under.
    /// </summary>
    public class InstallDTO
    {
        public int InstallID { get; set; }

        public string MSIProductCode { get; set; }
    }
}

namespace Report.Common.Services
{
    public interface IRegionalStringProviderService
    {
        /// <summary>
        /// Region-specific strings differ between regions; Canada is told apart by its own check.
        /// </summary>
        string GetMailString();

        /// <summary>
        /// Returns the digits count a zip-code of the first region.
        /// </summary>
        int GetFirstZipLength();

        bool CheckIfBusinessRegionIsCanada();
    }
}

/*
 * Reports one acquisition's guid and its asset guids through AcquisitionOccurred.
 */
namespace Automator.Connector
{
    public class AcquisitionMetadata
    {
        public string AcquisitionGuid;
        public string[] AssetGuids;
    }
}

namespace Automator.Connector
{
    public class AcquisitionRequest
    {
        /// <summary>
        /// Identifies this request; the other fields only describe or parameterize it.
        /// </summary>
        public string Guid;
        // AcquisitionPreset and AcquisitionDescription are descriptors that the recipient can use in
        // manners of their choosing, such as populating a menu and/or providing details to its user.
        public string AcquisitionPreset;
        public string AcquisitionDescription;
        /// <summary>
        /// Category asked for, normally one of the connector's AcquisitionCapabilities.
        /// </summary>
        public AssetCategory Category;
        /// <summary>
        /// Tooth numbers the capture covers, read under the patient's Dentition.
        /// </summary>
        public int[] ToothNumbers;
        // AdditionalData is up to the discretion of the recipient of the IntegrationRequest to parse.
        // This can be set to something besides null to allow parameterized acquisitions initiated by
        // UI entry points separate from those provided by the Connector UI itself.
        public string AdditionalData;
    }
}

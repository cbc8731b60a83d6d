using System;

namespace Automator.Connector
{
    // Metadata details populated for individual assets as part of metadata requests
    public class AssetMetadata
    {
        public string Guid;
        /// <summary>
        /// Holds every ancestor category as well as the direct one.
        /// </summary>
        public AssetCategory[] Categories;          // Always includes all indirect ancestors
        public DateTime AcquisitionDate;
        public int[] ToothNumbers;
        public bool IsAssetViewset;                 // An informal flag not intended to be used by connectors
        /// <summary>
        /// Only filled once an asset has been bound into a viewset.
        /// </summary>
        public string[] AssetGuids;                 // A list of component guids once an asset has been bound into a viewset
        public bool IsDiagnosticAvailable;          // True if a DiagnosticRequest for this guid is likely to return meaningful data
        /// <summary>
        /// Stays None when no diagnostic exists; read it only when IsDiagnosticAvailable is true.
        /// </summary>
        public DataFormat DiagnosticFormat;         // Indicates how Diagnostics are represented (if available)
    }
}

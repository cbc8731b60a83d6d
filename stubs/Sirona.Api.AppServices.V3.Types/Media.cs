// Stand-in for the Sidexis V3 media model types: the members the bridge reads, plain data; the others are named in the client's signatures only.
using System;

namespace Sirona.Api.AppServices.V3.Types.Media
{
    public class DescriptorInfo
    {
        public string LogicalName { get; set; }
        public string ClassicTakeType { get; set; }
    }

    public class FindingInfo
    {
        public string Title { get; set; }
        public string[] AnatomicRegions { get; set; }
        public DateTime CreationTimeStamp { get; set; }
    }

    public class MediaInfo
    {
        public Guid Id { get; set; }
        public long ContainerHash { get; set; }
        public string Name { get; set; }
        public DateTime CreationTimeStamp { get; set; }
        public DescriptorInfo Descriptor { get; set; }
        public bool IsXRay { get; set; }
        public string[] AnatomicRegions { get; set; }
        public FindingInfo[] Findings { get; set; }
        public string PreviewImageUrl { get; set; }
    }

    public class AccumulatedAcquisitionInfo { }
    public class DisplayInfo { }
    public class FilterOption { }
    public class PreviewImageUpdateInfo { }
    public class RasterImageAcquiredInfo { }
    public class RasterImageAcquisitionInfo { }
    public class RasterImageAttachInfo { }
    public class RasterImageUpdateInfo { }
    public class RasterImageUploadInfo { }
    public class VolumeAcquisitionInfo { }
    public class VolumeHeader { }
    public class VolumeUploadInfo { }
}

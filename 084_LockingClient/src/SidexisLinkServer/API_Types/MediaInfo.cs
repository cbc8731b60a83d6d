/*
 * Plain data classes that Newtonsoft.Json fills when the client program deserializes a media-info
 * list from a file; the same object graph is serialized back out after ImageNumber values are
 * filled in.
 */
namespace SidexisLinkServer.API_Types
{
    using System;
    using System.Collections.Generic;

    public class GetMediaInfoListResponse
    {
        public Status Status { get; set; }

        public int OverallCount { get; set; }

        public List<MediaInfo> MediaInfos { get; set; }
    }

    public class Status
    {
        public int Code { get; set; }

        public string Message { get; set; }
    }

    public class MediaInfo
    {
        /// <summary>
        /// The client uses only the part before the first underscore and parses it as a Guid, so
        /// that prefix must be a valid Guid string.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// The client overwrites this with the matching service record's Key; without a match it
        /// keeps its deserialized value.
        /// </summary>
        public int ImageNumber { get; set; }

        public string Name { get; set; }

        public DateTime CreationTimeStamp { get; set; }

        public MediaDescriptor Descriptor { get; set; }

        public bool IsXRay { get; set; }

        public string[] AnatomicRegions { get; set; }

        public Finding[] Findings { get; set; }

        public string PreviewUri { get; set; }
    }

    public class MediaDescriptor
    {
        public string LogicalName { get; set; }

        public string ClassicTakeType { get; set; }
    }

    public class Finding
    {
        public string Title { get; set; }

        public string[] AnatomicRegions { get; set; }

        public DateTime CreationTimeStamp { get; set; }
    }
}

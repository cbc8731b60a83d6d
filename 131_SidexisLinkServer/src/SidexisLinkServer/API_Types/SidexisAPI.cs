#pragma warning disable 1591

namespace SidexisLinkServer.API_Types {
    using System;
    using System.Collections.Generic;
    
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    public class ApiCommands
    {
        /// <summary>
        /// Member names must match the keys of the schema map in SchemaValidator.Init, so a new
        /// command needs an entry in both places; the EnumDataType attributes below refer to this
        /// enum.
        /// </summary>
        public enum ValidCommands
        {
            GetVersion,
            GetPatientList,
            GetMediaInfoList,
            Get2DImage,
            OpenMedia
        }
    
    }

    public class Get2DImage
    {

        /// <summary>
        /// In the schema generated from this type, Required makes the property mandatory and
        /// EnumDataType limits its value to the names of ValidCommands.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required()]
        [System.ComponentModel.DataAnnotations.EnumDataType(typeof(ApiCommands.ValidCommands))]
        public string CmdClass { get; set; }

        [System.ComponentModel.DataAnnotations.Required()]
        public string AuthToken { get; set; }

        [System.ComponentModel.DataAnnotations.Required()]
        public string PatientId { get; set; }

        [System.ComponentModel.DataAnnotations.Required()]
        public string MediaId { get; set; }
    }

    public class GetMediaInfoList
    {

        [System.ComponentModel.DataAnnotations.Required()]
        [System.ComponentModel.DataAnnotations.EnumDataType(typeof(ApiCommands.ValidCommands))]
        public string CmdClass { get; set; }

        [System.ComponentModel.DataAnnotations.Required()]
        public string AuthToken { get; set; }

        /// <summary>
        /// NullValueHandling.Ignore drops the property from serialized JSON when it is null, so
        /// filters that were not given stay absent instead of appearing as null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string PatientId { get; set; }

        [Newtonsoft.Json.JsonProperty(NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string PatientCardId { get; set; }

        [Newtonsoft.Json.JsonProperty(NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AnatomicRegions { get; set; }

        [Newtonsoft.Json.JsonProperty(NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CreationDate { get; set; }

        /// <summary>
        /// Nullable, so that "not given" is distinct from false.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IncludePreviews { get; set; }

        [Newtonsoft.Json.JsonProperty(NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string PreviewMode { get; set; }

        /// <summary>
        /// Required because an int cannot be null: without it, a missing page size would pass
        /// validation and deserialize quietly as 0.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required()]
        public int PageSize { get; set; }

        [System.ComponentModel.DataAnnotations.Required()]
        public int PageIndex { get; set; }
    }

    public class GetPatientList
    {

        [System.ComponentModel.DataAnnotations.Required()]
        [System.ComponentModel.DataAnnotations.EnumDataType(typeof(ApiCommands.ValidCommands))]
        public string CmdClass { get; set; }

        [System.ComponentModel.DataAnnotations.Required()]
        public string AuthToken { get; set; }

        /// <summary>
        /// These are the name fields that ApiHelpers.AnonymizerRequest masks when it renders
        /// request text.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string FirstName { get; set; }

        [Newtonsoft.Json.JsonProperty(NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LastName { get; set; }

        [Newtonsoft.Json.JsonProperty(NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CardId { get; set; }

        [Newtonsoft.Json.JsonProperty(NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SearchMode { get; set; }

        [System.ComponentModel.DataAnnotations.Required()]
        public int PageSize { get; set; }

        [System.ComponentModel.DataAnnotations.Required()]
        public int PageIndex { get; set; }
    }

    public class GetVersion
    {

        [System.ComponentModel.DataAnnotations.Required()]
        [System.ComponentModel.DataAnnotations.EnumDataType(typeof(ApiCommands.ValidCommands))]
        public string CmdClass { get; set; }

        [System.ComponentModel.DataAnnotations.Required()]
        public string AuthToken { get; set; }
    }

    /// <summary>
    /// Several names form a dotted hierarchy in which a longer name extends a shorter one; for
    /// example XRay2D.Extraoral.Panorama extends XRay2D.Extraoral, which in turn extends XRay2D.
    /// </summary>
    public class LogicalNames
    {
        public const string Image2D = "Image2D";
        public const string Image2DColorPhoto = "Image2D.ColorPhoto";
        public const string ViewsetXRay2DIntraoral = "Viewset.XRay2D.Intraoral";
        public const string XRay2D = "XRay2D";
        public const string XRay2DIntraoral = "XRay2D.Intraoral";
        public const string XRay2DExtraoral = "XRay2D.Extraoral";
        public const string XRay2DExtraoralCeph = "XRay2D.Extraoral.Ceph";
        public const string XRay2DExtraoralPanorama = "XRay2D.Extraoral.Panorama";
        public const string XRay2DExtraoralTransversal = "XRay2D.Extraoral.Transversal";
        public const string XRay3DVolume = "XRay3D.Volume";
        public const string XRay3DProjection = "XRay3D.Projection";
        public const string FSProjection = "FS.Projection";
    }

    /// <summary>
    /// Has the same required fields as Get2DImage; the two differ only in class name, and so in
    /// which schema CmdClass selects.
    /// </summary>
    public class OpenMedia
    {

        [System.ComponentModel.DataAnnotations.Required()]
        [System.ComponentModel.DataAnnotations.EnumDataType(typeof(ApiCommands.ValidCommands))]
        public string CmdClass { get; set; }

        [System.ComponentModel.DataAnnotations.Required()]
        public string AuthToken { get; set; }

        [System.ComponentModel.DataAnnotations.Required()]
        public string PatientId { get; set; }

        [System.ComponentModel.DataAnnotations.Required()]
        public string MediaId { get; set; }
    }

    public class Doctor
    {

        public string FirstName { get; set; }

        public string LastName { get; set; }
    }

    public class Finding
    {

        public string Title { get; set; }

        public string[] AnatomicRegions { get; set; }

        public System.DateTime CreationTimeStamp { get; set; }
    }

    public class Get2DImageResponse
    {

        /// <summary>
        /// Every response type here carries a Status holding a numeric Code and a Message, the same
        /// type that ApiHelpers.CreateStatus fills.
        /// </summary>
        public Status Status { get; set; }

        public string Uri { get; set; }
    }

    /// <summary>
    /// UpdateImageNumber serializes this type to a file for the external tool and parses the tool's
    /// output back into it, so its property names are the format both sides share. An OverallCount
    /// of 0 skips that round trip.
    /// </summary>
    public class GetMediaInfoListResponse
    {

        public Status Status { get; set; }

        public int OverallCount { get; set; }

        public System.Collections.Generic.List<MediaInfo> MediaInfos { get; set; }
    }

    public class GetPatientListResponse
    {

        public Status Status { get; set; }

        public int OverallCount { get; set; }

        public Patient[] Patients { get; set; }
    }

    public class GetVersionResponse
    {

        public Status Status { get; set; }

        public string Version { get; set; }
    }

    public class MediaDescriptor
    {

        public string LogicalName { get; set; }

        public string ClassicTakeType { get; set; }
    }

    public class MediaInfo
    {

        public string Id { get; set; }

        public int ImageNumber { get; set; }

        public string Name { get; set; }

        public System.DateTime CreationTimeStamp { get; set; }

        public MediaDescriptor Descriptor { get; set; }

        public bool IsXRay { get; set; }

        public string[] AnatomicRegions { get; set; }

        public Finding[] Findings { get; set; }

        public string PreviewUri { get; set; }
    }
}

#pragma warning restore 1591

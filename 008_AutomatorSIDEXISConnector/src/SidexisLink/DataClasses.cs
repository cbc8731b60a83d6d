/*
 * Declares the request and response shapes for SIDEXIS Link. Command classes carry a command name
 * and a fixed auth token, data classes describe patients, media and findings, and response classes
 * wrap counts and arrays of those. MediaDescriptor is the one type with logic: it turns a media
 * LogicalName string into an AssetCategory and tells whether a diagnostic view is available.
 * Timestamps and dates stay raw strings; nothing here parses them.
 */
using System;
using Automator.Connector;

namespace Automator.SIDEXISConnector.SidexisLink
{
    #region Commands

    /// <summary>
    /// Base of every command. Each subclass hides CmdClass with a read-only constant naming its
    /// command, and AuthToken has no setter, so every command carries the same token.
    /// </summary>
    public class SidexisLinkCommand
    {
        public string CmdClass { get; set; }
        public string AuthToken { get { return "<SIDEXIS_LINK_AUTH_TOKEN>"; } }
    }

    public class GetVersionCommand : SidexisLinkCommand
    {
        new public string CmdClass { get { return "GetVersion"; } }
    }

    public class GetPatientListCommand : SidexisLinkCommand
    {
        new public string CmdClass { get { return "GetPatientList"; } }
        public int PageSize { get; set; }
        public int PageIndex { get; set; }
        public string CardId { get; set; }
    }

    public class GetMediaInfoListCommand : SidexisLinkCommand
    {
        new public string CmdClass { get { return "GetMediaInfoList"; } }
        public int PageSize { get; set; }
        public int PageIndex { get; set; }
        public string PatientCardId { get; set; }
        public string AnatomicRegions { get; set; }
        public string CreationDate { get; set; }
        public bool IncludePreviews { get; set; }
        public string PreviewMode { get; set; }
    }

    public class Get2DImageCommand : SidexisLinkCommand
    {
        new public string CmdClass { get { return "Get2DImage"; } }
        public string PatientId { get; set; }
        public string MediaId { get; set; }
    }

    #endregion
    #region Data Classes

    public class MediaDescriptor
    {
        public string LogicalName { get; set; }
        public string ClassicTakeType { get; set; }

        /// <summary>
        /// Matching is exact and case-sensitive. A null or unlisted LogicalName falls to default
        /// and throws, so callers must expect an exception for any media type not named here. For
        /// example, "XRay2D.Extraoral.Ceph" gives ExtraoralXray and "XRay3D.Projection" gives
        /// ThreeDeeVolume.
        /// </summary>
        public AssetCategory ToAssetCategory()
        {
            switch (LogicalName)
            {
                case "XRay2D":
                case "XRay2D.Intraoral":
                case "Viewset.XRay2D.Intraoral":
                    return AssetCategory.IntraoralXray;
                case "XRay2D.Extraoral":
                case "XRay2D.Extraoral.Panorama":
                case "XRay2D.Extraoral.Ceph":
                case "XRay2D.Extraoral.Transversal":
                    return AssetCategory.ExtraoralXray;
                case "XRay3D.Volume": // aka CBCT
                case "XRay3D.Projection":
                    return AssetCategory.ThreeDeeVolume;
                // Colour photos map to the intraoral colour category.
                case "Image2D":
                case "Image2D.ColorPhoto":
                    return AssetCategory.IntraoralColor;
                // FS.Projection is the only name mapped to Other.
                case "FS.Projection":
                    return AssetCategory.Other;
                default:
                    throw new Exception("Unknown LogicalName.");
            }
        }

        /// <summary>
        /// Accepts the same twelve names as ToAssetCategory and throws on any other. The category
        /// does not decide the answer: "Viewset.XRay2D.Intraoral" is an IntraoralXray yet returns
        /// false, and "XRay3D.Projection" is a ThreeDeeVolume yet returns true.
        /// </summary>
        public bool IsDiagnosticAvailable()
        {
            switch (LogicalName)
            {
                case "XRay2D":
                case "XRay2D.Intraoral":
                case "XRay2D.Extraoral":
                case "XRay2D.Extraoral.Panorama":
                case "XRay2D.Extraoral.Ceph":
                case "XRay2D.Extraoral.Transversal":
                case "XRay3D.Projection":
                case "Image2D":
                case "Image2D.ColorPhoto":
                case "FS.Projection":
                    return true;
                // Only these two names return false.
                case "XRay3D.Volume": // aka CBCT
                case "Viewset.XRay2D.Intraoral":
                    return false;
                default:
                    throw new Exception("Unknown LogicalName.");
            }
        }
    }

    public class Finding
    {
        public string Title { get; set; }
        public string[] AnatomicRegions { get; set; }
        public string CreationTimeStamp { get; set; }
    }

    /// <summary>
    /// Descriptor carries the LogicalName that ToAssetCategory and IsDiagnosticAvailable switch on.
    /// </summary>
    public class MediaInfo
    {
        public string Id { get; set; }
        public int ImageNumber { get; set; }
        public string Name { get; set; }
        public string CreationTimeStamp { get; set; }
        public MediaDescriptor Descriptor { get; set; }
        public string ViewsetOverview { get; set; }
        public string[] ViewsetMembers { get; set; }
        public bool IsXRay { get; set; }
        public string[] AnatomicRegions { get; set; }
        public Finding[] Findings { get; set; }
        public string PreviewUri { get; set; }
    }

    public class Doctor
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
    }

    /// <summary>
    /// Id and CardId are separate strings; the commands above take a patient either as a card id or
    /// as a PatientId string.
    /// </summary>
    public class Patient
    {
        public string Id { get; set; }
        public string CardId { get; set; }
        public bool IsReadOnly { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Sex { get; set; }
        public string BirthDate { get; set; }
        public string EntryDate { get; set; }
        public string InsuranceNumber { get; set; }
        public string LastMediaDate { get; set; }
        public string Birthplace { get; set; }
        public Doctor AttendingDoctor { get; set; }
    }

    #endregion
    #region Responses

    public partial class SidexisLinkResponse
    {
    }

    public class GetVersionResponse : SidexisLinkResponse
    {
        public string Version { get; set; }
    }

    /// <summary>
    /// OverallCount is a value set separately from the array, so nothing here ties it to
    /// Patients.Length; the same holds for the media list response.
    /// </summary>
    public class GetPatientListResponse : SidexisLinkResponse
    {
        public int OverallCount { get; set; }
        public Patient[] Patients { get; set; }
    }

    public class GetMediaInfoListResponse : SidexisLinkResponse
    {
        public int OverallCount { get; set; }
        public MediaInfo[] MediaInfos { get; set; }
    }

    /// <summary>
    /// Holds a Uri string for the image rather than the image data itself.
    /// </summary>
    public class Get2DImageResponse : SidexisLinkResponse
    {
        public string Uri { get; set; }
    }

    #endregion
}

/*
 * Declares plain data classes with public auto-properties and no methods, grouped as request and
 * response shapes for uploads, access tokens, image analysis, usage metrics and account lookup.
 * Response classes that derive from ErrorResponse carry an error code and message beside their
 * payload, so one object type can hold either outcome. Analysis output nests from AnalysisResult
 * into Caries and RBL objects, each with its own model id and state, presentation settings and
 * finding arrays. No code here sets or reads the values, so nothing keeps related fields
 * consistent.
 */
using System;

namespace Automator.Sydatra
{
	public class ImageMetaData
	{
        public string externalId { get; set; }
        public string contentType { get; set; }
        public string extension { get; set; }
    }

    /// <summary>
    /// Extends the basic image fields with exam and patient data; only AnalyzeImageRequest uses it
    /// here, while GetUploadUrlRequest takes the plain base type.
    /// </summary>
    public class AnalyzeImageMetaData : ImageMetaData
    {
        public string radiographType { get; set; }
        /// <summary>
        /// Stored as a 64-bit integer; this code does not fix its unit.
        /// </summary>
        public Int64 acquiredTimestamp { get; set; }
        public string examId { get; set; }
        public PatientMetaData patientMetaData { get; set; }
    }

    public class PatientMetaData
    {
        public string name { get; set; }
        public string dateOfBirth { get; set; }
        public string gender { get; set; }
    }

    public class AnalysisResult
    {
        public Caries caries { get; set; }
        public RBL rbl { get; set; }
    }

    /// <summary>
    /// Shared by Caries and RBL to describe how their findings are drawn: line, font, circle radius
    /// and root-tip marker.
    /// </summary>
    public class PresentationMetaData
    {
        public Line line { get; set; }
        public Font font { get; set; }
        public Circle circle { get; set; }
        public RootTip rootTip { get; set; }
    }
    public class Line
    {
        public string color { get; set; }
        public int width { get; set; }
        public string style { get; set; }
    }
    public class Font
    {
        public string fontFamily { get; set; }
        public int fontSize { get; set; }
        public string color { get; set; }
    }
    public class Circle
    {
        public int radius { get; set; }
    }
    public class RootTip
    {
        public string shape { get; set; }
        public int radius { get; set; }
        public string fillColor { get; set; }
    }

    /// <summary>
    /// Has the same result fields as AnalyzeImageResponse plus externalOriginalImageId, since these
    /// entries arrive together as an array in GetAIAnalysisResponse.
    /// </summary>
    public class AIAnalysisOnImage : ErrorResponse
    {
        public string analysisState { get; set; }
        public string detectedImageType { get; set; }
        public AnalysisResult analysisResult { get; set; }
        public string externalOriginalImageId { get; set; }
    }
    public class Caries
    {
        public PresentationMetaData presentationMetaData { get; set; }
        public string vcaMessage { get; set; }
        public CariesFinding[] findings { get; set; }
        public string modelState { get; set; }
        public string modelId { get; set; }
        public string additionalMessage { get; set; }
    }
    public class RBL
    {
        public string modelState { get; set; }
        public string modelId { get; set; }
        public string vpaMessage { get; set; }
        public PresentationMetaData presentationMetaData { get; set; }
        public RblFinding[] findings { get; set; }
        /// <summary>
        /// Root-tip points are kept apart from the other findings and carry only a position, with
        /// no measurement.
        /// </summary>
        public RootTipFinding[] rootTipFindings { get; set; }
    }
    public class RblFinding
    {
        /// <summary>
        /// A public field rather than a property, set to a new random value each time a finding is
        /// created, so two findings with identical coordinates still get distinct Guids; assigning
        /// it later replaces that value.
        /// </summary>
        public Guid Guid = Guid.NewGuid();
        /// <summary>
        /// The number and its unit are stored separately, and measurementUnit is free text, so no
        /// unit conversion happens here.
        /// </summary>
        public float measurement { get; set; }
        public string measurementUnit { get; set; }
        /// <summary>
        /// Two points, (xCej, yCej) and (xAbd, yAbd), are stored as floats.
        /// </summary>
        public float xCej { get; set; }
        public float yCej { get; set; }
        public float xAbd { get; set; }
        public float yAbd { get; set; }
        public string severityColor { get; set; }
    }

    public class RootTipFinding
    {
        /// <summary>
        /// Like RblFinding, each instance gets its own new Guid when it is constructed.
        /// </summary>
        public Guid Guid = Guid.NewGuid();
        public float xRoot { get; set; }
        public float yRoot { get; set; }
    }

    public class GetUploadTriggerResponse
    {
        public bool uploadRequired { get; set; }
        /// <summary>
        /// Both dates are plain strings, and no format is parsed or checked here.
        /// </summary>
        public string startDate  { get; set; }
        public string endDate { get; set; }
    }

    public class GetPresignedUrlRequest
    {
        public string fileName { get; set; }
    }

    public class GetPresignedUrlResponse
    {
        public string uploadUrl { get; set; }
    }

    public class GetLocationAccessTokenResponse
    {
        public string locationAccessToken { get; set; }
        public string tokenType { get; set; }
        /// <summary>
        /// The expiry is a string rather than a number, so it has to be parsed before any time
        /// arithmetic.
        /// </summary>
        public string expiresInSecs { get; set; }
        public string scope { get; set; }
    }

    public class GetUploadUrlRequest
    {
        public string externalPatientId { get; set; }
        public ImageMetaData originalImageMetaData { get; set; }
    }

    public class GetUploadUrlResponse : ErrorResponse
    {
        public string presignedUrlForOriginalImage { get; set; }
    }

    public class AnalyzeImageRequest
    {
        public AnalyzeImageMetaData originalImageMetaData { get; set; }
        /// <summary>
        /// AnalyzeImageMetaData also has a patientMetaData, so one request can hold patient data in
        /// two places, and nothing here keeps them in sync.
        /// </summary>
        public PatientMetaData patientMetaData { get; set; }
        public string externalPatientId { get; set; }
        /// <summary>
        /// As a bool, this is false unless it is set.
        /// </summary>
        public bool forceAnalyze { get; set; }
    }

    public class AnalyzeImageResponse : ErrorResponse
    {
        public string analysisState { get; set; }
        public string detectedImageType { get; set; }
        public AnalysisResult analysisResult { get; set; }
    }

    public class GetAIAnalysisRequest
    {
        public string[] originalImageIds { get; set; }
    }

    public class GetAIAnalysisResponse : ErrorResponse
    {
        public AIAnalysisOnImage[] aiAnalysisOnImages { get; set; }
    }

    public class UsageMetric
    {
        public string externalPatientId { get; set; }
        public string externalImageId { get; set; }
        /// <summary>
        /// The @ prefix lets the C# keyword event be used as the property name.
        /// </summary>
        public string @event { get; set; }
        public string eventType { get; set; }
        public string additionalEventMessage { get; set; }
        public string eventContext { get; set; }
        public string imageViewer { get; set; }
    }

    public class SalesforceAccount
    {
        public SalesforceCustomer account { get; set; }
        public SalesforceSydatraHealthInfo sydatraHealthInfo { get; set; }
    }
    public class SalesforceCustomer
    {
        public string name { get; set; }
        public string customer_number { get; set; }
    }
    public class SalesforceSydatraHealthInfo
    {
        /// <summary>
        /// This is a string rather than a bool, so any text value can be stored in it.
        /// </summary>
        public string active { get; set; }
        public string sydatraOrgId { get; set; }
        public string sydatraLocationId { get; set; }
        public string sydatraLocationSecret { get; set; }
    }
}

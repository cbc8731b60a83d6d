using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RestSharp;
using SidexisClient.Client;
using Sirona.Api.AppServices.V3.Types.Media;

namespace SidexisClient.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IMediaServiceApiV3 : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// Adds a SIDEXIS computed raster image to a raster photo scan
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="scanGuid"></param>
        /// <param name="rasterImageAttachInfo"></param>
        /// <returns>RasterImageUploadInfo</returns>
        RasterImageUploadInfo AttachComputedRasterImage (System.Guid? scanGuid, RasterImageAttachInfo rasterImageAttachInfo);

        /// <summary>
        /// Adds a SIDEXIS computed raster image to a raster photo scan
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="scanGuid"></param>
        /// <param name="rasterImageAttachInfo"></param>
        /// <returns>ApiResponse of RasterImageUploadInfo</returns>
        ApiResponse< RasterImageUploadInfo > AttachComputedRasterImageWithHttpInfo (System.Guid? scanGuid, RasterImageAttachInfo rasterImageAttachInfo);
        /// <summary>
        /// Registers the XImaging.Sidexis.AppService of a new, yet empty, photo scan in SIDEXIS 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="rasterImageAcquisitionInfo"></param>
        /// <returns>RasterImageUploadInfo</returns>
        RasterImageUploadInfo CreateRasterImage (RasterImageAcquisitionInfo rasterImageAcquisitionInfo);

        /// <summary>
        /// Registers the XImaging.Sidexis.AppService of a new, yet empty, photo scan in SIDEXIS 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="rasterImageAcquisitionInfo"></param>
        /// <returns>ApiResponse of RasterImageUploadInfo</returns>
        ApiResponse< RasterImageUploadInfo > CreateRasterImageWithHttpInfo (RasterImageAcquisitionInfo rasterImageAcquisitionInfo);
        /// <summary>
        /// Registers the XImaging.Sidexis.AppService of a new, yet empty, volume in SIDEXIS 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="volumeAcquisitionInfo"></param>
        /// <returns>VolumeUploadInfo</returns>
        VolumeUploadInfo CreateVolume (VolumeAcquisitionInfo volumeAcquisitionInfo);

        /// <summary>
        /// Registers the XImaging.Sidexis.AppService of a new, yet empty, volume in SIDEXIS 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="volumeAcquisitionInfo"></param>
        /// <returns>ApiResponse of VolumeUploadInfo</returns>
        ApiResponse< VolumeUploadInfo > CreateVolumeWithHttpInfo (VolumeAcquisitionInfo volumeAcquisitionInfo);
        /// <summary>
        /// Gets the AccumulatedImageInfo about a selected image container stored in SIDEXIS 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="patientId"></param>
        /// <param name="mediaId"></param>
        /// <returns>AccumulatedAcquisitionInfo</returns>
        AccumulatedAcquisitionInfo GetAcquisitionInfo (System.Guid? patientId, System.Guid? mediaId);

        /// <summary>
        /// Gets the AccumulatedImageInfo about a selected image container stored in SIDEXIS 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="patientId"></param>
        /// <param name="mediaId"></param>
        /// <returns>ApiResponse of AccumulatedAcquisitionInfo</returns>
        ApiResponse< AccumulatedAcquisitionInfo > GetAcquisitionInfoWithHttpInfo (System.Guid? patientId, System.Guid? mediaId);
        /// <summary>
        /// Gets the SIDEXIS image status data from a SIDEXIS.Api.AppServices.V3.Types.Media 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="mediaId"></param>
        /// <returns>DisplayInfo</returns>
        DisplayInfo GetDisplayInfo (System.Guid? mediaId);

        /// <summary>
        /// Gets the SIDEXIS image status data from a SIDEXIS.Api.AppServices.V3.Types.Media 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="mediaId"></param>
        /// <returns>ApiResponse of DisplayInfo</returns>
        ApiResponse< DisplayInfo > GetDisplayInfoWithHttpInfo (System.Guid? mediaId);
        /// <summary>
        /// Gets the available processing options for controlling image appearance.
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="resourceCulture">Culture name (e.g. de-DE) used to obtain culture dependent resource strings. If specified, the resource strings will be provided in the given culture. If not specified, the culture of the thread running this function will be used.</param>
        /// <returns>List<FilterOption></returns>
        List<FilterOption> GetFilterOptions (string resourceCulture = null);

        /// <summary>
        /// Gets the available processing options for controlling image appearance.
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="resourceCulture">Culture name (e.g. de-DE) used to obtain culture dependent resource strings. If specified, the resource strings will be provided in the given culture. If not specified, the culture of the thread running this function will be used.</param>
        /// <returns>ApiResponse of List<FilterOption></returns>
        ApiResponse< List<FilterOption> > GetFilterOptionsWithHttpInfo (string resourceCulture = null);
        /// <summary>
        /// Gets an image file from the data store  for the specified media GUID, archive path and format. The response is either raw binary data or an uri to a public accessible source to the requested media item data.
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="mediaId"></param>
        /// <param name="containerHash"></param>
        /// <param name="format">now always <see href=\"E:SIDEXIS.Api.AppServices.V3.Req.Formats.JpgHighRes\">E:SIDEXIS.Api.AppServices.V3.Req.Formats.JpgHighRes<see/></param>
        /// <returns>Object</returns>
        Object GetMedia (System.Guid? mediaId, long? containerHash, int? format = null); 

        /// <summary>
        /// Gets an image file from the data store  for the specified media GUID, archive path and format. The response is either raw binary data or an uri to a public accessible source to the requested media item data.
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="mediaId"></param>
        /// <param name="containerHash"></param>
        /// <param name="format">now always <see href=\"E:SIDEXIS.Api.AppServices.V3.Req.Formats.JpgHighRes\">E:SIDEXIS.Api.AppServices.V3.Req.Formats.JpgHighRes<see/></param>
        /// <returns>ApiResponse of Object</returns>
        ApiResponse< Object > GetMediaWithHttpInfo (System.Guid? mediaId, long? containerHash, int? format = null);
        /// <summary>
        /// Reads a 3d image header including image transformations and stuff 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="mediaId"></param>
        /// <returns>VolumeHeader</returns>
        VolumeHeader GetMediaHeader (System.Guid? mediaId);

        /// <summary>
        /// Reads a 3d image header including image transformations and stuff 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="mediaId"></param>
        /// <returns>ApiResponse of VolumeHeader</returns>
        ApiResponse< VolumeHeader > GetMediaHeaderWithHttpInfo (System.Guid? mediaId);
        /// <summary>
        /// Gets an image file from the data store  for the specified patient GUID, media GUID, archive path and format. The Response is either raw binary data or an uri to a public accessible source to the requested media item data.
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="patientId"></param>
        /// <param name="mediaId"></param>
        /// <param name="containerHash"></param>
        /// <param name="format">now always <see href=\"E:SIDEXIS.Api.AppServices.V3.Req.Formats.JpgHighRes\">E:SIDEXIS.Api.AppServices.V3.Req.Formats.JpgHighRes<see/></param>
        /// <returns>Object</returns>
        Object GetMediaOfPatient (System.Guid? patientId, System.Guid? mediaId, long? containerHash, int? format);

        /// <summary>
        /// Gets an image file from the data store  for the specified patient GUID, media GUID, archive path and format. The Response is either raw binary data or an uri to a public accessible source to the requested media item data.
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="patientId"></param>
        /// <param name="mediaId"></param>
        /// <param name="containerHash"></param>
        /// <param name="format">now always <see href=\"E:SIDEXIS.Api.AppServices.V3.Req.Formats.JpgHighRes\">E:SIDEXIS.Api.AppServices.V3.Req.Formats.JpgHighRes<see/></param>
        /// <returns>ApiResponse of Object</returns>
        ApiResponse< Object > GetMediaOfPatientWithHttpInfo (System.Guid? patientId, System.Guid? mediaId, long? containerHash, int? format);
        /// <summary>
        /// Gets the image information of a patient or a media item. You have to specify either a patient guid or a media guid. 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="patient"></param>
        /// <returns>List<MediaInfo></returns>
        List<MediaInfo> MediaList (System.Guid? patient);

        /// <summary>
        /// Gets the image information of a patient or a media item. You have to specify either a patient guid or a media guid. 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="patient"></param>
        /// <returns>ApiResponse of List<MediaInfo></returns>
        ApiResponse< List<MediaInfo> > MediaListWithHttpInfo (System.Guid? patient);
        /// <summary>
        /// Triggers the recreation of a preview image of the image source  identified by the given media guid.  The media guid is referring to either the  raw image or the computed image.
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="mediaGuid"></param>
        /// <returns></returns>
        void RecreatePreviewImage (System.Guid? mediaGuid);

        /// <summary>
        /// Triggers the recreation of a preview image of the image source  identified by the given media guid.  The media guid is referring to either the  raw image or the computed image.
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="mediaGuid"></param>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<Object> RecreatePreviewImageWithHttpInfo (System.Guid? mediaGuid);
        /// <summary>
        /// Replaces an existing preview image of the image source  identified by the given media guid.  The media guid is referring to either the  raw image or the computed image. 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="mediaGuid"></param>
        /// <param name="previewImageUpdateInfo"></param>
        /// <returns></returns>
        void ReplacePreviewImage (System.Guid? mediaGuid, PreviewImageUpdateInfo previewImageUpdateInfo);

        /// <summary>
        /// Replaces an existing preview image of the image source  identified by the given media guid.  The media guid is referring to either the  raw image or the computed image. 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="mediaGuid"></param>
        /// <param name="previewImageUpdateInfo"></param>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<Object> ReplacePreviewImageWithHttpInfo (System.Guid? mediaGuid, PreviewImageUpdateInfo previewImageUpdateInfo);
        /// <summary>
        /// Update the body of the raster image for the given raster image. 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="mediaGuid"></param>
        /// <param name="updateInfo"></param>
        /// <returns></returns>
        void UpdateRasterImage (System.Guid? mediaGuid, RasterImageUpdateInfo updateInfo);

        /// <summary>
        /// Update the body of the raster image for the given raster image. 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="mediaGuid"></param>
        /// <param name="updateInfo"></param>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<Object> UpdateRasterImageWithHttpInfo (System.Guid? mediaGuid, RasterImageUpdateInfo updateInfo);
        /// <summary>
        /// Adds an image to an existing scan; the media guid of the parent scan is expected in the upload token 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="token"></param>
        /// <returns>RasterImageAcquiredInfo</returns>
        RasterImageAcquiredInfo UploadRasterImage (string token);

        /// <summary>
        /// Adds an image to an existing scan; the media guid of the parent scan is expected in the upload token 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="token"></param>
        /// <returns>ApiResponse of RasterImageAcquiredInfo</returns>
        ApiResponse< RasterImageAcquiredInfo > UploadRasterImageWithHttpInfo (string token);
        /// <summary>
        /// Transfers a raster image to SIDEXIS. SIDEXIS attaches it to the specified movie. 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="scanGuid"></param>
        /// <param name="token"></param>
        /// <returns>RasterImageAcquiredInfo</returns>
        RasterImageAcquiredInfo UploadRasterImageScan (System.Guid? scanGuid, string token);

        /// <summary>
        /// Transfers a raster image to SIDEXIS. SIDEXIS attaches it to the specified movie. 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="scanGuid"></param>
        /// <param name="token"></param>
        /// <returns>ApiResponse of RasterImageAcquiredInfo</returns>
        ApiResponse< RasterImageAcquiredInfo > UploadRasterImageScanWithHttpInfo (System.Guid? scanGuid, string token);
        /// <summary>
        /// Adds a 3d volume base media to a SIDEXIS patient. You have to upload image data later by the  provisioned upload key. 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="token"></param>
        /// <returns>RasterImageAcquiredInfo</returns>
        RasterImageAcquiredInfo UploadVolume (string token);

        /// <summary>
        /// Adds a 3d volume base media to a SIDEXIS patient. You have to upload image data later by the  provisioned upload key. 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="token"></param>
        /// <returns>ApiResponse of RasterImageAcquiredInfo</returns>
        ApiResponse< RasterImageAcquiredInfo > UploadVolumeWithHttpInfo (string token);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// Adds a SIDEXIS computed raster image to a raster photo scan
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="scanGuid"></param>
        /// <param name="rasterImageAttachInfo"></param>
        /// <returns>Task of RasterImageUploadInfo</returns>
        System.Threading.Tasks.Task<RasterImageUploadInfo> AttachComputedRasterImageAsync (System.Guid? scanGuid, RasterImageAttachInfo rasterImageAttachInfo);
        
        /// <summary>
        /// Adds a SIDEXIS computed raster image to a raster photo scan
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="scanGuid"></param>
        /// <param name="rasterImageAttachInfo"></param>
        /// <returns>Task of ApiResponse (RasterImageUploadInfo)</returns>
        System.Threading.Tasks.Task<ApiResponse<RasterImageUploadInfo>> AttachComputedRasterImageAsyncWithHttpInfo (System.Guid? scanGuid, RasterImageAttachInfo rasterImageAttachInfo);
        /// <summary>
        /// Registers the XImaging.Sidexis.AppService of a new, yet empty, photo scan in SIDEXIS 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="rasterImageAcquisitionInfo"></param>
        /// <returns>Task of RasterImageUploadInfo</returns>
        System.Threading.Tasks.Task<RasterImageUploadInfo> CreateRasterImageAsync (RasterImageAcquisitionInfo rasterImageAcquisitionInfo);
        
        /// <summary>
        /// Registers the XImaging.Sidexis.AppService of a new, yet empty, photo scan in SIDEXIS 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="rasterImageAcquisitionInfo"></param>
        /// <returns>Task of ApiResponse (RasterImageUploadInfo)</returns>
        System.Threading.Tasks.Task<ApiResponse<RasterImageUploadInfo>> CreateRasterImageAsyncWithHttpInfo (RasterImageAcquisitionInfo rasterImageAcquisitionInfo);
        /// <summary>
        /// Registers the XImaging.Sidexis.AppService of a new, yet empty, volume in SIDEXIS 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="volumeAcquisitionInfo"></param>
        /// <returns>Task of VolumeUploadInfo</returns>
        System.Threading.Tasks.Task<VolumeUploadInfo> CreateVolumeAsync (VolumeAcquisitionInfo volumeAcquisitionInfo);
        
        /// <summary>
        /// Registers the XImaging.Sidexis.AppService of a new, yet empty, volume in SIDEXIS 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="volumeAcquisitionInfo"></param>
        /// <returns>Task of ApiResponse (VolumeUploadInfo)</returns>
        System.Threading.Tasks.Task<ApiResponse<VolumeUploadInfo>> CreateVolumeAsyncWithHttpInfo (VolumeAcquisitionInfo volumeAcquisitionInfo);
        /// <summary>
        /// Gets the AccumulatedImageInfo about a selected image container stored in SIDEXIS 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="patientId"></param>
        /// <param name="mediaId"></param>
        /// <returns>Task of AccumulatedAcquisitionInfo</returns>
        System.Threading.Tasks.Task<AccumulatedAcquisitionInfo> GetAcquisitionInfoAsync (System.Guid? patientId, System.Guid? mediaId);
        
        /// <summary>
        /// Gets the AccumulatedImageInfo about a selected image container stored in SIDEXIS 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="patientId"></param>
        /// <param name="mediaId"></param>
        /// <returns>Task of ApiResponse (AccumulatedAcquisitionInfo)</returns>
        System.Threading.Tasks.Task<ApiResponse<AccumulatedAcquisitionInfo>> GetAcquisitionInfoAsyncWithHttpInfo (System.Guid? patientId, System.Guid? mediaId);
        /// <summary>
        /// Gets the SIDEXIS image status data from a SIDEXIS.Api.AppServices.V3.Types.Media 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="mediaId"></param>
        /// <returns>Task of DisplayInfo</returns>
        System.Threading.Tasks.Task<DisplayInfo> GetDisplayInfoAsync (System.Guid? mediaId);
        
        /// <summary>
        /// Gets the SIDEXIS image status data from a SIDEXIS.Api.AppServices.V3.Types.Media 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="mediaId"></param>
        /// <returns>Task of ApiResponse (DisplayInfo)</returns>
        System.Threading.Tasks.Task<ApiResponse<DisplayInfo>> GetDisplayInfoAsyncWithHttpInfo (System.Guid? mediaId);
        /// <summary>
        /// Gets the available processing options for controlling image appearance.
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="resourceCulture">Culture name (e.g. de-DE) used to obtain culture dependent resource strings. If specified, the resource strings will be provided in the given culture. If not specified, the culture of the thread running this function will be used.</param>
        /// <returns>Task of List<FilterOption></returns>
        System.Threading.Tasks.Task<List<FilterOption>> GetFilterOptionsAsync (string resourceCulture = null);
        
        /// <summary>
        /// Gets the available processing options for controlling image appearance.
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="resourceCulture">Culture name (e.g. de-DE) used to obtain culture dependent resource strings. If specified, the resource strings will be provided in the given culture. If not specified, the culture of the thread running this function will be used.</param>
        /// <returns>Task of ApiResponse (List<FilterOption>)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<FilterOption>>> GetFilterOptionsAsyncWithHttpInfo (string resourceCulture = null);
        /// <summary>
        /// Gets an image file from the data store  for the specified media GUID, archive path and format. The response is either raw binary data or an uri to a public accessible source to the requested media item data.
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="mediaId"></param>
        /// <param name="containerHash"></param>
        /// <param name="format">now always <see href=\"E:SIDEXIS.Api.AppServices.V3.Req.Formats.JpgHighRes\">E:SIDEXIS.Api.AppServices.V3.Req.Formats.JpgHighRes<see/></param>
        /// <returns>Task of Object</returns>
        System.Threading.Tasks.Task<Object> GetMediaAsync (System.Guid? mediaId, long? containerHash, int? format = null);
        
        /// <summary>
        /// Gets an image file from the data store  for the specified media GUID, archive path and format. The response is either raw binary data or an uri to a public accessible source to the requested media item data.
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="mediaId"></param>
        /// <param name="containerHash"></param>
        /// <param name="format">now always <see href=\"E:SIDEXIS.Api.AppServices.V3.Req.Formats.JpgHighRes\">E:SIDEXIS.Api.AppServices.V3.Req.Formats.JpgHighRes<see/></param>
        /// <returns>Task of ApiResponse (Object)</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> GetMediaAsyncWithHttpInfo (System.Guid? mediaId, long? containerHash, int? format = null);
        /// <summary>
        /// Reads a 3d image header including image transformations and stuff 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="mediaId"></param>
        /// <returns>Task of VolumeHeader</returns>
        System.Threading.Tasks.Task<VolumeHeader> GetMediaHeaderAsync (System.Guid? mediaId);
        
        /// <summary>
        /// Reads a 3d image header including image transformations and stuff 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="mediaId"></param>
        /// <returns>Task of ApiResponse (VolumeHeader)</returns>
        System.Threading.Tasks.Task<ApiResponse<VolumeHeader>> GetMediaHeaderAsyncWithHttpInfo (System.Guid? mediaId);
        /// <summary>
        /// Gets an image file from the data store  for the specified patient GUID, media GUID, archive path and format. The Response is either raw binary data or an uri to a public accessible source to the requested media item data.
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="patientId"></param>
        /// <param name="mediaId"></param>
        /// <param name="containerHash"></param>
        /// <param name="format">now always <see href=\"E:SIDEXIS.Api.AppServices.V3.Req.Formats.JpgHighRes\">E:SIDEXIS.Api.AppServices.V3.Req.Formats.JpgHighRes<see/></param>
        /// <returns>Task of Object</returns>
        System.Threading.Tasks.Task<Object> GetMediaOfPatientAsync (System.Guid? patientId, System.Guid? mediaId, long? containerHash, int? format);
        
        /// <summary>
        /// Gets an image file from the data store  for the specified patient GUID, media GUID, archive path and format. The Response is either raw binary data or an uri to a public accessible source to the requested media item data.
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="patientId"></param>
        /// <param name="mediaId"></param>
        /// <param name="containerHash"></param>
        /// <param name="format">now always <see href=\"E:SIDEXIS.Api.AppServices.V3.Req.Formats.JpgHighRes\">E:SIDEXIS.Api.AppServices.V3.Req.Formats.JpgHighRes<see/></param>
        /// <returns>Task of ApiResponse (Object)</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> GetMediaOfPatientAsyncWithHttpInfo (System.Guid? patientId, System.Guid? mediaId, long? containerHash, int? format);
        /// <summary>
        /// Gets the image information of a patient or a media item. You have to specify either a patient guid or a media guid. 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="patient"></param>
        /// <returns>Task of List<MediaInfo></returns>
        System.Threading.Tasks.Task<List<MediaInfo>> MediaListAsync (System.Guid? patient);
        
        /// <summary>
        /// Gets the image information of a patient or a media item. You have to specify either a patient guid or a media guid. 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="patient"></param>
        /// <returns>Task of ApiResponse (List<MediaInfo>)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<MediaInfo>>> MediaListAsyncWithHttpInfo (System.Guid? patient);
        /// <summary>
        /// Triggers the recreation of a preview image of the image source  identified by the given media guid.  The media guid is referring to either the  raw image or the computed image.
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="mediaGuid"></param>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task RecreatePreviewImageAsync (System.Guid? mediaGuid);
        
        /// <summary>
        /// Triggers the recreation of a preview image of the image source  identified by the given media guid.  The media guid is referring to either the  raw image or the computed image.
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="mediaGuid"></param>
        /// <returns>Task of ApiResponse</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> RecreatePreviewImageAsyncWithHttpInfo (System.Guid? mediaGuid);
        /// <summary>
        /// Replaces an existing preview image of the image source  identified by the given media guid.  The media guid is referring to either the  raw image or the computed image. 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="mediaGuid"></param>
        /// <param name="previewImageUpdateInfo"></param>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task ReplacePreviewImageAsync (System.Guid? mediaGuid, PreviewImageUpdateInfo previewImageUpdateInfo);
        
        /// <summary>
        /// Replaces an existing preview image of the image source  identified by the given media guid.  The media guid is referring to either the  raw image or the computed image. 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="mediaGuid"></param>
        /// <param name="previewImageUpdateInfo"></param>
        /// <returns>Task of ApiResponse</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> ReplacePreviewImageAsyncWithHttpInfo (System.Guid? mediaGuid, PreviewImageUpdateInfo previewImageUpdateInfo);
        /// <summary>
        /// Update the body of the raster image for the given raster image. 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="mediaGuid"></param>
        /// <param name="updateInfo"></param>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task UpdateRasterImageAsync (System.Guid? mediaGuid, RasterImageUpdateInfo updateInfo);
        
        /// <summary>
        /// Update the body of the raster image for the given raster image. 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="mediaGuid"></param>
        /// <param name="updateInfo"></param>
        /// <returns>Task of ApiResponse</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> UpdateRasterImageAsyncWithHttpInfo (System.Guid? mediaGuid, RasterImageUpdateInfo updateInfo);
        /// <summary>
        /// Adds an image to an existing scan; the media guid of the parent scan is expected in the upload token 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="token"></param>
        /// <returns>Task of RasterImageAcquiredInfo</returns>
        System.Threading.Tasks.Task<RasterImageAcquiredInfo> UploadRasterImageAsync (string token);
        
        /// <summary>
        /// Adds an image to an existing scan; the media guid of the parent scan is expected in the upload token 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="token"></param>
        /// <returns>Task of ApiResponse (RasterImageAcquiredInfo)</returns>
        System.Threading.Tasks.Task<ApiResponse<RasterImageAcquiredInfo>> UploadRasterImageAsyncWithHttpInfo (string token);
        /// <summary>
        /// Transfers a raster image to SIDEXIS. SIDEXIS attaches it to the specified movie. 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="scanGuid"></param>
        /// <param name="token"></param>
        /// <returns>Task of RasterImageAcquiredInfo</returns>
        System.Threading.Tasks.Task<RasterImageAcquiredInfo> UploadRasterImageScanAsync (System.Guid? scanGuid, string token);
        
        /// <summary>
        /// Transfers a raster image to SIDEXIS. SIDEXIS attaches it to the specified movie. 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="scanGuid"></param>
        /// <param name="token"></param>
        /// <returns>Task of ApiResponse (RasterImageAcquiredInfo)</returns>
        System.Threading.Tasks.Task<ApiResponse<RasterImageAcquiredInfo>> UploadRasterImageScanAsyncWithHttpInfo (System.Guid? scanGuid, string token);
        /// <summary>
        /// Adds a 3d volume base media to a SIDEXIS patient. You have to upload image data later by the  provisioned upload key. 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="token"></param>
        /// <returns>Task of RasterImageAcquiredInfo</returns>
        System.Threading.Tasks.Task<RasterImageAcquiredInfo> UploadVolumeAsync (string token);
        
        /// <summary>
        /// Adds a 3d volume base media to a SIDEXIS patient. You have to upload image data later by the  provisioned upload key. 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="token"></param>
        /// <returns>Task of ApiResponse (RasterImageAcquiredInfo)</returns>
        System.Threading.Tasks.Task<ApiResponse<RasterImageAcquiredInfo>> UploadVolumeAsyncWithHttpInfo (string token);
        #endregion Asynchronous Operations

  }
}

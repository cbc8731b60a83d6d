using RestSharp;
using SidexisClient.Client;
using System;
using System.Threading.Tasks;

namespace SidexisClient.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IV3AppServicesEntryPointApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// Lists the HATEOAS link information of the V3 image acquisition api.
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Object</returns>
        Object V3AppServicesEntryPointGet ();

        /// <summary>
        /// Lists the HATEOAS link information of the V3 image acquisition api.
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of Object</returns>
        ApiResponse< Object > V3AppServicesEntryPointGetWithHttpInfo ();
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// Lists the HATEOAS link information of the V3 image acquisition api.
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of Object</returns>
        System.Threading.Tasks.Task<Object> V3AppServicesEntryPointGetAsync ();
        
        /// <summary>
        /// Lists the HATEOAS link information of the V3 image acquisition api.
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (Object)</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> V3AppServicesEntryPointGetAsyncWithHttpInfo ();
        #endregion Asynchronous Operations
    }
}

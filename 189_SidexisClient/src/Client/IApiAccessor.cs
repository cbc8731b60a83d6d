using System;
using RestSharp;
using SidexisClient.Client;

namespace SidexisClient.Client {
    /// <summary>
    /// A delegate to ExceptionFactory method
    /// </summary>
    public delegate Exception ExceptionFactory(string methodName, IRestResponse response);

    /// <summary>
    /// Represents a set of configuration settings
    /// </summary>
    public interface IApiAccessor
    {
        #region Properties

        /// <summary>
        /// Gets or sets the configuration object
        /// </summary>
        /// <value>An instance of the Configuration</value>
        Configuration Configuration { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the base path of the API client.
        /// </summary>
        /// <value>The base path</value>
        String GetBasePath();

        /// <summary>
        /// Gets or sets the exception factory.
        /// </summary>
        /// <value>The exception factory.</value>
        ExceptionFactory ExceptionFactory { get; set; }

        #endregion

    }
}

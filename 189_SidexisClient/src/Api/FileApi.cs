using System.IO;
using System.Net;
using SidexisClient.Client;

namespace SidexisClient.Api
{
    /// <summary>
    /// Fetches image files (media and previews) from the V3 API by their URL.
    /// </summary>
    public class FileApi
    {
        private readonly ApiClient _apiClient;

        public FileApi(string basePath)
        {
            _apiClient = new ApiClient(new Configuration(basePath));
        }

        /// <summary>
        /// Returns the file's bytes with the server's status; a relative URL is taken from the base path.
        /// A call that gets no answer raises an ApiException.
        /// </summary>
        public Stream GetImage(string url, out HttpStatusCode statusCode)
        {
            var response = _apiClient.Execute(url, RestSharp.Method.GET);
            if (response.StatusCode == 0)
            {
                throw ApiClient.DefaultExceptionFactory("GetImage", response);
            }
            statusCode = response.StatusCode;
            return new MemoryStream(response.RawBytes ?? new byte[0]);
        }
    }
}

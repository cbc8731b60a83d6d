using System;
using System.Linq;
using Newtonsoft.Json;
using RestSharp;

namespace SidexisClient.Client
{
    /// <summary>
    /// Sends the requests of the API classes to the server at the configuration's base path.
    /// </summary>
    public class ApiClient
    {
        private readonly Configuration _configuration;

        public ApiClient(Configuration configuration)
        {
            _configuration = configuration;
        }

        /// <summary>
        /// Raises an ApiException for a missing or failed answer; the error content is never null.
        /// </summary>
        public static readonly ExceptionFactory DefaultExceptionFactory = (methodName, response) =>
        {
            int status = (int)response.StatusCode;
            if (status >= 400)
            {
                return new ApiException(status, $"Error calling {methodName}: {response.Content}", response.Content ?? string.Empty);
            }
            if (status == 0)
            {
                return new ApiException(status, $"Error calling {methodName}: {response.ErrorMessage}", response.ErrorMessage ?? string.Empty);
            }
            return null;
        };

        /// <summary>
        /// Executes a request; a path that is already an absolute URL is called as it stands.
        /// </summary>
        public IRestResponse Execute(string path, Method method, params (string Name, string Value)[] query)
        {
            bool absolute = Uri.IsWellFormedUriString(path, UriKind.Absolute);
            var client = new RestClient(absolute ? path : _configuration.BasePath.TrimEnd('/') + "/");
            var request = new RestRequest(absolute ? string.Empty : path, method);
            foreach (var parameter in query.Where(parameter => parameter.Value != null))
            {
                request.AddQueryParameter(parameter.Name, parameter.Value);
            }
            return client.Execute(request);
        }

        public T Call<T>(string methodName, string path, params (string Name, string Value)[] query)
        {
            IRestResponse response = Execute(path, Method.GET, query);
            Exception exception = DefaultExceptionFactory(methodName, response);
            if (exception != null)
            {
                throw exception;
            }
            return JsonConvert.DeserializeObject<T>(response.Content);
        }
    }
}

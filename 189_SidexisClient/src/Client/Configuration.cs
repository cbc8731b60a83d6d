using System;

namespace SidexisClient.Client
{
    /// <summary>
    /// Settings of one API client: the server's base URL.
    /// </summary>
    public class Configuration
    {
        public Configuration(string basePath)
        {
            BasePath = basePath;
        }

        public string BasePath { get; set; }
    }

    /// <summary>
    /// A server answer as the API interfaces name it; the calls made here return the body alone.
    /// </summary>
    public class ApiResponse<T>
    {
    }

    /// <summary>
    /// A failed call: the HTTP status (0 when no answer came) and the server's body or the transport error.
    /// </summary>
    public class ApiException : Exception
    {
        public ApiException(int errorCode, string message, object errorContent = null) : base(message)
        {
            ErrorCode = errorCode;
            ErrorContent = errorContent;
        }

        public int ErrorCode { get; set; }
        public object ErrorContent { get; private set; }
    }
}

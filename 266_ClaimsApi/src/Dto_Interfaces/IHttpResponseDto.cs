/*
 * Declares an HTTP result summary with a status code, title and description.
 */
using System.Net;

namespace ClaimsApi.Dto_Interfaces
{
    public interface IHttpResponseDto
    {
        HttpStatusCode Status { get; set; }
        string Title { get; set; }
        string Description { get; set; }
    }
}
